// Stand-ins for the ad networks (Unity Ads, AdMob, Google Mobile Ads, StartApp, Heyzap): not the SDKs,
// no network. Loading or fetching makes one ad ready; showing it uses it up. What is shown or removed
// prints one line on standard output: that is what the player sees.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool ready;

        public static void Initialize(string gameId) { ready = true; }

        public static bool IsReady() => ready;

        public static void Show()
        {
            if (!ready) return;
            ready = false;
            Console.WriteLine("ad: Unity Ads");
        }
    }
}

namespace GoogleMobileAds.Api
{
    // Only a field's type in the game's scripts.
    public class InterstitialAd { }
}

namespace admob
{
    public delegate void AdmobEventHandler(string eventName, string msg);

    public class AdSize
    {
        public readonly int width, height;

        public AdSize(int width, int height) { this.width = width; this.height = height; }
    }

    public static class AdPosition
    {
        public const int TOP_CENTER = 2, BOTTOM_CENTER = 5;
    }

    public static class AdmobEvent
    {
        public const string onAdClosed = "onAdClosed";
    }

    public class Admob
    {
        static Admob instance;
        bool interstitialReady;
        // The banners on screen, by tag.
        public readonly SortedSet<string> banners = new SortedSet<string>();
        public event AdmobEventHandler interstitialEventHandler;

        public static Admob Instance() => instance ??= new Admob();

        public void initAdmob(string bannerId, string interstitialId) { }

        public void loadInterstitial() { interstitialReady = true; }

        public bool isInterstitialReady() => interstitialReady;

        // The viewer closes the ad at once, so onAdClosed follows the show.
        public void showInterstitial()
        {
            if (!interstitialReady) return;
            interstitialReady = false;
            Console.WriteLine("ad: AdMob interstitial");
            interstitialEventHandler?.Invoke(AdmobEvent.onAdClosed, "");
        }

        public void showNativeBannerRelative(AdSize size, int position, int marginY, string id, string tag)
        {
            if (banners.Add(tag)) Console.WriteLine("banner up: " + tag);
        }

        public void removeNativeBanner(string tag)
        {
            if (banners.Remove(tag)) Console.WriteLine("banner down: " + tag);
        }
    }
}

namespace StartApp
{
    public static class StartAppWrapper
    {
        static bool ready;

        public static void init() { }

        public static void loadAd() { ready = true; }

        public static void showAd()
        {
            if (!ready) return;
            ready = false;
            Console.WriteLine("ad: StartApp");
        }
    }
}

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int options) { }
    }

    public static class HZInterstitialAd
    {
        static bool ready;

        public static void Fetch() { ready = true; }

        public static bool IsAvailable() => ready;

        public static void Show()
        {
            if (!ready) return;
            ready = false;
            Console.WriteLine("ad: Heyzap");
        }
    }
}
