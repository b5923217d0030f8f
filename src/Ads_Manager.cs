/*
 * Shows ads from two SDKs from one object kept across scene loads: Google Mobile Ads (a small
 * banner, a medium-rectangle banner and an interstitial) and Unity Monetization (the "video" and
 * "rewardedVideo" placements). Start starts both SDKs when the device reports a network, and
 * InitializeAds then requests the three AdMob ads. Their loaded events set the flags that the show
 * and hide methods check. Nearly every public call is skipped unless PlayerPrefs "remove_ads" is
 * 0, and show calls also need reachability and a set isAdInitialized, which CheckInitialization
 * retries when false. Rewarded-video results call back into CanvasControl.instance.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

using UnityEngine.Monetization;

public class Ads_Manager : MonoBehaviour
{

	/// <summary>
	/// Set by the first Awake only; later copies destroy themselves, so every caller reaches the
	/// surviving object.
	/// </summary>
	public static Ads_Manager Instance;

	private string appID = "YOUR_ADMOB_APP_ID";
	private string bannerID = "YOUR_ADMOB_BANNER_ID";
	/// <summary>
	/// Nothing in this class assigns it, so the small banner uses the enum's default value.
	/// </summary>
	private AdPosition bannerSmallPosition;

	private AdPosition bannerLargePosition = AdPosition.BottomLeft;
	string interstitialID = "YOUR_ADMOB_INTERSTITIAL_ID";

    string unityAdID = "YOUR_UNITY_GAME_ID";

    /// <summary>
    /// Also passed to Monetization.Initialize as its test flag; in Start it swaps the banner and
    /// interstitial IDs for fixed ones.
    /// </summary>
    [SerializeField]
    private bool enableTestMode;

    BannerView smallbannerView;
	BannerView largebannerView;
	InterstitialAd interstitial;

	/// <summary>
	/// Set only by the loaded events and reset only in Start, so show and hide calls do nothing
	/// until a banner has loaded once.
	/// </summary>
	bool SmallBannerOnceLoaded;
	bool LargeBannerOnceLoaded;
	bool isInternet;
	/// <summary>
	/// Cleared when startup throws or when Start finds no network; CheckInitialization then reruns
	/// InitializeAds.
	/// </summary>
	bool isAdInitialized;


	void Awake(){
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// A second copy brought in by a scene reload destroys itself, so only the first stays
		// under DontDestroyOnLoad.
		if (Instance != null) {
			Destroy (this.gameObject);
		} else {
			Instance = this;
			DontDestroyOnLoad (this.gameObject);
		}
	}

	/// <summary>
	/// Returns true when startup already ran. Otherwise it retries InitializeAds and still returns
	/// false, so the calling show or hide is skipped this once and only the next call can pass.
	/// </summary>
	bool CheckInitialization()
	{
		if (isAdInitialized)
		{
			isAdInitialized = true;
			return isAdInitialized;
		}
		else
		{
			isAdInitialized = false;
			InitializeAds();
			return false;
		}
	}
	/// <summary>
	/// True for carrier data or local network reachability, false when the device reports
	/// NotReachable; the result is also cached in isInternet.
	/// </summary>
	public bool IsInternetConnection()
	{
		if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
		{
			isInternet = true;
		}
		else
		{
			isInternet = false;
		}
		return isInternet;
	}
	void Start()
    {
        // Runs before InitializeAds so the first requests already use the swapped IDs.
        if (enableTestMode)
        {
            bannerID = "ca-app-pub-3940256099942544/6300978111";
            interstitialID = "ca-app-pub-3940256099942544/1033173712";

        }

        SmallBannerOnceLoaded = false;
		LargeBannerOnceLoaded = false;

		if (IsInternetConnection())
		{
			InitializeAds();
		}
		else
		{
			// Without a network no SDK is started here; the first show call made while online
			// starts them through CheckInitialization.
			isAdInitialized = false;
		}
	}
	void InitializeAds()
    {
        // Set before the try, so the calls below see the SDKs as started; a step that throws clears
        // it again, and the next show call retries.
        isAdInitialized = true;
        try
		{
            // Unity first, then the AdMob SDK, then the three requests, which need the AdMob SDK
            // started.
            InitUnityAds();

            MobileAds.Initialize (appID);

			RequestBanner ();
            RequestLargeBanner();
            RequestInterstitial();

			// Only takes effect once the small banner has loaded at least once, as on a later
			// retry, because the hide also checks SmallBannerOnceLoaded.
			HideSmallAdmobBanner();
		}
		catch (Exception)
		{
			isAdInitialized = false;
		}
	}
    private void SetFalse()
    {
    }
	/// <summary>
	/// Each load gets a fresh request with default settings.
	/// </summary>
	AdRequest CreateAdRequest()
    {
		return new AdRequest.Builder().Build ();
	}
	private void RequestBanner()
    {
		// The null check keeps a retried InitializeAds from creating a second banner view; the
		// existing one is kept.
		if ((PlayerPrefs.GetInt ("remove_ads") == 0) && (smallbannerView == null))
        {
			smallbannerView = new BannerView (bannerID, AdSize.Banner, bannerSmallPosition);

			//Register for AdLoaded event
			smallbannerView.OnAdLoaded += HandleAdLoaded;

			//Register for AdLeavingApplication event
			smallbannerView.OnAdLeavingApplication += HandleAdLeftApplication;

			smallbannerView.LoadAd (CreateAdRequest ());
		}
	}

	private void RequestLargeBanner()
    {
		if ((PlayerPrefs.GetInt ("remove_ads") == 0) && (largebannerView == null))
        {
			largebannerView = new BannerView (bannerID, AdSize.MediumRectangle, bannerLargePosition);

			//Register for AdLoaded event
			largebannerView.OnAdLoaded += HandleLargeBannerAdLoaded;

			//Register for AdLeavingApplication event
			largebannerView.OnAdLeavingApplication += HandleLargeBannerAdLeftApplication;

			largebannerView.LoadAd (CreateAdRequest ());

			// Hidden at once so the rectangle stays off screen until ShowLargeAdmobBanner;
			// HandleLargeBannerAdLoaded hides it again on its first load.
			largebannerView.Hide ();
		}
	}


	public void ShowSmallAdmobBanner()
    {
		// The && chain short-circuits left to right, so CheckInitialization, and with it any
		// startup retry, runs only when ads are not removed and the device is reachable.
		if ((PlayerPrefs.GetInt("remove_ads") == 0) && IsInternetConnection() && CheckInitialization() && SmallBannerOnceLoaded)
        {
			smallbannerView.Show ();
		}
	}

	public void HideSmallAdmobBanner()
    {
		// Hiding does not check the network, so a shown banner can still be hidden offline.
		if ((PlayerPrefs.GetInt ("remove_ads") == 0) && SmallBannerOnceLoaded && CheckInitialization ())
        {
			smallbannerView.Hide ();
		}
	}

	public void ShowLargeAdmobBanner()
    {
		if ((PlayerPrefs.GetInt ("remove_ads") == 0) && IsInternetConnection() && CheckInitialization() && LargeBannerOnceLoaded)
        {
			largebannerView.Show ();
		}
	}

	public void HideLargeAdmobBanner()
    {
		if ((PlayerPrefs.GetInt ("remove_ads") == 0) && LargeBannerOnceLoaded && CheckInitialization ())
        {
			largebannerView.Hide ();
		}
	}

	public void DestroySmallBanner()
    {
		// Called from OnApplicationQuit; unlike hide, it does not wait for a first load.
		if ((PlayerPrefs.GetInt ("remove_ads") == 0) && CheckInitialization ())
        {
			smallbannerView.Destroy ();
		}
	}

	public void DestroyLargeBanner()
    {
		if ((PlayerPrefs.GetInt ("remove_ads") == 0) && CheckInitialization ())
        {
			largebannerView.Destroy ();
		}
	}

	private void RequestInterstitial()
    {
		// Unlike the banners, this builds a new interstitial on every call;
		// HandleInterstitialClosed destroys the old one first.
		if (PlayerPrefs.GetInt ("remove_ads") == 0)
        {
			interstitial = new InterstitialAd (interstitialID);
			// Called when an ad request has successfully loaded.
			interstitial.OnAdLoaded += HandleInterstitialLoaded;
			// Called when the ad is closed.
			interstitial.OnAdClosed += HandleInterstitialClosed;
			// Called when the ad click caused the user to leave the application.
			interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
			interstitial.LoadAd (CreateAdRequest ());
		}
	}

	public void ShowInterstitial()
    {
		if ((PlayerPrefs.GetInt ("remove_ads") == 0) && IsInternetConnection() && CheckInitialization ())
        {
			// An interstitial that is still loading is skipped, not queued.
			if (interstitial.IsLoaded ())
            {
				interstitial.Show ();
			}
		}
	}

	public void HandleAdLoaded(object sender, EventArgs args)
    {
		SmallBannerOnceLoaded = true;
	}

	public void HandleAdLeftApplication(object sender, EventArgs args)
    {
		// After leaving the app the handlers are detached, so SmallBannerOnceLoaded keeps whatever
		// value it had.
		smallbannerView.OnAdLoaded -= HandleAdLoaded;
		smallbannerView.OnAdLeavingApplication -= HandleAdLeftApplication;
	}

	public void HandleLargeBannerAdLoaded(object sender, EventArgs args)
    {
		// Only the first load hides the view again, keeping it off screen until
		// ShowLargeAdmobBanner; later loads leave visibility as the show and hide calls set it.
		if (!LargeBannerOnceLoaded)
        {
			largebannerView.Hide ();
		}
		LargeBannerOnceLoaded = true;
	}

	public void HandleLargeBannerAdLeftApplication(object sender, EventArgs args)
    {
		largebannerView.OnAdLoaded -= HandleLargeBannerAdLoaded;
		largebannerView.OnAdLeavingApplication -= HandleLargeBannerAdLeftApplication;
	}

	public void HandleInterstitialLoaded(object sender, EventArgs args)
    {

	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
    {
		// Each closed interstitial is replaced, so the next ShowInterstitial has a fresh one
		// loading.
		interstitial.Destroy ();
		RequestInterstitial ();
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
		interstitial.OnAdLoaded -= HandleInterstitialLoaded;
		interstitial.OnAdClosed -= HandleInterstitialClosed;
		interstitial.OnAdLeavingApplication -= HandleInterstitialLeftApplication;
	}

    public void InitUnityAds()
    {
        // An empty ID skips Unity Monetization. An unsupported or already-initialized platform is
        // also left untouched, so repeated InitializeAds calls start it at most once.
        if (string.IsNullOrEmpty(unityAdID))
        {
            return;
        }

        if (Monetization.isSupported)
        {
            if (Monetization.isInitialized)
            {
                return;
            }
            Monetization.Initialize(unityAdID, enableTestMode);
        }
    }
	public bool isUnityRewardedAvailable()
	{
		if (Monetization.IsReady("rewardedVideo"))
		{
			return true;
		}
		else
		{
			return false;
		}

	}

    public void ShowUnityVideoAd()
    {
        if (PlayerPrefs.GetInt("remove_ads") == 0 && Monetization.IsReady("video"))
        {
            // The cast yields null when the placement content is another type, and then nothing is
            // shown.
            ShowAdPlacementContent ad = Monetization.GetPlacementContent("video") as ShowAdPlacementContent;
            if (ad != null)
            {
                ad.Show();
            }
        }
    }

    public void ShowUnityRewardedVideoAd()
    {
        // There is no "remove_ads" check here, so the rewarded video is offered to every player;
        // when it is not ready the player sees the not-available panel at once.
        if (Monetization.IsReady("rewardedVideo"))
        {
            ShowAdCallbacks options = new ShowAdCallbacks();
            options.finishCallback = HandleShowResult;
            ShowAdPlacementContent ad = Monetization.GetPlacementContent("rewardedVideo") as ShowAdPlacementContent;
            if (ad != null)
            {
                ad.Show(options);
            }
        }
		else
		{
			CanvasControl.instance.Unity_ad_not_available();
		}
    }

    void HandleShowResult(ShowResult result)
    {
        // Finished grants the revive, while Skipped and Failed both show the not-available panel,
        // so a skipped video earns nothing; any other result does nothing.
        switch (result)
        {
            case UnityEngine.Monetization.ShowResult.Finished:
                GrantReward();
                break;
            case UnityEngine.Monetization.ShowResult.Skipped:
				CanvasControl.instance.Unity_ad_not_available();
				Debug.LogWarning("Video was skipped.");
                break;
            case UnityEngine.Monetization.ShowResult.Failed:
				CanvasControl.instance.Unity_ad_not_available();
				Debug.LogError("Video failed to show.");
                break;
        }
    }



	void GrantReward()
    {
        Debug.Log("Video Reward Given");
		// Restores time scale and closes the fail and pause panels through CanvasControl.
		CanvasControl.instance.Revive ();
	}

	public void Show_Unity()
    {
		if (PlayerPrefs.GetInt ("remove_ads") == 0)
        {
			ShowUnityVideoAd ();
		}
	}

	/// <summary>
	/// Prefers the Unity "video" placement and falls back to ShowInterstitial; for example, with
	/// the video not ready and an interstitial loaded, the interstitial shows.
	/// </summary>
	public void Show_Unity_Admob()
    {
		if ((PlayerPrefs.GetInt ("remove_ads") == 0) && IsInternetConnection() && CheckInitialization ())
        {

            if (Monetization.IsReady("video"))
            {
                ShowAdPlacementContent ad = Monetization.GetPlacementContent("video") as ShowAdPlacementContent;
                if (ad != null)
                {
                    ad.Show();
                }
            }
            else
            {
                ShowInterstitial();
            }
        }
	}

	/// <summary>
	/// Reverse order of Show_Unity_Admob: a loaded interstitial wins, else the Unity video if
	/// ready, else nothing.
	/// </summary>
	public void Show_Admob_Unity()
    {
		if ((PlayerPrefs.GetInt ("remove_ads") == 0) && IsInternetConnection() && CheckInitialization ())
        {
			if (interstitial.IsLoaded ()) {
				ShowInterstitial ();
			} else if (Monetization.IsReady ("video"))
            {
				ShowAdPlacementContent ad = Monetization.GetPlacementContent ("video") as ShowAdPlacementContent;
				if (ad != null) {
					ad.Show ();
				}
			}
		}
	}

	/// <summary>
	/// Destroys both banner views on quit, subject to the same "remove_ads" and startup checks.
	/// </summary>
	void OnApplicationQuit()
    {
		DestroySmallBanner ();
		DestroyLargeBanner ();
	}
}
