/*
 * Bootstraps the app and stays alive across scene loads. On start it waits up to five seconds for
 * Unibiller, loads the saved game settings, then loads the main menu additively while moving a
 * loading bar through those phases. While enabled it listens for purchase and rewarded-video
 * events; completed purchases go through PurchaseSuccessfulID, which updates Game's flags and coin
 * balance, saves them and refreshes whichever screens are present. It also times each scene with
 * start and end events named after the scene.
 */
using System;
using System.Collections;
using TabTale.Plugins.PSDK;
using Unibill;
using UnityEngine;
using NormerixUtilityNetwork;

public class GlobalObject : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake only; the static coroutine helpers and InAppBridge's test purchase
	/// path reach this object through it.
	/// </summary>
	public static GlobalObject instance; // needs to be here

	public static bool showEatScreenAd = true;
	public GameObject loadingGroup;
	public UISlider loadingBar;
	[HideInInspector]
	public string currentSceneName = "First Scene";
	private bool _inBackground;
	private bool firstRun = true;

	// in-app purchase
	public static string coinPack1 = "com.selterex.foodmaker.handful";
	/// <summary>
	/// These identifiers, like the unlock identifiers below, are compared in PurchaseSuccessfulID
	/// and must equal the purchased item's Id exactly, or the purchase grants nothing.
	/// </summary>
	public static string coinPack2 = "com.selterex.foodmaker.bag";
	public static string coinPack3 = "com.selterex.foodmaker.case";
	public static string coinPack4 = "com.selterex.foodmaker.pack";
	public static string coinPack5 = "com.selterex.foodmaker.chest";
	public static string coinPack6 = "com.selterex.foodmaker.vault";

	public static string buyAllMakers = "com.selterex.foodmaker.fullversion";
	public static string sodaSlushieMaker = "com.selterex.foodmaker.sodaslushie";
	public static string frozenHotCocoaMaker = "com.selterex.foodmaker.mystery";
	public static string frostTheSnowman = "com.selterex.foodmaker.snowman";
	public static string iceFishing = "com.selterex.foodmaker.icefishing";
	public static string noAdvertisement = "com.selterex.foodmaker.noads";

	public static SGFCoroutine StartSGFCoroutine(IEnumerator routine)
	{
		// Returns null when no instance exists, so callers must check; the generic overload below
		// always returns an object but starts it only when an instance exists.
		if (instance != null)
		{
			SGFCoroutine crt = new SGFCoroutine(routine);
			// Runs on the persistent instance, so the coroutine continues when the caller's scene
			// is unloaded.
			crt.Coroutine = instance.StartCoroutine(crt.Run());
			return crt;
		}
		return null;
	}

	public static SGFCoroutine<T> StartSGFCoroutine<T>(IEnumerator routine)
	{
		SGFCoroutine<T> crt = new SGFCoroutine<T>(routine);
		if (instance)
		{
			crt.Coroutine = instance.StartCoroutine(crt.Run());
		}
		return crt;
	}

	private void Awake()
	{
		if (instance == null)
			instance = this;

		AdjustQuality();
		DontDestroyOnLoad(this.gameObject);

		GoalsManager.Initialize();
	}

	private void Start()
	{
		// Loading starts in Start rather than Awake, so objects in the first scene have finished
		// their own Awake first.
		StartCoroutine(AutoLoadMainMenu());

		Variables.boothSelect = Variables.defaultBoothSelect;  
	}

	private void OnEnable()
	{
		// In-app purchases
		Unibiller.onPurchaseCompleteEvent += HandlePurchaseCompleteEvent;
		Unibiller.onPurchaseFailed += HandlePurchaseFailed;

		// Listen for ads callbacks
		PsdkEventSystem.Instance.onRewardedAdDidClosedWithResultEvent += HandleRewardedVideoAdDidCloseEvent;
		PsdkEventSystem.Instance.onRewardedAdWillShowEvent += HandleVideoAdStarted;
	}

	private void OnDisable()
	{
		// In-app purchases
		Unibiller.onPurchaseCompleteEvent -= HandlePurchaseCompleteEvent;
		Unibiller.onPurchaseFailed -= HandlePurchaseFailed;

		// Returns before touching the event system when its instance is null, so the ad handlers
		// are removed only while it exists.
		if (PsdkEventSystem.Instance == null)
			return;

		// Listen for ads callbacks
		PsdkEventSystem.Instance.onRewardedAdDidClosedWithResultEvent -= HandleRewardedVideoAdDidCloseEvent;
		PsdkEventSystem.Instance.onRewardedAdWillShowEvent -= HandleVideoAdStarted;
	}

	private void OnLevelWasLoaded(int level)
	{
		// Only a real change of scene name ends the timed event for the previous scene and starts
		// one for the new scene.
		if (currentSceneName != Application.loadedLevelName)
		{
			TTCommon.EndLogEvent("scene_" + currentSceneName + "_duration");
			currentSceneName = Application.loadedLevelName;
			TTCommon.LogEvent("scene_" + currentSceneName + "_duration", true);
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
	}

	IEnumerator AutoLoadMainMenu()
	{
		// Wait for Unibiller in case it has not finished loading its documents
		if (!Unibiller.Initialised)
		{
			float timeout = Time.realtimeSinceStartup + 5;
			while (Time.realtimeSinceStartup <= timeout && !Unibiller.Initialised)
			{
				// Covers 0 to 0.05 over the wait: with 2.5 of 5 seconds left it is 0.05 × (1 −
				// 0.5) = 0.025. If Unibiller is still not ready after 5 seconds, loading carries
				// on anyway.
				SetProgress(0.05f * (1 - (timeout - Time.realtimeSinceStartup) / 5));
				yield return null;
			}
		}

		SetProgress(0.21f);

		// Settings load before the main menu scene, so its screens see the saved balance and
		// flags; this also enables SaveGameSettings.
		Game.LoadGameSettings();

		// 21% of the loading is at this point
		StartCoroutine(LoadMainMenu());
	}

	IEnumerator LoadMainMenu()
	{
		// Load the first (main menu) scene while updating the progress bar
		AsyncOperation loadGameLevel = Application.LoadLevelAdditiveAsync ("Main Menu");
		float levelPercentage = 0.77f;
		while (!loadGameLevel.isDone)
		{
			// The scene load fills the last 77%: 0.23 + progress × 0.77, so 0 gives 0.23, 0.5
			// gives 0.615 and 1 gives 1.
			SetProgress(1 - levelPercentage + loadGameLevel.progress * levelPercentage);
			yield return null;
		}

		// At this point assume loading is done (hide loading screen)
		Destroy(loadingGroup);

		// Destroy takes effect at the end of the frame, so waiting two frames lets the loading
		// group disappear and the new scene's objects start before cameras are set up.
		yield return null;
		yield return null;

		TTCommon.EndLogEvent("scene_" + currentSceneName + "_duration");
		// The first scene's duration event is ended here and the name set directly to "Main Menu".
		currentSceneName = "Main Menu";
		TTCommon.Instance.SetupCameras();

		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
	}

	private void SetProgress(float progress)
	{
		if (loadingBar != null)
		{
			loadingBar.value = progress;
		}
	}

	public void MoreGames()
	{
		Debug.Log("More Games Click");
		TTCommon.Instance.ShowAppShelf("moreApps");
	}

	private void AdjustQuality()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			int processorTypeOffset = 5;

			// get memory info
			int ramInMB = SystemInfo.systemMemorySize;

			// get CPU info
			string processorType = SystemInfo.processorType;
			string memoryProcessorCodeName = "ARMv6";
			// The first five characters of the processor type are compared with "ARMv6"; other
			// devices get quality by RAM, e.g. 768 MB gives level 4 and 2048 MB gives level 5.
			string currentProcessorCodeName = processorType.Substring(0, processorTypeOffset);

			// lowest quality on ARMv6 processors
			if (currentProcessorCodeName == memoryProcessorCodeName)
			{
				QualitySettings.SetQualityLevel(0, true);
			}
			else
			{
				if (ramInMB <= 128)
				{
					QualitySettings.SetQualityLevel(1, true);
				}
				else if (ramInMB <= 256)
				{
					QualitySettings.SetQualityLevel(2, true);
				}
				else if (ramInMB <= 512)
				{
					QualitySettings.SetQualityLevel(3, true);
				}
				else if (ramInMB <= 1024)
				{
					QualitySettings.SetQualityLevel(4, true);
				}
				else
				{
					QualitySettings.SetQualityLevel(5, true);
				}
			}
		}
	}

	#region Video Ads methods
	private void HandleMoreGamesDismissed(object sender, EventArgs e)
	{
		GoalsManager.GetManager().ReportGoalAction(GoalActionID.Cpc, 1);
	}
	#endregion

	#region Video Ads Event handlers

	private void HandleVideoAdStarted()
	{
		// Mutes all audio while a rewarded video plays; HandleVideoAdCompleted sets the volume
		// back to 1.
		AudioListener.volume = 0;
	}

	private void HandleVideoAdCompleted()
	{
		GoalsManager.GetManager().ReportGoalAction(GoalActionID.Videos, 1);
		// ------------------ resume Unity -----------------------
		AudioListener.volume = 1;
	}
	
	private void HandleRewardedVideoAdDidCloseEvent(bool shouldReward)
	{
		// Runs on every close, so volume returns and the Videos goal is reported whether or not a
		// reward is given.
		HandleVideoAdCompleted();

		if (shouldReward)
		{
			TTCommon.Instance.HideBannerAds();

			int coinsWon = 5;
			// A raise through the setter logs no spend event, since only decreases are logged.
			Game.noOfCoinsLeft += coinsWon;
			
			TTCommon.Instance.ShowBannerAds ();
			
			NativeAlertManager.instance.ShowAlertWindowWithButton("Thank You", "You've been awarded " + coinsWon + " coins.", "OK");


			if (GamePlayCommonGUI.instance)
				GamePlayCommonGUI.instance.UpdateCoinsGUIText();
			else if (MainScreen.instance != null)
				MainScreen.instance.UpdateCoinsGUIText();
			
			// Only the coin key is written here; other fields are not saved by this reward.
			PlayerPrefs.SetInt("Coins Left", Game.noOfCoinsLeft);
		}
	}
	#endregion

	#region Unibill Event handlers

	private static void HandlePurchaseFailed(PurchaseFailedEvent purchaseFailedEvent)
	{
		// The reason is "Invalid Product ID" when the item is not available to purchase, and
		// "Uknown" otherwise.
		TTCommon.LogEvent("Failed_Purchase", false, new string[] { "Failed_Reason", purchaseFailedEvent.PurchasedItem.AvailableToPurchase ? "Uknown" : "Invalid Product ID" });
	}

	///	Bought an item.	
	private void HandlePurchaseCompleteEvent(PurchaseEvent purchaseEvent)
	{
		// needed for Sandbox
		if (purchaseEvent.PurchasedItem == null)
			return;

		PurchaseSuccessfulID(purchaseEvent.PurchasedItem.Id);
	}
	/// <summary>
	/// Called for store purchases and, from InAppBridge, for test purchases. Coin packs add the
	/// Variables amounts; unlock products set the matching Game flag to 1; the full version sets
	/// every unlock flag, including no-ads, and reports three goals.
	/// </summary>
	internal void PurchaseSuccessfulID(string productIdentifier)
	{
		print(productIdentifier);

		if (productIdentifier == coinPack1)
		{
			Game.noOfCoinsLeft += Variables.coinPack1Amount;
		}

		if (productIdentifier == coinPack2)
		{
			Game.noOfCoinsLeft += Variables.coinPack2Amount;
		}

		if (productIdentifier == coinPack3)
		{
			Game.noOfCoinsLeft += Variables.coinPack3Amount;
		}

		if (productIdentifier == coinPack4)
		{
			Game.noOfCoinsLeft += Variables.coinPack4Amount;
		}

		if (productIdentifier == coinPack5)
		{
			Game.noOfCoinsLeft += Variables.coinPack5Amount;
		}

		if (productIdentifier == coinPack6)
		{
			GoalsManager.GetManager().ReportGoalAction(GoalActionID.LargeCoinPack, 1);
			Game.noOfCoinsLeft += Variables.coinPack6Amount;
		}

		if (productIdentifier == noAdvertisement)
		{
			Game.noAdsUnlocked = 1;
		}
		
		if (productIdentifier == frozenHotCocoaMaker)
		{
			GoalsManager.GetManager().ReportGoalAction(GoalActionID.MysteryBooth, 1);
			Game.frozenHotCocoaMakerUnlocked = 1;
		}

		if (productIdentifier == sodaSlushieMaker)
		{
			Game.sodaSlushieMakerUnlocked = 1;
		}
		
		if (productIdentifier == frostTheSnowman)
		{
			Game.frostTheSnowmanUnlocked = 1;
		}
		
		if (productIdentifier == iceFishing)
		{
			Game.iceFishingUnlocked = 1;
		}

		if (productIdentifier == buyAllMakers)
		{
			Game.allUnlocked = 1;
			Game.noAdsUnlocked = 1;
			Game.frozenHotCocoaMakerUnlocked = 1;
			Game.sodaSlushieMakerUnlocked = 1;
			Game.iceFishingUnlocked = 1;
			Game.frostTheSnowmanUnlocked = 1;

			GoalsManager.GetManager().ReportGoalAction(GoalActionID.BuyAll, 1);
			GoalsManager.GetManager().ReportGoalAction(GoalActionID.MysteryBooth, 1);
			GoalsManager.GetManager().ReportGoalAction(GoalActionID.LockedBooth, 1);
		}

		// --------- save -----------
		Game.SaveGameSettings();

		// After saving, the gameplay coin display is refreshed if present, otherwise the main
		// screen's; open store and booth screens refresh, and banners hide once no-ads is owned.
		if (GamePlayCommonGUI.instance)
			GamePlayCommonGUI.instance.UpdateCoinsGUIText();
		else if (MainScreen.instance != null)
			MainScreen.instance.UpdateCoinsGUIText();

		if (MakerStoreScript.instance)
			MakerStoreScript.instance.RefreshButtonText();

		if (Game.noAdsUnlocked == 1)
			TTCommon.Instance.HideBannerAds();

		if (BoothSelectionScreen.instance)
			BoothSelectionScreen.instance.RefreshBooth();

	}
	#endregion
}
