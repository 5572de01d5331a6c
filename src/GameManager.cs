using UnityEngine;

/// <summary>
/// Asks the ad network for the banner and the interstitial; each show call acts only while its flag is set, and clears it.
/// </summary>
public class GameManager : MonoBehaviour {

    public bool bannerPending;
    public bool interStitialCheck;
    public bool fuelGUI;

    public void showBanner() {
        if (bannerPending) {
            bannerPending = false;
            AdNetwork.ShowBanner();
        }
    }

    public void hideBanner() {
        AdNetwork.HideBanner();
    }

    public void showInterstitial() {
        if (interStitialCheck) {
            interStitialCheck = false;
            AdNetwork.ShowInterstitial();
        }
    }
}
