/*
 * Connects the game to the PSDK ad and analytics SDK, Unibiller purchases and Android alerts
 * through one persistent singleton. Awake publishes Instance, subscribes the handlers and starts
 * PSDK setup. When PSDK reports ready, the class tries the session-start interstitial and falls
 * back to a banner. IsBannerShown is shared state: ad calls and banner or interstitial callbacks
 * toggle it, and SetupCameras, run every frame and after each change, shrinks the UI camera
 * viewports to clear the banner. A completed purchase is reported to AppsFlyer, and one second
 * later ads removal is written to player prefs if the game unlocked it; that flag then suppresses
 * banners and scene-transition interstitials.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using Prime31;
using TabTale.Plugins;
using TabTale.Plugins.PSDK;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class TTCommon : MonoBehaviour
{
	private const double minAdDelay = 30d;
	/// <summary>
	/// ValPlayerPrefs key: any nonzero value suppresses banners, and interstitials at
	/// kInterstitialKey only.
	/// </summary>
	public const string kHasPurchasedAdsRemoval = "hasPurchasedAdsRemoval";
	/// <summary>
	/// Location tried on PSDK ready and again whenever this location finishes loading.
	/// </summary>
	public const string kSessionStartKey = "sessionStart";
	/// <summary>
	/// Default location for ShowInterstitial and the only one that ads removal blocks.
	/// </summary>
	public const string kInterstitialKey = "sceneTransitions";
	public const string kMoreAppsKey = "moreApps";

	/// <summary>
	/// Set in Awake; the static helpers go through it, so coroutines cannot start before this
	/// component wakes.
	/// </summary>
	public static TTCommon Instance { get; private set; }
	
	bool _isPSDKInitialized = false;
	/// <summary>
	/// True from an interstitial's shown event or a rewarded video's will-show event until the
	/// matching close or failure callback.
	/// </summary>
	bool _isInterstitialShown = false;
	/// <summary>
	/// Gates ShowBannerAds and HideBannerAds against repeated calls and selects which viewport
	/// SetupCameras applies.
	/// </summary>
	bool _isBannerShown = false;

	public bool IsPSDKInitialized
	{
		get{return _isPSDKInitialized;}
	}

	public bool IsInterstitialShown
	{
		get{return _isInterstitialShown;}
	}

	public bool IsBannerShown
	{
		get {return _isBannerShown;}
		// The setter does not move the cameras itself; callers call SetupCameras, and Update also
		// does so every frame.
		set {_isBannerShown = value;}
	}


	//analytics methods
	public static void LogEvent(string eventName, bool isTimed, params string[] keyValuePairs)
	{
		Dictionary<string,string> eventParams = new Dictionary<string, string>();
		// Arguments alternate key and value, so ("level","3","mode","hard") gives {level:3,
		// mode:hard}; the count must be even and the keys distinct, or this loop throws before
		// anything is queued.
		for (int i=0; i<keyValuePairs.Length; i+=2)
		{
			eventParams.Add(keyValuePairs[i], keyValuePairs[i+1]);
		}
		// If Instance is null, StartSGFCoroutine returns null and the event is dropped.
		StartSGFCoroutine(LogEventRoutine(eventName, eventParams, isTimed));
	}
	static IEnumerator LogEventRoutine(string eventName, Dictionary<string,string> eventParams, bool isTimed)
	{
		// Polls once per frame until PSDK exposes the analytics service, so events raised before
		// setup finishes are delayed rather than lost.
		while( PSDKMgr.Instance.GetAnalyticsService() == null)
		{
			yield return null;
		}
		Debug.Log("<color=white>Logging event = "+eventName+"</color>");
		PSDKMgr.Instance.GetAnalyticsService().LogEvent(eventName, eventParams, isTimed);
	}
	
	public static void EndLogEvent(string eventName, params string[] keyValuePairs)
	{
		Dictionary<string,string> eventParams = new Dictionary<string, string>();
		for (int i=0; i<keyValuePairs.Length; i+=2)
		{
			eventParams.Add(keyValuePairs[i], keyValuePairs[i+1]);
		}
		// Same key and value pairing rules as LogEvent.
		StartSGFCoroutine(EndLogEventRoutine(eventName, eventParams));
	}
	static IEnumerator EndLogEventRoutine(string eventName, Dictionary<string,string> eventParams)
	{
		while( PSDKMgr.Instance.GetAnalyticsService() == null)
		{
			yield return null;
		}
		Debug.Log("<color=white>End logging event = "+eventName+"</color>");
		PSDKMgr.Instance.GetAnalyticsService().EndLogEvent(eventName, eventParams);
	}
	
	//coroutine staff
	// Returns an SGFCoroutine that can be stopped at will
	public static SGFCoroutine StartSGFCoroutine( IEnumerator routine )
	{
		// Coroutines run on the singleton, which DontDestroyOnLoad keeps alive across scene loads.
		if(Instance != null)
		{
			SGFCoroutine coroutine = new SGFCoroutine( routine );
			// Unity drives the wrapper's Run, and the returned handle is stored on the wrapper.
			coroutine.Coroutine = Instance.StartCoroutine( coroutine.Run() );
			return coroutine;
		}
		return null;
	}
	
	public static SGFCoroutine<T> StartSGFCoroutine<T>( IEnumerator routine )
	{
		// Unlike the overload above, this has no Instance check and needs Awake to have run first.
		SGFCoroutine<T> coroutine = new SGFCoroutine<T>( routine );
		coroutine.Coroutine = Instance.StartCoroutine( coroutine.Run() );
		return coroutine;
	}

	void Awake()
	{
		// Each instance that wakes overwrites Instance.
		Instance = this;
		DontDestroyOnLoad(gameObject);

		// Provides the AudioSource that the app-shelf sound handlers play through.
		if(GetComponent<AudioSource>() == null)
			gameObject.AddComponent<AudioSource>();

		Application.targetFrameRate = 60;
		Debug.Log("Initiate PSDK Setup");

		// Handlers are attached before Setup so that PSDK events from then on, including
		// onPsdkReady, reach this object.
		RegisterPsdkDelegates();
		if (PSDKMgr.Instance.Setup(null,null))
		{
			Debug.Log("PSDK Setup");
		}
	}

    void Start()
    {
        // Runs after Awake has subscribed to the Unibiller purchase events.
        Unibiller.Initialise();
    }
	
	public bool OnBackPressed()
	{
		if (PSDKMgr.Instance.OnBackPressed())
		{
			return true;
		}
		return false;
	}
	
	void OnLevelWasLoaded(int level)
	{
		// When AudioOnOffScript reports status 0, every AudioSource in the newly loaded scene is
		// muted by volume; otherwise the scene's volumes are left alone.
		if(AudioOnOffScript.audioStatus == 0)
		{
			AudioSource [] audios = GameObject.FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			foreach(AudioSource a in audios)
			{
				a.volume = 0;
			}
		}
		
	}
	
	void OnAlertButtonClicked(string buttonString)
	{
		// Only the "Yes" button of the Android alert quits; any other label is ignored.
		if(buttonString == "Yes")
		{
			Application.Quit();
		}
	}

	void Update()
	{
		// Running every frame also gives banner spacing to UI cameras that a new scene creates; it
		// queries the banner height each time.
		Instance.SetupCameras();
	}
	
	void OnEnable()
	{
	}
	
	void RegisterPsdkDelegates()
	{
		PsdkSingleton<PsdkEventSystem>.Instance.onPsdkReady += PSDKReady;
		PsdkSingleton<PsdkEventSystem>.Instance.onResumeEvent += PSDKResumeEvent;
		PsdkSingleton<PsdkEventSystem>.Instance.onPlaySoundEvent += HandleAppShelfPlaySound;
		PsdkSingleton<PsdkEventSystem>.Instance.onStartAnimationEndedEvent += HandleAppShelfStartAnimationEnded;
		
		PsdkSingleton<PsdkEventSystem>.Instance.onShownEvent += HandleShownEvent;
		PsdkSingleton<PsdkEventSystem>.Instance.onShownFailedEvent += HandleShownFailedEvent;
		PsdkSingleton<PsdkEventSystem>.Instance.onClosedEvent += HandleClosedEvent;
		
		PsdkSingleton<PsdkEventSystem>.Instance.onConfigurationLoadedEvent += HandleConfigurationLoaded;
		PsdkSingleton<PsdkEventSystem>.Instance.onLocationFailedEvent += HandleLocationFailed;
		PsdkSingleton<PsdkEventSystem>.Instance.onLocationLoadedEvent += HandleLocationLoaded;
		
		PsdkSingleton<PsdkEventSystem>.Instance.onRewardedAdWillShowEvent += HandleRewardedVideoAdWillShow;
		PsdkSingleton<PsdkEventSystem>.Instance.onRewardedAdDidClosedWithResultEvent += HandleRewardedVideoAdDidClose;
		PsdkSingleton<PsdkEventSystem>.Instance.onRewardedAdIsNotReadyEvent += HandleRewardedVideoAdIsNotReady;
		PsdkSingleton<PsdkEventSystem>.Instance.onRewardedAdIsReadyEvent += HandleRewardedVideoAdIsReady;

		PsdkSingleton<PsdkEventSystem>.Instance.onBannerShownEvent += HandleBannerShownEvent;
		PsdkSingleton<PsdkEventSystem>.Instance.onBannerFailedEvent += HandleBannerFailedEvent;
		PsdkSingleton<PsdkEventSystem>.Instance.onBannerConfigurationUpdateEvent += HandleBannerConfigurationUpdateEvent;
		PsdkSingleton<PsdkEventSystem>.Instance.onBannerHiddenEvent += HandleonBannerHiddenEvent;
		PsdkSingleton<PsdkEventSystem>.Instance.onBannerCloseEvent += HandleonBannerCloseEvent;
		
		PsdkSingleton<PsdkEventSystem>.Instance.pauseGameMusicEvent += pauseMusic;
		
		Unibiller.onPurchaseFailed += HandlePurchaseFailed;
		Unibiller.onPurchaseCompleteEvent += HandlePurchaseCompleteEvent;
		Unibiller.onTransactionsRestored += HandleTransactionsRestored;
		
		EtceteraAndroidManager.alertButtonClickedEvent += OnAlertButtonClicked;
	}
	

	void UnregisterPsdkDelegates()
	{
		Unibiller.onPurchaseFailed -= HandlePurchaseFailed;
		Unibiller.onPurchaseCompleteEvent -= HandlePurchaseCompleteEvent;
		Unibiller.onTransactionsRestored -= HandleTransactionsRestored;
		
		EtceteraAndroidManager.alertButtonClickedEvent -= OnAlertButtonClicked;
		
		// Unibiller and Etcetera handlers are removed first, so they are cleared even when the
		// PSDK event system no longer exists at shutdown.
		if (PsdkSingleton<PsdkEventSystem>.Instance == null)
			return;

		PsdkSingleton<PsdkEventSystem>.Instance.onPsdkReady -= PSDKReady;
		PsdkSingleton<PsdkEventSystem>.Instance.onResumeEvent -= PSDKResumeEvent;
		PsdkSingleton<PsdkEventSystem>.Instance.onPlaySoundEvent -= HandleAppShelfPlaySound;
		PsdkSingleton<PsdkEventSystem>.Instance.onStartAnimationEndedEvent -= HandleAppShelfStartAnimationEnded;

		PsdkSingleton<PsdkEventSystem>.Instance.onShownEvent -= HandleShownEvent;
		PsdkSingleton<PsdkEventSystem>.Instance.onShownFailedEvent -= HandleShownFailedEvent;
		PsdkSingleton<PsdkEventSystem>.Instance.onClosedEvent -= HandleClosedEvent;
		
		PsdkSingleton<PsdkEventSystem>.Instance.onConfigurationLoadedEvent -= HandleConfigurationLoaded;
		PsdkSingleton<PsdkEventSystem>.Instance.onLocationFailedEvent -= HandleLocationFailed;
		PsdkSingleton<PsdkEventSystem>.Instance.onLocationLoadedEvent -= HandleLocationLoaded;

		PsdkSingleton<PsdkEventSystem>.Instance.onRewardedAdWillShowEvent -= HandleRewardedVideoAdWillShow;
		PsdkSingleton<PsdkEventSystem>.Instance.onRewardedAdDidClosedWithResultEvent -= HandleRewardedVideoAdDidClose;
		PsdkSingleton<PsdkEventSystem>.Instance.onRewardedAdIsNotReadyEvent -= HandleRewardedVideoAdIsNotReady;
		PsdkSingleton<PsdkEventSystem>.Instance.onRewardedAdIsReadyEvent -= HandleRewardedVideoAdIsReady;

		PsdkSingleton<PsdkEventSystem>.Instance.onBannerShownEvent -= HandleBannerShownEvent;
		PsdkSingleton<PsdkEventSystem>.Instance.onBannerFailedEvent -= HandleBannerFailedEvent;
		PsdkSingleton<PsdkEventSystem>.Instance.onBannerConfigurationUpdateEvent -= HandleBannerConfigurationUpdateEvent;

		PsdkSingleton<PsdkEventSystem>.Instance.onBannerHiddenEvent -= HandleonBannerHiddenEvent;
		PsdkSingleton<PsdkEventSystem>.Instance.onBannerCloseEvent -= HandleonBannerCloseEvent;
		
		PsdkSingleton<PsdkEventSystem>.Instance.pauseGameMusicEvent -= pauseMusic;
	}
	
	/// <summary>
	/// BEGIN PSDK CALLBACKS 
	/// PSDK-START
	/// </summary>
	
	void HandleonPsdkReady()
	{

	}
	
	/// <summary>
	/// PSDK-END
	/// </summary>
	/// END PSDK CALLBACKS
	

	void OnDestroy()
	{
		// Detaches from the singleton and static events so they stop calling into this destroyed
		// component.
		UnregisterPsdkDelegates();
	}

	public void DebugLog(string info)
	{
		// Prints only in development builds, while the plain Debug.Log calls elsewhere print in
		// every build.
		if(Debug.isDebugBuild)
		{
			Debug.Log(info);
		}
	}
	
	public void SetupCameras()
	{
		float relativeBannerHeight = 0.09f;
		float bannerHeight;
		float scaleFactor;
		
		bannerHeight = PSDKMgr.Instance.GetBannersService().GetAdHeight();
		// Density scale is dpi/160 clamped to 1..2; for example, a banner height of 50 at 320 dpi
		// scales to 100, and on a 1280-pixel screen that gives 100/1280 = 0.078.
		scaleFactor = Mathf.Clamp(Screen.dpi / 160.0f, 1.0f, 2.0f);
		relativeBannerHeight = bannerHeight * scaleFactor / Screen.height;
		
		Rect defaultRect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);
		// The viewport starts above the banner strip at the bottom and shrinks by the same
		// fraction, so it still ends at the top of the screen.
		Rect rectWithBanner = new Rect(0.0f, relativeBannerHeight, 1.0f, 1.0f - relativeBannerHeight);
		
		// Only cameras carrying a UICamera component are adjusted.
		UICamera[] cams =  GameObject.FindObjectsOfType(typeof(UICamera)) as UICamera[];
		foreach (UICamera cam in cams)
		{
			if (IsBannerShown)
			{
				cam.cachedCamera.rect = rectWithBanner;
			}
			else
			{
				cam.cachedCamera.rect = defaultRect;
			}
		}
	}
	
	// PSDK-START  
	public void ShowRewardedVideo()
	{
		IPsdkRewardedAds rewardedAds = PSDKMgr.Instance.GetRewardedAdsService();
		// Does nothing when the service is missing or no ad is ready; the caller gets no signal
		// either way.
		if (null != rewardedAds && rewardedAds.IsAdReady())
		{
			rewardedAds.ShowAd();
		}
	}
	
	/// <summary>
	/// Shows interstitial.
	/// </summary>
	/// <returns><c>true</c>, if interstitial was shown, <c>false</c> otherwise.</returns>
	public bool ShowInterstitial(string location = kInterstitialKey, bool force = false)
	{
		// Ads removal blocks only the default scene-transition location, so session start and the
		// app shelf still show.
		if(location == kInterstitialKey && ValPlayerPrefs.GetInt(kHasPurchasedAdsRemoval) != 0)
		{
			PsdkUtils.NativeLog("TTCommon.cs: player has purchased ads removal so block all non-start ads");
			return false;
		}
		else
		{
			PsdkUtils.NativeLog("TTCommon.cs: player has not purchased ads removal");
		}

		// The location is reported on every call, even when nothing is shown afterwards.
		PSDKMgr.Instance.GetLocationManagerService().ReportLocation(location);
		// Session start must already be ready, while other locations go on to Show even when not
		// ready.
		if(location == kSessionStartKey && !PSDKMgr.Instance.GetLocationManagerService().IsLocationReady(location))
		{
			PsdkUtils.NativeLog("TTCommon.cs: sessionStart location not ready !");
			return false;
		}

		if( PSDKMgr.Instance.GetLocationManagerService().IsLocationReady(location) )
		{
			Debug.Log("ShowInterstitial->LocationReady " + location);
			// The banner is hidden only when an ad is ready, before Show, so that the interstitial
			// appears without it.
			HideBannerAds();
		}

		// A zero result is treated as a failure to show.
		long attributes = PSDKMgr.Instance.GetLocationManagerService().Show(location);
		
		if(attributes != 0)
		{
			PsdkUtils.NativeLog("TTCommon.cs: showing location " + location);
			return true;
		}
		else
		{
			PsdkUtils.NativeLog("TTCommon.cs: failed in showing location " + location);
			// Restores the banner that may have been hidden above; ShowBannerAds still declines
			// for ads-removal buyers.
			ShowBannerAds();
			return false;
		}
	}

	public void ShowBannerAds()
	{
		// The purchase flag is read on every call, so once CheckAdsRemoval sets it, no further
		// banner is requested.
		if(ValPlayerPrefs.GetInt(kHasPurchasedAdsRemoval) != 0)
		{
			Debug.Log("You have purchased everything, dont show banners");
			return;
		}

		IPsdkBanners pdskBanners = PSDKMgr.Instance.GetBannersService();
		// A successful Show updates the flag and cameras immediately instead of waiting for the
		// next Update.
		if (!IsBannerShown && null != pdskBanners)
		{
			Debug.Log("Try show BannerAds");
			if(true == pdskBanners.Show())
			{
				IsBannerShown = true;
				Debug.Log("ShowBannerAds");
				SetupCameras();
			}
		}
	}

	public void NoAds()
	{
		// Hides the banner as soon as the purchase starts; the persistent ads-removal flag is
		// written later by CheckAdsRemoval.
		PSDKMgr.Instance.PurchaseAd();
		HideBannerAds();
	}

	public void HideBannerAds()
	{
		Debug.Log("Try HideBannerAds");
		IPsdkBanners pdskBanners = PSDKMgr.Instance.GetBannersService();
		// Hides only when both the flag and the service agree the banner is up; if the service
		// reports it inactive, IsBannerShown stays true.
		if(IsBannerShown && null != pdskBanners && pdskBanners.IsActive())
		{
			PSDKMgr.Instance.GetBannersService().Hide();
			Debug.Log("HideBanerAds");
			IsBannerShown = false;
			SetupCameras();
		}
	}

	public void ShowAppShelf(string location=kMoreAppsKey)
	{
		Debug.Log("ShowAppShelf");
		// Uses the interstitial path with the app-shelf location, which ads removal does not
		// block.
		ShowInterstitial(location, true);
	}

	public void CloseAppShelf()
	{
	}

	public void pauseMusic(bool pause)
	{
		Debug.Log("pauseMusic:" + pause);
		// Sets the global listener volume, muting all sources at once, separately from the
		// per-source muting in OnLevelWasLoaded.
		if (pause)
		{
			AudioListener.volume = 0f;
		}
		else
		{
			AudioListener.volume = 1f;
		}
	}
	// PSDK-END
	
	void PSDKReady()
	{
		// The initialized flag is set once, but the session-start attempt below repeats every time
		// onPsdkReady fires.
		if(!_isPSDKInitialized)
		{
			DebugLog("PSDK is Ready");
			Debug.Log("PSDK Ready");

			_isPSDKInitialized = true;
		}

		// A banner is shown only if session start did not show; otherwise the close or failure
		// handlers bring the banner back later.
		if(!Instance.ShowInterstitial(kSessionStartKey))
		{
			ShowBannerAds();
		}

		if(Debug.isDebugBuild)
		{
			// Development builds send a fixed test purchase to analytics on each ready event.
			DummyReportPurchase();
		}
	}

	void DummyReportPurchase()
	{
		if(null == PSDKMgr.Instance.GetAnalyticsService())
		{
			return;
		}

		Debug.LogWarning("The following is a dummy report purchase, its only for testing !!");
		PSDKMgr.Instance.GetAnalyticsService().ReportPurchase("55","USD","com.tordevo.crazydessert_product_id");
	}
	
	void PSDKResumeEvent(AppLifeCycleResumeState rs)
	{
		// Signals PSDK that the app is ready again after every resume.
		PSDKMgr.Instance.AppIsReady();
	}
	
	void HandleShownEvent(string location, long attributes)
	{
		DebugLog("Handle Shown Event for location");

		_isInterstitialShown = true;
	}
	
	void HandleShownFailedEvent(string location, long attributes)
	{
		DebugLog("Handle Shown Failed Event for location");
		
		_isInterstitialShown = false;
		ShowBannerAds();
	}
	
	void HandleClosedEvent(string location, long attributes)
	{
		DebugLog("Handle Closed Event for location");
		
		Debug.Log("Handle Closed Event for location: " + location);
		_isInterstitialShown = false;
		ShowBannerAds();
		// Sent to the PSDK event system object through Unity's SendMessage after the close has
		// been handled.
		PsdkSingleton<PsdkEventSystem>.Instance.SendMessage("UnblockTouches");
	}
	
	void HandleConfigurationLoaded()
	{
		DebugLog("Handle Configuration Loaded");
	}
	
	void HandleLocationFailed(string location, string psdkError)
	{
		DebugLog("Handle Location Failed.  Location: " + location + " psdkError: " + psdkError);
	}
	
	void HandleLocationLoaded(string location, long attributes)
	{
		DebugLog("Handle Location Loaded.  Location: " + location);
		Debug.Log("HandleLocationLoaded: " + location);
		
		// Writes FirstTimeMoreGames = 1 each time the app-shelf location loads.
		if(location == kMoreAppsKey)
		{
			ValPlayerPrefs.SetInt("FirstTimeMoreGames",1);
		}
		
		// Retries session start once its content has loaded, which covers the case where it was
		// not ready when PSDK became ready.
		if(location == kSessionStartKey)
		{
			ShowInterstitial(kSessionStartKey);
		}
	}

	public bool IsLocationReady(string location)
	{
		bool ret = false;
		// Reports false when there is no location manager service.
		IPsdkLocationManagerService srvc = PSDKMgr.Instance.GetLocationManagerService();
		if(null != srvc)
		{
			ret = PSDKMgr.Instance.GetLocationManagerService().IsLocationReady(location);
		}
		return ret;
	}
	
	void HandleRewardedVideoAdIsReady()
	{
		DebugLog("Handle Rewarded Video Ad Is Ready");
	}
	
	void HandleRewardedVideoAdIsNotReady()
	{
		DebugLog("Handle Rewarded Video Ad Is Not Ready");
	}
	
	void HandleRewardedVideoAdWillShow()
	{
		DebugLog("Handle Rewarded Video Ad Will Show");

		// Rewarded video shares the interstitial flag, so IsInterstitialShown stays true while
		// either kind of ad is up.
		_isInterstitialShown = true;
		HideBannerAds();
	}
	
	void HandleRewardedVideoAdDidClose(bool rewarded)
	{
		DebugLog("Handle Rewarded Video Ad Did Close");

		_isInterstitialShown = false;
		// The banner returns whether or not the reward was granted.
		ShowBannerAds();
	}

	void HandleBannerConfigurationUpdateEvent()
	{
		DebugLog("Handle Banner Configuration Update Event.");
	}

	void HandleBannerFailedEvent()
	{
		DebugLog("Handle Banner Failed Event.");
	}

	void HandleBannerShownEvent()
	{
		DebugLog("Handle Banner Shown Event");
		PsdkUtils.NativeLog("TTCommon.cs: Handle Banner Shown Event");
		
		// Keeps IsBannerShown and the camera rects in line with the SDK's own banner events.
		IsBannerShown = true;
		SetupCameras();
	}

	void HandleonBannerHiddenEvent()
	{
		DebugLog("Handle Banner Hidden Event");

		IsBannerShown = false;
		SetupCameras();
	}

	void HandleonBannerCloseEvent()
	{
		DebugLog("Handle Banner Closed Event");
	}
		
	void HandleAppShelfPlaySound(AudioClip ac)
	{
		DebugLog("Handle App Shelf Play Sound");
		// Plays through this object's AudioSource; HandleAppShelfStartAnimationEnded stops it.
		GetComponent<AudioSource>().clip = ac;
		GetComponent<AudioSource>().Play();
	}
	
	void HandleAppShelfStartAnimationEnded()
	{
		DebugLog("Handle App Shelf Start Animation Ended");
		GetComponent<AudioSource>().Stop();
	}
	
	void HandlePurchaseFailed(Unibill.PurchaseFailedEvent purchaseFailedEvent)
	{
		DebugLog("Handle Purchase Failed");
		// Logs "Uknown" when the item was available to purchase and "Invalid Product ID"
		// otherwise.
		LogEvent("Failed_Purchase", false,"Failed_Reason",purchaseFailedEvent.PurchasedItem.AvailableToPurchase?"Uknown":"Invalid Product ID");
	}
	
	void HandlePurchaseCompleteEvent(Unibill.PurchaseEvent purchaseEvent)
	{
		DebugLog("Handle Purchase Complete Event");
		
		PurchasableItem item = purchaseEvent.PurchasedItem;
		if(null != item)
		{
			IPsdkAppsFlyer appsFlyer = PSDKMgr.Instance.GetAppsFlyerService();
			if(null != appsFlyer)
			{
				try
				{
					string price = item.localizedPriceString;
					// Keeps only digits and dots, so "$1.99" becomes "1.99"; commas and currency
					// symbols are dropped.
					string justValues = new string(price.Where(itemc=>char.IsDigit(itemc) || itemc == '.').ToArray());
					appsFlyer.ReportPurchase(justValues,item.isoCurrencySymbol);
					DebugLog("AppsFlyer::ReportPurchase " + justValues + " " + item.isoCurrencySymbol);
				}
				catch(Exception ex)
				{
					// Logging the exception lets the handler still go on to schedule the
					// ads-removal check.
					Debug.LogException(ex);
				}
			}
			// Runs after every completed purchase, calling CheckAdsRemoval by name one second
			// later; it reads Game.noAdsUnlocked at that moment.
			Invoke("CheckAdsRemoval", 1.0f);
		}
	}

	void HandleTransactionsRestored(bool restored)
	{
		DebugLog("Handle Transactions Restored");
	}
	
	void CheckAdsRemoval()
	{
		// Only a value of 1 hides the banner and persists the flag; Save writes it out
		// immediately.
		if(Game.noAdsUnlocked == 1)
		{
			HideBannerAds();
			ValPlayerPrefs.SetInt(kHasPurchasedAdsRemoval,1);
			ValPlayerPrefs.Save();
		}
	}
}
