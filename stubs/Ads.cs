// Stand-ins for the ad networks (Unity Ads, AdMob, Google Mobile Ads, StartApp, Heyzap): not the SDKs,
// no network. Loading or fetching makes one ad ready; showing it uses it up. What is shown or removed
// prints one line on standard output: that is what the player sees.
using System;
using System.Collections.Generic;

namespace AdStandIns
{
    // One network's ad: loading makes it ready; showing prints it and uses it up.
    internal class ReadyAd
    {
        readonly string network;
        public bool ready { get; private set; }

        public ReadyAd(string network) { this.network = network; }

        public void Load() { ready = true; }

        // False when no ad was ready.
        public bool Show()
        {
            if (!ready) return false;
            ready = false;
            Console.WriteLine("ad: " + network);
            return true;
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static readonly AdStandIns.ReadyAd ad = new AdStandIns.ReadyAd("Unity Ads");

        public static void Initialize(string gameId) { ad.Load(); }

        public static bool IsReady() => ad.ready;

        public static void Show() { ad.Show(); }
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
        readonly AdStandIns.ReadyAd interstitial = new AdStandIns.ReadyAd("AdMob interstitial");
        // The banners on screen, by tag.
        public readonly SortedSet<string> banners = new SortedSet<string>();
        public event AdmobEventHandler interstitialEventHandler;

        public static Admob Instance() => instance ??= new Admob();

        public void initAdmob(string bannerId, string interstitialId) { }

        public void loadInterstitial() { interstitial.Load(); }

        public bool isInterstitialReady() => interstitial.ready;

        // The viewer closes the ad at once, so onAdClosed follows the show.
        public void showInterstitial()
        {
            if (interstitial.Show()) interstitialEventHandler?.Invoke(AdmobEvent.onAdClosed, "");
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
        static readonly AdStandIns.ReadyAd ad = new AdStandIns.ReadyAd("StartApp");

        public static void init() { }

        public static void loadAd() { ad.Load(); }

        public static void showAd() { ad.Show(); }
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
        static readonly AdStandIns.ReadyAd ad = new AdStandIns.ReadyAd("Heyzap");

        public static void Fetch() { ad.Load(); }

        public static bool IsAvailable() => ad.ready;

        public static void Show() { ad.Show(); }
    }
}
