using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// AdMob bottom banner and interstitial. Nothing is requested once the stored "Purchased" value is
/// set, and KillAds removes both for good. Like the other kept objects it lives on across scenes
/// (dontdestroy keeps one copy of each type).
/// </summary>
public class GoogleMobileAdsScript : dontdestroy {

    string bannerAdUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    string interstitialAdUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

    private BannerView bannerView;
    private InterstitialAd interstitial;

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
