/*
 * Holds the ad network ids and store links as public static strings and gives static entry points
 * that forward to the banner and interstitial singletons, so other scripts can show or hide ads
 * without holding a reference.
 */
using System;
using GoogleMobileAds.Api;
using GoogleMobileAds.iOS;
using UnityEngine;


public class AdNetwork : MonoBehaviour
{

    
    public static String AD_MOB_ID = "ADMOB_BANNER_UNIT_ID";
    public static String AD_MOB_INTERSTITIAL_ID = "ADMOB_INTERSTITIAL_UNIT_ID";
    public static String AD_MOB_VIDEO_INTERSTITIAL_ID = "ADMOB_VIDEO_INTERSTITIAL_UNIT_ID";

    public static String HEYZAP_PUBLISHER_ID = "HEYZAP_PUBLISHER_ID";


    public static String PACKAGE_NAME = "com.examplestudio.construct.build.operation";
    public static String leadboltApiKey = "LEADBOLT_API_KEY";

    public static String UnityAD_App_id = "UNITY_ADS_APP_ID";
    public static String APP_STORE_URL = "https://play.google.com/store/apps/details?id=com.examplestudio.racing.car.drive";

    public static String MORE_APPS_URL = "https://play.google.com/store/apps/developer?id=Example+Studio";
    /// <summary>
    /// Shows the StartApp splash, then the banner, then asks the interstitial singleton for an ad
    /// so that one may already be loaded before the first showAdMobInterstitial call.
    /// </summary>
    public static void loadAdNetwork()
    {
        
        StartApp.StartAppWrapper.showSplash();

        AdmobBanner.instance.show();
        AdmobInterstitial.instance.requestInterstitial();
    }


    public static String rateUsLink()
    {
        return APP_STORE_URL;
    }



    public static void showAdMob()
    {
        AdmobBanner.instance.show();
    }

    public static void hideAdmob()
    {
        AdmobBanner.instance.hide();
    }

    /// <summary>
    /// Displays the interstitial only if one has loaded; otherwise the call just starts a request.
    /// </summary>
    public static void showAdMobInterstitial()
    {
        AdmobInterstitial.instance.show();
    }
}
