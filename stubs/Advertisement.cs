// Stand-in for the Unity Ads package: the scripts import its namespace and call nothing in it.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
    }
}
