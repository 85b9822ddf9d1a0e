// Plain stand-ins for the ad services the game uses: Unity Ads (UnityEngine.Advertisements),
// AdMob (GoogleMobileAds.Api) and Chartboost (ChartboostSDK). Initializing makes ads ready, an ad
// shown is written to the log, and a rewarded video reports on the next frame, after Show has
// returned, that it was watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        internal static void Reset() { initialized = false; }

        public static void Initialize(string gameId, bool testMode) { initialized = true; }
        public static bool IsReady(string placementId = null) { return initialized; }
        public static void Show() { Debug.Log("Unity Ads: interstitial shown"); }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Unity Ads: " + placementId + " shown");
            if (options != null && options.resultCallback != null) EngineHost.NextFrame(() => options.resultCallback(ShowResult.Finished));
        }
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            UnityEngine.Debug.Log("AdMob: interstitial " + adUnitId + " shown");
            loaded = false;
        }
    }

    public class RewardBasedVideoAd { }
}

namespace ChartboostSDK
{
    public class CBLocation
    {
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");
        public override string ToString() { return name; }
    }

    public static class Chartboost
    {
        public static void setAutoCacheAds(bool autoCacheAds) { }
        public static void cacheInterstitial(CBLocation location) { }
        public static void showInterstitial(CBLocation location) { UnityEngine.Debug.Log("Chartboost: interstitial shown at " + location); }
    }
}
