using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobBanner : MonoBehaviour
{
    private BannerView bannerView;

    // Admob instance
    public static AdmobBanner _instance = null;

    /// <summary>
    /// Lazy singleton like AdmobInterstitial's: reuses a component found in the scene, or creates a
    /// persistent "_admobbanner" object.
    /// </summary>
    public static AdmobBanner instance
    {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType(typeof(AdmobBanner)) as AdmobBanner;
                if (_instance == null)
                    _instance = new GameObject("_admobbanner").AddComponent<AdmobBanner>();
            }
            return _instance;
        }
    }

    // Singleton stuff: the kept instance loads the banner once.
    void Awake()
    {
        if (_instance == null) {
            _instance = this;
            DontDestroyOnLoad(this);
        } else if (this != _instance) {
            Destroy(this.gameObject);
        }

        if (_instance.bannerView == null) {
            print("[AdmobBanner]-> requestBanner ()");
            _instance.bannerView = new BannerView(AdNetwork.AD_MOB_ID, AdSize.Banner, AdPosition.Bottom);
            _instance.bannerView.LoadAd(new AdRequest.Builder().Build());
        }
    }

    public void show()
    {
        bannerView.Show();
    }

    public void hide()
    {
        bannerView.Hide();
    }
}
