//The store and ad network identifiers. Each is a placeholder to be replaced with the publisher's own.
public static class Adpack {

    public const string PACKAGE_NAME = "YOUR_PACKAGE_NAME";
    public const string Unity_ID = "YOUR_UNITY_ADS_GAME_ID";
    public const string AD_MOB_ID = "YOUR_ADMOB_BANNER_ID";
    public const string AD_MOB_INTERSTITIAL_ID = "YOUR_ADMOB_INTERSTITIAL_ID";
    public const string APPLOVIN_SDK_KEY = "YOUR_APPLOVIN_SDK_KEY";
}
