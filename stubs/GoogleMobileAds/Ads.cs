// Stand-in for the Google AdMob plugin: banner and interstitial. No ad service is reached: each ad
// forwards to a client that keeps the ad's state and prints each change.
using UnityEngine;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        readonly IGoogleMobileAdsBannerClient client = new BannerClient();

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            client.CreateBannerView(adUnitId, adSize, position);
        }

        public void LoadAd(AdRequest request) { client.LoadAd(request); }
        public void Show() { client.ShowBannerView(); }
        public void Hide() { client.HideBannerView(); }
        public void Destroy() { client.DestroyBannerView(); }
    }

    public class InterstitialAd
    {
        readonly IGoogleMobileAdsInterstitialClient client = new InterstitialClient();

        public InterstitialAd(string adUnitId)
        {
            client.CreateInterstitialAd(adUnitId);
        }

        public void LoadAd(AdRequest request) { client.LoadAd(request); }
        public bool IsLoaded() { return client.IsLoaded(); }
        public void Show() { client.ShowInterstitial(); }
        public void Destroy() { client.DestroyInterstitial(); }
    }
}

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    internal class BannerClient : IGoogleMobileAdsBannerClient
    {
        string id, state = "created";

        void Set(string newState)
        {
            if (state == "destroyed") return;
            state = newState;
            Debug.Log("AdMob banner " + id + ": " + state);
        }

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) { id = adUnitId; Set("created at " + position); }
        public void LoadAd(AdRequest request) { Set("loaded, shown"); }
        public void ShowBannerView() { Set("shown"); }
        public void HideBannerView() { Set("hidden"); }
        public void DestroyBannerView() { Set("destroyed"); }
    }

    internal class InterstitialClient : IGoogleMobileAdsInterstitialClient
    {
        string id;
        bool loaded, destroyed;

        public void CreateInterstitialAd(string adUnitId) { id = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            if (destroyed) return;
            // A load completes at once here, so IsLoaded is true right after LoadAd; in the AdMob
            // plugin the request goes over the network, and IsLoaded stays false until an ad has
            // arrived.
            loaded = true;
            Debug.Log("AdMob interstitial " + id + ": loaded");
        }

        public bool IsLoaded() { return loaded && !destroyed; }

        public void ShowInterstitial()
        {
            if (!IsLoaded()) return;
            loaded = false;
            Debug.Log("AdMob interstitial " + id + ": shown");
        }

        public void DestroyInterstitial()
        {
            destroyed = true;
            Debug.Log("AdMob interstitial " + id + ": destroyed");
        }
    }
}
