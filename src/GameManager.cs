/// <summary>
/// The game's shared state. Instance is made once and outlives every scene load, so the chosen
/// level and the flags carry from one scene to the next.
/// </summary>
public class GameManager
{
    public static readonly GameManager Instance = new GameManager();
    public int currentLevel = 1;
    public bool gameoverStatus;
    public bool Reward;
    public bool nextMsg;

    GameManager()
    {
        // Ad 4 is the rewarded video that GamePlayScript.WatchVideo shows; its end resumes play.
        // The other ads are interstitials that reward nothing.
        ConsoliAds.Instance.AdCompleted += sceneIndex =>
        {
            if (sceneIndex == 4)
                Reward = true;
        };
    }
}
