// Stand-in for the ConsoliAds ad SDK: it reaches no network and shows nothing. Each ad is printed
// as "ad N" and counted as watched to its end, which raises AdCompleted with its scene index.
using System;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();
    public bool admobBanner;
    public event Action<int> AdCompleted;

    public void HideBanner()
    {
    }

    public void ShowAd(int sceneIndex)
    {
        Console.WriteLine("ad " + sceneIndex);
        AdCompleted?.Invoke(sceneIndex);
    }
}
