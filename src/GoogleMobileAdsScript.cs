using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// AdMob bottom banner and interstitial. Nothing is requested once the stored "Purchased" value is
/// set, and KillAds removes both for good.
/// </summary>
public class GoogleMobileAdsScript : MonoBehaviour {

    string bannerAdUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    string interstitialAdUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

    private BannerView bannerView;
    private InterstitialAd interstitial;

    // Awake is called when the script instance is being loaded.
    public void Awake()
    {
        DontDestroyOnLoad(this);

        if (FindObjectsOfType(GetType()).Length > 1)
        {
            // Existing instance of GoogleMobileAdsScript alive
            // Delete this instance and return
            Destroy(gameObject);
            return;
        }
    }

    void Start () {
        if (PlayerPrefs.GetInt("Purchased") > 0)
        {
            return;
        }
        bannerView = new BannerView(bannerAdUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        bannerView.LoadAd(new AdRequest.Builder().Build());

        interstitial = new InterstitialAd(interstitialAdUnitId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowInterstitialAd()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
            // load the next one
            interstitial.LoadAd(new AdRequest.Builder().Build());
        }
    }

    public void HideBanner()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }

    public void ShowBanner()
    {
        if (bannerView != null)
        {
            bannerView.Show();
        }
    }

    public void KillAds()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();
            bannerView = null;
        }
        if (interstitial != null)
        {
            interstitial.Destroy();
            interstitial = null;
        }
    }
}
