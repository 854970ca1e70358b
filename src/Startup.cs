/*
 * Starts the ad and payment services and mutes the music bus when the Music preference is nonzero.
 * After one second it shows a top banner unless NoAds is set.
 */
using UnityEngine;

public class Startup : MonoBehaviour
{
    void Awake()
    {
        HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
    }

    void Start()
    {
        PaymentManagerAndroid.init();
        HZInterstitialAd.fetch("default");

        if (PlayerPrefs.GetInt("Music") != 0)
        {
            DarkTonic.MasterAudio.MasterAudio.MuteBus("Music");
        }

        Invoke("displayBanner", 1);
    }

    void displayBanner()
    {
        if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("NoAds") == 0)
        {
            HZBannerAd.show(HZBannerAd.POSITION_TOP);
        }
    }
}
