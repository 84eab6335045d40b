/*
 * Wraps several ad SDKs (Google Mobile Ads banner and interstitial, Unity Ads, Heyzap, and
 * Audience Network interstitial and banner) in one MonoBehaviour that persists across scene loads.
 * Callers run the matching init or load method before the show methods, because the ad objects are
 * only created there. The AdMob interstitial reloads after each close and can defer a show until
 * loading finishes. The Audience Network interstitial tracks readiness in isLoaded and reloads
 * five seconds after each show attempt. The Level* methods show an ad from the first ready
 * network, in a fixed order for each game event.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Heyzap;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using AudienceNetwork;
using System;

public class AdsManager : MonoBehaviour
{
    [SerializeField]
    private string FbInt;
    [SerializeField]
    private string Fbbanner;
    BannerView bannerView;
    /// <summary>
    /// Singleton reference, set by the first Awake or by the lazy lookup in Instance.
    /// </summary>
    private static AdsManager _instance;
    GoogleMobileAds.Api.InterstitialAd interstitial;
    /// <summary>
    /// Read only when initAdmobBanner builds the banner, so changing it later does not move an
    /// existing banner.
    /// </summary>
    public static bool BannerAtLeft;
    /// <summary>
    /// Pending-show flag: ShowadmobInterstitial sets it when no ad is loaded, the OnAdLoaded
    /// handler consumes it, and HideAdmobInterstitial clears it.
    /// </summary>
    bool showAdmobInsterstitial;

    public static AdsManager Instance
    {
        get
        {
            // The lazy lookup needs an AdsManager already in the loaded scene; the one it finds is
            // then kept across scene loads.
            if (_instance == null)
            {
                _instance = FindObjectOfType<AdsManager>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != _instance)
        {
            // Later copies, for example from reloading the scene that holds this object, remove
            // themselves so only the first instance keeps serving calls.
            Destroy(gameObject);
        }
    }

/// <summary>
/// ////////////////////////////////////banner
/// </summary>
    public void initAdmobBanner(string admobID){
        // BannerAtLeft true gives TopLeft, false gives TopRight.
        bannerView = new BannerView(admobID, GoogleMobileAds.Api.AdSize.Banner, BannerAtLeft ? GoogleMobileAds.Api.AdPosition.TopLeft : GoogleMobileAds.Api.AdPosition.TopRight);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);

        // The banner loads hidden; showBanner displays it. showBanner and hideBanner need this
        // method to have run first.
        hideBanner();
    }


    public void showSmartBanner(){
    }
    public void hideSmartBanner(){
    }
    public void showBanner(){
        bannerView.Show();
    }
    public void hideBanner(){
        bannerView.Hide();
    }


/// <summary>
////////////////////////////////// admob Interstitial
/// </summary>

    public void HideAdmobInterstitial(){
        // Only stops a load that completes later from auto-showing; it does not close an ad that
        // is already on screen.
        showAdmobInsterstitial = false;
    }
    private AdRequest createAdRequest(){
       return new AdRequest.Builder().Build();
    }

    public void initAdmobInterstitial(string interstitialID){
        // Initialize an InterstitialAd.
        interstitial = new GoogleMobileAds.Api.InterstitialAd(interstitialID);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitial.LoadAd(request);
        interstitial.OnAdClosed += admobClosed;

        // Fires on every load, including the reload after a close; the flag is cleared before
        // Show, so one request yields at most one automatic show.
        interstitial.OnAdLoaded += (sender, args) =>
        {
            if(showAdmobInsterstitial){
                showAdmobInsterstitial = false;
                interstitial.Show();
            }  
        };

    }
    void admobClosed(object sender, EventArgs args)
    {
        print("interstitial closed.");
        // Reloads the same InterstitialAd object so the next show has an ad ready.
        requestInterstitial();
    }
    void requestInterstitial()
    {
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }

    public void ShowadmobInterstitial() {
        // If called before loading finishes, the flag is set and a new request is made; when that
        // load completes, the OnAdLoaded handler shows the ad.
        if (!interstitial.IsLoaded())
        {
            showAdmobInsterstitial = true;
            requestInterstitial();

        }
        else
        {
            // Shows the ad.

            interstitial.Show();
        }
    }

    public void InitUnityadd(string _unityid)
    {
        // Guards against initializing Unity Ads a second time.
        if(!Advertisement.isInitialized){
            Advertisement.Initialize(_unityid);
        }
    }
    public void ShowUnityADS()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }


    public void InitHeyzap(string heyzapAD){
        // Fetches right after starting so an interstitial can be ready for the first show.
        HeyzapAds.Start(heyzapAD, 0);
        HZInterstitialAd.Fetch();
    }
    public void heyzapShow()
    {
        HZInterstitialAd.Show();
        // Fetches the next interstitial straight after showing one.
        HZInterstitialAd.Fetch();
    }

    public void showTestSuite(){
        HeyzapAds.ShowMediationTestSuite();
    }

    /// <summary>
    /// /////////////////////// methodes
    /// </summary>

    public void showUnity()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
    public void showHeyzap()
    {
        if (HZInterstitialAd.IsAvailable())
        {
            heyzapShow();
        }
    }








    /// <summary>
    /// Unlike calling ShowRewardedUnityADS directly, this logs nothing when no ad is ready.
    /// </summary>
    public void showRewardedUnity()
    {
        if (Advertisement.IsReady())
        {
            ShowRewardedUnityADS();
        }
    }

    public void ShowRewardedUnityADS()
    {
        if (Advertisement.IsReady())
        {
            ShowOptions options = new ShowOptions();
            // The callback only logs the result; a Finished result gets a different message from
            // any other result.
            options.resultCallback = (ShowResult result) =>
            {
                Debug.Log(result.ToString());
                if (result == ShowResult.Finished)
                    Debug.Log("Watched full Video . Result was :: " + result);
                else
                    Debug.Log("No award given. Result was :: " + result);
            };
            // A null placement shows the default placement with these options.
            Advertisement.Show(null, options);
        }
        else
        {
            Debug.Log("UnityAD Failed to Fetch");
        }
    }



        //////////////////////////fb
        AudienceNetwork.InterstitialAd interstitialAd;
    /// <summary>
    /// Set by the load callback and cleared when shown, so ShowFbInterstitial and the Level*
    /// methods only show a fully loaded unit.
    /// </summary>
    bool isLoaded;
    /// <summary>
    /// Reset on each load and set on close, so the activity-destroyed handler can tell whether the
    /// ad closed normally.
    /// </summary>
    bool didClose;
    AdView adView;
    private AudienceNetwork.AdPosition currentAdViewPosition;
    private ScreenOrientation currentScreenOrientation;


    public void LoadInterstitial()
    {
        // Dispose of an unshown unit before it is replaced; a shown one is disposed when it closes.
        if (interstitialAd != null)
        {
            interstitialAd.Dispose();
        }

        // Create the interstitial unit.
        // Note: For best results, load your interstitial ad unit before you need to show it
        interstitialAd = new AudienceNetwork.InterstitialAd(FbInt);
        // Captures this exact unit for the close handler, because the field may already be null or
        // point to a newer unit when the ad closes.
        AudienceNetwork.InterstitialAd unit = interstitialAd;

        // Set the Mono behavior to receive Unity messages from the native iOS banner ad view.
        interstitialAd.Register(gameObject);

        // Set the delegates.
        interstitialAd.InterstitialAdDidLoad = delegate ()
        {
            Debug.Log("Interstitial ad loaded.");
            isLoaded = true;
            didClose = false;
        };
        interstitialAd.InterstitialAdDidFailWithError = delegate (string error)
        {
            Debug.Log("Interstitial ad failed to load with error: " + error);
        };
        interstitialAd.InterstitialAdWillLogImpression = delegate ()
        {
            Debug.Log("Interstitial ad logged impression.");
        };
        interstitialAd.InterstitialAdDidClick = delegate ()
        {
            Debug.Log("Interstitial ad clicked.");
        };
        interstitialAd.InterstitialAdDidClose = delegate ()
        {
            Debug.Log("Interstitial ad did close.");
            didClose = true;
            // The closed unit is disposed, even when LoadInterstitial has built a fresh one meanwhile.
            unit.Dispose();
        };
        interstitialAd.interstitialAdActivityDestroyed = delegate ()
        {
            if (!didClose)
            {
                Debug.Log("Interstitial activity destroyed without being closed first.");
                Debug.Log("Game should resume.");
            }
        };

        interstitialAd.LoadAd();
    }
    public void ShowFbInterstitial()
    {
        if (isLoaded)
        {
            interstitialAd.Show();
            isLoaded = false;
            // The shown unit is now its close handler's to dispose.
            interstitialAd = null;
        }
        // Schedules a reload whether or not an ad was shown; each call queues its own Invoke, and
        // each reload disposes any unshown unit before making a new one.
        Invoke("LoadInterstitial",5f);
    }
    void OnDestroy()
    {
        // Copies destroyed in Awake also reach here, but their ad fields were never set, so the
        // null checks skip disposal.
        OnDestroyInt();
        OnDestroyBanner();
    }
    void OnDestroyInt()
    {
        if (interstitialAd != null)
        {
            interstitialAd.Dispose();
        }

        Debug.Log("InterstitialAdTest was destroyed!");
    }

    void OnDestroyBanner()
    {
        if (adView)
        {
            adView.Dispose();
        }

        Debug.Log("AdViewTest was destroyed!");
    }

    public void LoadFbBanner()
    {
        // Dispose of banner ad if it already exists
        if (adView)
        {
            adView.Dispose();
        }

        // Note: For best results, load your banner ad unit beforehand
        // under a different ad placement, then show it from the other placement
        // during an opportune moment in your app (e.g before a new game level)
        adView = new AdView(Fbbanner, AudienceNetwork.AdSize.BANNER_HEIGHT_50);

        // Set the Mono behavior to receive Unity messages from the native iOS banner ad view.
        adView.Register(gameObject);

        // Implement delegates to execute when the ad view loads or fails to load.
        currentAdViewPosition = AudienceNetwork.AdPosition.CUSTOM;
        adView.AdViewDidLoad = delegate ()
        {
            // Recorded so OnRectTransformDimensionsChange redraws only when the orientation really
            // changes.
            currentScreenOrientation = Screen.orientation;
            Debug.Log("Banner loaded.");
            adView.Show(100d);
        };
        adView.AdViewDidFailWithError = delegate (string error)
        {
            Debug.Log("Banner failed to load with error: " + error);
        };
        adView.AdViewWillLogImpression = delegate ()
        {
            Debug.Log("Banner logged impression.");
        };
        adView.AdViewDidClick = delegate ()
        {
            Debug.Log("Banner clicked.");
        };
        adView.LoadAd();
    }

    public void ChangePosition()
    {
        // Cycles TOP to BOTTOM to CUSTOM and back to TOP; it needs LoadFbBanner to have created
        // adView.
        switch (currentAdViewPosition)
        {
            case AudienceNetwork.AdPosition.TOP:
                setAdViewPosition(AudienceNetwork.AdPosition.BOTTOM);
                break;
            case AudienceNetwork.AdPosition.BOTTOM:
                setAdViewPosition(AudienceNetwork.AdPosition.CUSTOM);
                break;
            case AudienceNetwork.AdPosition.CUSTOM:
                setAdViewPosition(AudienceNetwork.AdPosition.TOP);
                break;
        }
    }

    void OnRectTransformDimensionsChange()
    {
        // Unity raises this for any size change, so the orientation check skips redraws that keep
        // the same orientation.
        if (adView && Screen.orientation != currentScreenOrientation)
        {
            // Redraw banner in the new orientation
            setAdViewPosition(currentAdViewPosition);
            currentScreenOrientation = Screen.orientation;
        }
    }

    private void setAdViewPosition(AudienceNetwork.AdPosition adPosition)
    {
        // Each case both shows the banner and updates currentAdViewPosition, keeping
        // ChangePosition and the orientation redraw in step.
        switch (adPosition)
        {
            case AudienceNetwork.AdPosition.TOP:
                adView.Show(AudienceNetwork.AdPosition.TOP);
                currentAdViewPosition = AudienceNetwork.AdPosition.TOP;
                break;
            case AudienceNetwork.AdPosition.BOTTOM:
                adView.Show(AudienceNetwork.AdPosition.BOTTOM);
                currentAdViewPosition = AudienceNetwork.AdPosition.BOTTOM;
                break;
            case AudienceNetwork.AdPosition.CUSTOM:
                adView.Show(100d);
                currentAdViewPosition = AudienceNetwork.AdPosition.CUSTOM;
                break;
        }
    }



    /// <summary>
    /// Tries Unity Ads first, then the Audience Network interstitial.
    /// </summary>
    public void levelfailed(){
        if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else if(isLoaded){
            ShowFbInterstitial();
        }
    }
    /// <summary>
    /// Tries Heyzap, then Audience Network, then Unity Ads.
    /// </summary>
    public void Levelcomplete(){
        if (HZInterstitialAd.IsAvailable())
        {
            heyzapShow();
        }
        else if(isLoaded){
            ShowFbInterstitial();
        }
        else if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
    public void Levelpaused(){
        // Tries AdMob, then Audience Network, then Unity Ads; it needs initAdmobInterstitial first
        // because interstitial is used without a null check.
        if (interstitial.IsLoaded()){
            // The ad is already loaded here, so this shows it at once instead of deferring.
            ShowadmobInterstitial();
        }
        else if(isLoaded){
            ShowFbInterstitial();
        }
        else if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
    /// <summary>
    /// Tries Heyzap, then Unity Ads, and never Audience Network.
    /// </summary>
    public void Levelquit(){
        if (HZInterstitialAd.IsAvailable())
        {
            heyzapShow();
        }
        else if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }



    public void showUnityAdmob(){
        if(Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            // If AdMob is not loaded either, this sets the deferred-show flag, so the ad appears
            // when loading completes.
            ShowadmobInterstitial();
        }
    }
    public void ShowAdmobHeyzap(){
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            // heyzapShow calls Show without first checking IsAvailable.
            heyzapShow();
        }
        // Requests a reload in both branches, even right after a show; admobClosed requests again
        // when that ad closes.
        requestInterstitial();
    }


}
