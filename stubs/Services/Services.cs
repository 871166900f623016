// Stand-ins for the outside services the game calls: Unity Ads (ready once initialised, a shown
// video reported finished), Google Play Games through Social (the local user signed in, each
// achievement and score printed), AdMob (the banner is only constructed; an interstitial loads when
// asked and its showing prints a line and uses it up) and the billing client InAppClient (answers
// unpaid: no purchase is made and nothing is credited).
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Finished }
    public class ShowOptions { public Action<ShowResult> resultCallback; }

    public static class Advertisement
    {
        static bool initialized;
        public static void Initialize(string gameId, bool testMode) { initialized = true; }
        public static bool IsReady(string zone) { return initialized; }
        public static void Show(string zone, ShowOptions options)
        {
            Debug.Log("Ad video shown: " + zone);
            // Always reports Finished, unlike Unity Ads, where a video can also end Skipped or
            // Failed.
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { void Authenticate(Action<bool> callback); }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : SocialPlatforms.ILocalUser
        {
            /// <summary>
            /// Sign-in always succeeds here; the real Social API can report failure.
            /// </summary>
            public void Authenticate(Action<bool> callback) { callback(true); }
        }
        public static readonly SocialPlatforms.ILocalUser localUser = new LocalUser();
        public static void ReportProgress(string id, double progress, Action<bool> callback)
        {
            Debug.Log("Achievement " + id + " " + progress + "%");
            callback(true);
        }
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Score " + score + " on " + board);
            callback(true);
        }
        public static void ShowAchievementsUI() { Debug.Log("Achievements shown"); }
        public static void ShowLeaderboardUI() { Debug.Log("Leaderboard shown"); }
    }
}

namespace GoogleMobileAds.Api
{
    public enum AdSize { Banner }
    public enum AdPosition { Bottom }

    public class AdRequest
    {
        public class Builder { public AdRequest Build() { return new AdRequest(); } }
    }
    public class BannerView
    {
        public BannerView(string unitId, AdSize size, AdPosition position) { }
    }
    public class InterstitialAd
    {
        bool loaded;
        public InterstitialAd(string unitId) { }
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }
        public void Show()
        {
            Debug.Log("Interstitial shown");
            loaded = false;
        }
    }
}

public static class InAppClient
{
    public static void BuyCashAndroid() { Debug.Log("In-app purchase: not paid"); }
    public static void BuyKeyCashAndroid() { Debug.Log("In-app purchase: not paid"); }
}
