/*
 * Keeps one interstitial ad object that lasts across scenes and tracks whether an ad is loaded.
 * The first instance to wake creates the ad, hooks its events and requests a load. The loaded
 * event sets isLoaded, and closing the ad or leaving the app clears it. show() displays the ad
 * only when isLoaded is true and otherwise requests one, so the first show after a close starts a
 * load and a later call displays it.
 */
using System;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdmobInterstitial : MonoBehaviour
{
    private InterstitialAd interstitial;

    private bool instantiated = false;
    private bool isLoaded = false;

    // Admob instance
    public static AdmobInterstitial _instance = null;

    /// <summary>
    /// Finds an existing component on first use or, if there is none, creates a GameObject that
    /// survives scene changes and adds one. AddComponent runs Awake at once, which sets _instance
    /// and creates the ad before this getter returns.
    /// </summary>
    public static AdmobInterstitial instance
    {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType(typeof(AdmobInterstitial)) as AdmobInterstitial;
                if (_instance == null) {
                    GameObject admobinterstitialObject = new GameObject("_admobinterstitial");
                    DontDestroyOnLoad(admobinterstitialObject);

                    _instance = admobinterstitialObject.AddComponent<AdmobInterstitial>();
                }
            }
            return _instance;
        }
    }


    // Singleton stuff
    void Awake()
    {
        if (_instance == null) {
            _instance = gameObject.GetComponent<AdmobInterstitial>();

            // we dont want to destroy object if we change scene
            DontDestroyOnLoad(this);
        } else {
            // if the object already exist destroy this object if it were created
            // again
            if (this != _instance) {
                Destroy(this.gameObject);
            }
        }

        // Runs even when this duplicate is being destroyed, because it checks the kept instance;
        // the instantiated flag makes sure the ad is created and hooked only once.
        if (!_instance.instantiated) {
            // if the interstitial is instantiated earlier ignore this step
            _instance.instantiateInterstitial();
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }

    private void instantiateInterstitial()
    {
        print("[AdmobInterstitial]-> instantiateInterstitial ()");
        interstitial = new InterstitialAd(AdNetwork.AD_MOB_INTERSTITIAL_ID);
        interstitial.OnAdLoaded += HandleAdLoaded;
        interstitial.OnAdFailedToLoad += HandleAdFailedToLoad;
        interstitial.OnAdOpening += HandleAdOpened;
        interstitial.OnAdClosed += HandleAdClosing;
        interstitial.OnAdClosed += HandleAdClosed;
        interstitial.OnAdLeavingApplication += HandleAdLeftApplication;


        // Set before the request, because requestInterstitial returns early while instantiated is
        // false.
        instantiated = true;

        requestInterstitial();
    }

    public void requestInterstitial()
    {
        // Skips a new load while an ad is ready, so repeated show or Cache calls do not replace
        // it.
        if (isLoaded)
            return;
        if (!instantiated) {
            print("[AdmobInterstitial]-> requestInterstitial () - error not instansiated");
            return;
        }
        print("[AdmobInterstitial]-> requestInterstitial ()");
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")
                .AddKeyword("unity")
                .AddTestDevice("TEST_DEVICE_ID")
                .Build();
        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("[AdmobInterstitial]->HandleAdLoaded event received.");
        // Handle the ad loaded event.
        isLoaded = true;
    }

    /// <summary>
    /// isLoaded stays false here, so the next show or Cache call tries the load again.
    /// </summary>
    public void HandleAdFailedToLoad(object sender, EventArgs args)
    {
        print("[AdmobInterstitial]->HandleAdFailedToLoad event received.");
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("[AdmobInterstitial]->HandleAdOpened event received.");
    }

    public void HandleAdClosing(object sender, EventArgs args)
    {
        print("HandleAdClosing event received.");
        isLoaded = false;
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("[AdmobInterstitial]->HandleAdClosed event received.");
        isLoaded = false;
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("[AdmobInterstitial]->HandleAdLeftApplication event received.");
        isLoaded = false;
    }

    /// <summary>
    /// Does nothing until the ad object exists; after that it behaves like requestInterstitial.
    /// </summary>
    public void Cache()
    {
        if (interstitial != null) {
            requestInterstitial();
        }
    }

    public void show()
    {
        if (isLoaded) {
            interstitial.Show();
        } else {
            requestInterstitial();
        }
    }
}
