// Stand-in for the ad network that GameManager asks for ads (not a real one): it shows nothing and logs each call.
using UnityEngine;

public static class AdNetwork {
    public static void ShowBanner() => Debug.Log("AdNetwork: banner shown");
    public static void HideBanner() => Debug.Log("AdNetwork: banner hidden");
    public static void ShowInterstitial() => Debug.Log("AdNetwork: interstitial shown");
}
