// Stand-ins for the ad services, which are not rebuilt: each call prints which ad was asked for and
// shows nothing.
using UnityEngine;

public static class AdMediator
{
    public static void showInterstitial()
    {
        Debug.Log("Ad asked for: interstitial");
    }
}

public static class AddsCalling
{
    public static void SplasAds()
    {
        Debug.Log("Ad asked for: splash");
    }
}
