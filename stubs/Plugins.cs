// Stand-ins for the ad plug-ins (AdMob_Manager, AdmobAd, IAS_Manager) and the analytics plug-in
// (GoogleAnalytics): no ad is shown and nothing is sent; each call prints what it would do.
using UnityEngine;

public class AdmobAd
{
    public enum BannerAdType { SmartBanner }
}

public class AdMob_Manager : MonoBehaviour
{
    public static AdMob_Manager Instance;
    public bool BannerLoaded { get; private set; }
    public bool BannerShowing { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void LoadBanner(AdmobAd.BannerAdType type)
    {
        BannerLoaded = true;
        Debug.Log("AdMob: load banner " + type);
    }

    public void ShowBanner()
    {
        BannerShowing = BannerLoaded;
        Debug.Log(BannerLoaded ? "AdMob: show banner" : "AdMob: no banner loaded to show");
    }

    public void HideBanner(bool hide)
    {
        BannerShowing = false;
        Debug.Log("AdMob: hide banner");
    }

    public void ShowInterstitial()
    {
        Debug.Log("AdMob: show interstitial");
    }
}

public class IAS_Manager : MonoBehaviour
{
    public static IAS_Manager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ResetMainBanners()
    {
        Debug.Log("IAS: reset main banners");
    }

    public void ResetBackscreenBanners()
    {
        Debug.Log("IAS: reset backscreen banners");
    }
}

public class GoogleAnalytics : MonoBehaviour
{
    public static GoogleAnalytics Instance;

    void Awake()
    {
        Instance = this;
    }

    public void LogEvent(string category, string action, string label, long value)
    {
        Debug.Log("Analytics: event " + category + " / " + action + " / " + label + " / " + value);
    }

    public void LogScreen(string screen)
    {
        Debug.Log("Analytics: screen " + screen);
    }
}
