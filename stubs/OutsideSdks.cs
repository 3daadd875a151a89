// Stand-ins for the outside SDKs that the game's scripts call: the ad networks (Unity Ads,
// Chartboost, AdMob, Heyzap, AppLovin), the car asset's AI controller and the touch joystick. Not
// the SDKs: no ad is fetched or shown. An interstitial is ready only after it was loaded, fetched
// or preloaded (for Unity Ads, initialised); showing one prints which network showed it and uses
// it up. Banners print.
using UnityEngine;

class Interstitial
{
    readonly string network;
    public bool ready;

    public Interstitial(string network) => this.network = network;

    public void Show()
    {
        if (ready)
            Debug.Log("Interstitial shown by " + network);
        ready = false;
    }
}

public static class AppLovin
{
    static readonly Interstitial ad = new Interstitial("AppLovin");

    public static void SetSdkKey(string sdkKey) { }

    public static void InitializeSdk() { }

    public static void SetUnityAdListener(string gameObjectName) { }

    public static void PreloadInterstitial(string zoneId) => ad.ready = true;

    public static bool HasPreloadedInterstitial(string zoneId) => ad.ready;

    public static void ShowInterstitial() => ad.Show();
}

/// <summary>The car asset's AI driver: the scripts only switch it off.</summary>
public class RCC_AICarController : MonoBehaviour { }

/// <summary>The touch joystick: the scripts only point its axes at a transform.</summary>
public class EasyJoystick : MonoBehaviour
{
    public Transform XAxisTransform;
    public Transform YAxisTransform;
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static readonly Interstitial ad = new Interstitial("Unity Ads");

        public static void Initialize(string gameId) => ad.ready = true;

        public static bool IsReady() => ad.ready;

        public static void Show() => ad.Show();
    }
}

namespace ChartboostSDK
{
    public sealed class CBLocation
    {
        public static readonly CBLocation HomeScreen = new CBLocation();
    }

    public static class Chartboost
    {
        static readonly Interstitial ad = new Interstitial("Chartboost");

        public static void showInterstitial(CBLocation location) => ad.Show();
    }
}

namespace admob
{
    public enum AdSize { SmartBanner }

    public enum AdPosition { TOP_CENTER }

    public class Admob
    {
        static readonly Admob instance = new Admob();
        readonly Interstitial ad = new Interstitial("AdMob");

        public static Admob Instance() => instance;

        public void initAdmob(string bannerId, string interstitialId) { }

        public void showBannerRelative(AdSize size, AdPosition position, int marginY, string instanceName) =>
            Debug.Log("AdMob banner shown: " + instanceName);

        public void removeBanner(string instanceName) => Debug.Log("AdMob banner removed: " + instanceName);

        public void loadInterstitial() => ad.ready = true;

        public bool isInterstitialReady() => ad.ready;

        public void showInterstitial() => ad.Show();
    }
}

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int flags) { }
    }

    public static class HZInterstitialAd
    {
        static readonly Interstitial ad = new Interstitial("Heyzap");

        public static void fetch(string tag) => ad.ready = true;

        public static bool IsAvailable() => ad.ready;

        public static void Show() => ad.Show();
    }
}
