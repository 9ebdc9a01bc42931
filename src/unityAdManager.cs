using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
//this script should be applied to a empty gameObject mkay ?
//what it does is preload and display ads
public class unityAdManager : MonoBehaviour
{
    private static unityAdManager instance;
    private BannerView bannerView;
    private bool adLoaded;

    /// <summary>
    /// RequestBanner must have run first, since only it assigns bannerView. Clearing adLoaded lets
    /// the next request build a new banner.
    /// </summary>
    public void hideBanner()
    {
        bannerView.Hide();
        adLoaded = false;
    }

    public static unityAdManager Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            // Removes only this component, so the duplicate GameObject stays.
            Destroy(this);
            return;
        }
    }

    public void RequestBanner()
    {
        if (!adLoaded)
        {
            string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";

            // A banner hidden by hideBanner is destroyed before it is replaced.
            if (bannerView != null) bannerView.Destroy();
            bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

            AdRequest request = new AdRequest.Builder()
    .SetGender(Gender.Male)
    .AddKeyword("game")
    .AddKeyword("fifa")
    .AddKeyword("technology")
    .AddKeyword("football")
    .AddKeyword("soccer")
    .Build();

            // Load the banner with the request.
            bannerView.LoadAd(request);
            // Set when the request is sent, so a failed load still blocks requests until
            // hideBanner.
            adLoaded = true;
        }
    }

    public void ShowAd() //this used to show ad when pakcs are opened
    {
        if (Advertisement.IsReady("video"))
        {
            Advertisement.Show("video");
        }

    }
}
