// Stand-in for the Google Mobile Ads plugin, not the ad network: an interstitial loads at once
// with no network, and showing it prints one line. Only what AdsGameObject calls.
using System;

namespace GoogleMobileAds.Api {
    public class AdRequest {
        public class Builder {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) { loaded = true; }

        public bool IsLoaded() => loaded;

        /// <summary>An ad is shown once: it must be loaded again before it shows again.</summary>
        public void Show() {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("ad: interstitial " + adUnitId + " shown");
        }
    }
}
