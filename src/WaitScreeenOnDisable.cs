/*
 * Hides the banner ad while this object is active and loads and shows a smart banner again once it
 * is disabled.
 */
using UnityEngine;

public class WaitScreeenOnDisable : MonoBehaviour {

    void OnDisable()
    {
        if(AdMob_Manager.Instance)
        {
            AdMob_Manager.Instance.LoadBanner(AdmobAd.BannerAdType.SmartBanner);
            AdMob_Manager.Instance.ShowBanner();
        }
    }

    /// <summary>
    /// The banner is hidden for as long as this object stays enabled.
    /// </summary>
    void OnEnable()
    {
        if(AdMob_Manager.Instance)
        {
            AdMob_Manager.Instance.HideBanner(true);
        }
    }
}
