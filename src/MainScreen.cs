/*
 * Drives the main menu. Awake publishes the static instance, hooks rewarded-ad events so the menu
 * music stops while an ad shows and resumes when it closes, and hides the purchase buttons or
 * shows a banner depending on whether everything is bought. Start restores purchases on first
 * boot, subscribes to purchase completions and refreshes the coin labels. OnDestroy undoes these
 * subscriptions. Button handlers play the click sound, then route to screens, stores, ads or the
 * purchase bridge.
 */
using UnityEngine;
using System;
using Unibill;
using TabTale.Plugins.PSDK;
using Prime31;
using NormerixUtilityNetwork;

public class MainScreen : MonoBehaviour
{
	public static MainScreen instance;
	public static CameraPosition mainMenuCameraPosition;
	
	// Variables
	
	private static bool firstLaunch = true;
	
	// Game Objects
	public Transform myCamera;
	public Transform resetContainer;
	public GameObject buyAllButton;
	public GameObject storeButton;
	public GameObject coinStoreScreen;
	public AudioSource mainMenuMusic;
	public UILabel totalCoinsLeftText;
	public GameObject moreGamesButton;
	public enum CameraPosition
	{
		None,
		MainScreen,
		LevelScreen,
		FriendsScreen,
		ShopScreenCoin

	}
	void Awake()
	{
		instance = this;
		// Removing before adding keeps each handler subscribed once even if Awake runs again;
		// removing an absent handler does nothing.
		PsdkEventSystem.Instance.onRewardedAdWillShowEvent -= HandleadWillShowEvent;
		PsdkEventSystem.Instance.onRewardedAdDidClosedWithResultEvent -= HandleadDidClosedWithResultEvent;
		PsdkEventSystem.Instance.onRewardedAdWillShowEvent += HandleadWillShowEvent;
		PsdkEventSystem.Instance.onRewardedAdDidClosedWithResultEvent += HandleadDidClosedWithResultEvent;
		
		if(Game.IsEverythingPurchased())
		{
			buyAllButton.SetActive(false);
			storeButton.SetActive(false);
		}
		// A banner is requested only when something is still unbought and neither an interstitial
		// nor a banner is already up.
		if(!Game.IsEverythingPurchased() && TTCommon.Instance != null && !TTCommon.Instance.IsInterstitialShown && !TTCommon.Instance.IsBannerShown)
		{
			TTCommon.Instance.ShowBannerAds();	
		}
	}	
	// Use this for initialization
	void Start()
	{
		// The flag is saved straight away, so transactions are restored on the first boot only.
		if(ValPlayerPrefs.GetInt("First Boot",0) == 0) {
			Unibiller.restoreTransactions();
			ValPlayerPrefs.SetInt("First Boot",1);
			ValPlayerPrefs.Save();
		}
		
		Unibiller.onPurchaseCompleteEvent += HandleonPurchaseCompleteEvent;	
		TimeAchievements();
		UpdateCoinsGUIText();
		// Polls every 2 s from now until the key exists, then shows the button and stops polling.
		InvokeRepeating("showRay", 0, 2);
	}
	
	void showRay() {
		if(ValPlayerPrefs.HasKey("FirstTimeMoreGames")) {
			moreGamesButton.SetActive(true);
			CancelInvoke("showRay");
		}
	}
	
	private int GetCurrentTimestamp() {
		DateTime PST1970 = new DateTime(1970, 1, 1, 8,0,0, DateTimeKind.Utc);
        double ts = (DateTime.UtcNow - PST1970).TotalSeconds;
		return (int) ts;
	}
	
	private void TimeAchievements() {
	}
	
	void OnEnable()
	{
	}
	
	void OnDestroy()
	{
		CancelInvoke("showRay");
		// This is unsubscribed before the null check, since it doesn't depend on the ad event
		// system still existing.
		Unibiller.onPurchaseCompleteEvent -= HandleonPurchaseCompleteEvent;
		if(PsdkEventSystem.Instance == null)
			return;
		PsdkEventSystem.Instance.onRewardedAdWillShowEvent -= HandleadWillShowEvent;
		PsdkEventSystem.Instance.onRewardedAdDidClosedWithResultEvent -= HandleadDidClosedWithResultEvent;
	}
	void HandleadWillShowEvent(){
		if(mainMenuMusic != null)
		{
			mainMenuMusic.Stop();
		}
	}
	/// <summary>
	/// The reward flag isn't used; music resumes however the ad closed.
	/// </summary>
	void HandleadDidClosedWithResultEvent(bool shouldReward){
		if(mainMenuMusic != null)
		{
			mainMenuMusic.Play();
		}
	}
	#region Main Screen
	internal void _PlayButtonClicked()
	{
		// Reported once: the flag is set to 1 right after.
		if(Game.firstSession == 0) {
			Debug.Log("Awarding first session achievement");
			GoalsManager.GetManager().ReportGoalAction(GoalActionID.FirstSession,1);
			Game.firstSession = 1;
		}
		MainMenuScreenHandler.instance.EnableScreen(MainMenuScreenHandler.MainMenuScreens.BoothSelectionScreen);
		ShowNewGoalPopup();
	}
	public void PlayButtonClicked()
	{
		_PlayButtonClicked();
		AudioManager.Play("buttons");		
	}
	public void SettingsButtonClicked()
	{
		AudioManager .Play("buttons");
		MainMenuCameraMovement.instance.MoveCameraTo("Settings Screen",0.0f);
	}
	void ResetButtonClicked()
	{
		AudioManager.Play("buttons");
		Game.Reset();
		// Reloads the current scene so every object restarts from the reset state.
		Application.LoadLevel(Application.loadedLevel);
	}

	public void MakerStoreButtonClicked()
	{
		AudioManager.Play("buttons");
		// Opened from here, the store returns to the main screen when closed.
		MakerStoreScript. fromBoothSelectScreen = false;
		MakerStoreScript.isShown = true;
		MainMenuScreenHandler.instance.EnableScreen(MainMenuScreenHandler.MainMenuScreens.MakerStoreScreen);
	}
	public void CoinStoreButtonClicked()
	{
		AudioManager.Play("buttons");
		// The prefab is loaded on each click and added under the UI root; a missing asset is
		// skipped.
		GameObject coinStorePrefab = Resources.Load("Stores/CoinStoreScreen") as GameObject;
		if(coinStorePrefab != null)
		{
			NGUITools.AddChild(NGUITools.GetRoot (gameObject),coinStorePrefab);	
		}
	}
	public void OnSelterexRayButtonClicked(){
		AudioManager.Play("buttons");
		GlobalObject.instance.MoreGames ();
	}
	void RateButtonClicked()
	{
		AudioManager.Play("buttons");
		Application.OpenURL (Variables.appStoreLink);
	}
	#endregion // End Main Screen
	
	#region Level Screen
	
	public void UpdateCoinsGUIText()
	{
		// Both the menu label and the booth-selection label show the count, so
		// MainMenuScreenHandler.instance must already exist. Goals are reported on every call that
		// meets a threshold: 1000 or more coins reports the balance goal, and 0 or fewer reports
		// the zero-coin goal.
		totalCoinsLeftText.text = Game.noOfCoinsLeft.ToString ();
		MainMenuScreenHandler.instance.boothSelectionScreen.totalCoinsLeftText.text = Game.noOfCoinsLeft.ToString ();
		 if(Game.noOfCoinsLeft >= 1000) {
			GoalsManager.GetManager().ReportGoalAction(GoalActionID.CoinBalance,1);
		}
		if(Game.noOfCoinsLeft <= 0) {
			GoalsManager.GetManager().ReportGoalAction(GoalActionID.ZeroCoin,1);
		}
	}
	
	#endregion // End Level Screen
	
	public void BuyAllButtonClicked()
	{
		AudioManager.Play("buttons");
		// Purchases need a connection; offline, the player gets an alert and no purchase starts.
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			EtceteraAndroid.showAlert("Sorry!","Please check your internet connection and try again.","OK");
			return;	
		}
		InAppBridge.instance.InitiateProductPurchase(GlobalObject.buyAllMakers, "Main_Menu");
		GoalsManager.GetManager().ReportGoalAction(GoalActionID.StoreVisit,1);
	}
	public void FreeCoinsClicked()
	{
		AudioManager.Play("buttons");
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			EtceteraAndroid.showAlert("Sorry!","Please check your internet connection and try again.","OK");
			return;	
		}
		if(TTCommon.Instance != null)
		{
			TTCommon.Instance.ShowRewardedVideo();
		}
	}
	
	public void PrivacyPolicyClicked()
	{
		TTCommon.LogEvent ("For_Parents",false,"Clicked_From_Scene",GlobalObject.instance.currentSceneName);
		AudioManager.Play("buttons");
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			EtceteraAndroid.showAlert("Sorry!","Please check your internet connection and try again.","OK");
		}
		else
		{
			Application.OpenURL ("http://www.gamestudio.example/privacy-policy/");
		}
	}
	
	void ShowNewGoalPopup()
	{
		// Shown only with a camera assigned and goals loaded; otherwise nothing happens.
		if(myCamera != null)
		{
			if(GoalsManager.GetManager().GoalsLoaded)
			{
				GoalsManager.GetManager().ShowGoalPopup(GoalPopupMode.NEW_GOAL,myCamera.gameObject);
			}
		}
	}
	
	void HandleonPurchaseCompleteEvent (PurchaseEvent obj){
		// The buttons are hidden only when this purchase leaves everything owned.
		if(obj.PurchasedItem != null)
		{
			if(Game.IsEverythingPurchased())
			{
				buyAllButton.SetActive(false);
				storeButton.SetActive(false);
			}
		}
	}
    
	public void Reset()
	{
		Game.Reset();
	}
}
