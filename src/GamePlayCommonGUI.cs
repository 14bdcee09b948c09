/*
 * Drives the shared in-game interface for the dessert-maker screens. It shows one of three GUI
 * panels (maker, decoration, eating) and moves between them when the next button is pressed. It
 * also holds the coin balance display, skip and mystery purchases, store pop-ups, ads and photo
 * capture. The per-screen managers reach it through the static instance and report completion
 * through OnScreenDone, which reveals the next button. Screenshot capture checks storage
 * permissions first. If a permission request is granted, a flag is set and LateUpdate picks it up
 * on the next frame to run the capture coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using Prime31;
using System.IO;
using Unibill;
using NormerixUtilityNetwork;

public class GamePlayCommonGUI : MonoBehaviour
{
	/// <summary>
	/// Steps NextButtonClicked can move to. Only Maker, Decorations and Eating have a case there;
	/// any other value leaves every panel hidden.
	/// </summary>
	public enum ScreenType
	{
		Maker,
		Decorations,
		Eating,
		End,
		MiniGame,
		BackGround,
		Drawon,
		Topping,
	}
	/// <summary>
	/// Set in Awake, so screen managers can use it from their own Start. The most recently awakened
	/// copy wins.
	/// </summary>
	public static GamePlayCommonGUI instance;
	/// <summary>
	/// Read by NextButtonClicked to choose the panel to open. After the eating screen loads it is
	/// set to End.
	/// </summary>
	public ScreenType nextScreenType;
	/// <summary>
	/// Receives an "ItemClicked" invoke when the mystery button is pressed. Screen managers assign
	/// it; IcecreamScreen3Manager points it at the flavor selection script.
	/// </summary>
	public MonoBehaviour scriptToCallOnMysteryButtonClicked;
	public GameObject homeButton;
	public GameObject nextScreenButton;
	public GameObject buyAllButton;
	public GameObject skipButton;
	public GameObject eatAgainButton;
	public GameObject captureButton;
	public GameObject instructionContainer;
	public GameObject shakeDeviceHelp;
	public GameObject tiltDeviceHelp;
	public GameObject mysteryButton;
	public GameObject mysteryParticlesPrefab;

	public GameObject coinStoreScreen;
	public GameObject makerStoreScreen;
	

	public GameObject coinStuff;
	public GameObject eatScreenHomeButton;
	public GameObject selterexButton;
	public GameObject gameLogo;

	public UILabel decorScreenCoinsText;

	public GameObject makerScreenGUI;
	public GameObject decorationScreenGUI;
	public GameObject eatingScreenGUI;
	
	public UILabel instructionText;
	
	public UILabel coinsAmount;

	public bool isMakerStoreActive;

	public bool isCoinStoreActive;

	/// <summary>
	/// Both labels are found in Start while their buttons are briefly active.
	/// </summary>
	UILabel mysteryCostLabel;
	UILabel skipCostLabel;

	public UILabel eatScreenInstructionText;
	public UILabel decorationScreenMysteryCost;

	private void Awake()
	{
		// Assigned in Awake rather than Start so other scripts' Start methods find it set.
		GamePlayCommonGUI.instance = this;
	}
	// Use this for initialization
	void Start()
	{
		// The maker panel is the only one shown when gameplay begins.
		makerScreenGUI.SetActive(true);
		decorationScreenGUI.SetActive(false);
		eatingScreenGUI.SetActive(false);

		if (skipButton != null) 
		{
			// GetComponentInChildren skips inactive children by default, so the button is switched
			// on just long enough to find its label and then hidden again.
			skipButton.SetActive(true);
			skipCostLabel = skipButton.GetComponentInChildren<UILabel>();
			skipCostLabel.text = Variables.skipAmount.ToString();
			skipButton.SetActive(false);
		}

		if (mysteryButton != null) 
		{
			mysteryButton.SetActive(true);
			mysteryCostLabel = mysteryButton.GetComponentInChildren<UILabel>();
			mysteryCostLabel.text = Variables.mysteryChocolateAmount.ToString();

			// The decoration panel is enabled for the same reason. Its first child UILabel
			// receives the decoration mystery cost.
			decorationScreenGUI.SetActive(true);
			decorationScreenMysteryCost =  decorationScreenGUI.GetComponentInChildren<UILabel>();
			decorationScreenMysteryCost.text = Variables.mysteryDecorationAmount.ToString();
			decorationScreenGUI.SetActive(false);

			mysteryButton.SetActive(false);
		}

		// Once everything is bought, the buy-all button is hidden and the next and skip buttons
		// are moved into its space. HandlePurchaseCompleteEvent does the same after a purchase.
		if (Game.IsEverythingPurchased() && buyAllButton != null) 
		{
			buyAllButton.SetActive(false);			
			nextScreenButton.transform.localPosition = new Vector3(252.4f, -422.6f, 0);
			skipButton.transform.localPosition = new Vector3(234.5703f, -441, 0);			
		}

		mysteryButton.SetActive(false);
		nextScreenButton.SetActive(false);
		eatAgainButton.SetActive(false);
		captureButton.SetActive(false);
		coinsAmount.text = Game.noOfCoinsLeft.ToString();
		decorScreenCoinsText.text = Game.noOfCoinsLeft.ToString();
		// Subscribed here and removed in OnDestroy, so purchases completed while this object lives
		// update the layout.
		Unibiller.onPurchaseCompleteEvent += HandlePurchaseCompleteEvent;
	}

	void OnDestroy()
	{
		Unibiller.onPurchaseCompleteEvent -= HandlePurchaseCompleteEvent;
	}

	void OnEnable()
	{
		// Alert callbacks are only handled while this component is enabled.
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClicked;
	}


	void OnDisable()
	{
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClicked;
	}
	
	public void HomeButtonClicked()
	{
		AudioManager.Play("buttons");
		// An interstitial is shown on the way out unless the no-ads flag equals 1.
		if (TTCommon.Instance != null && Game.noAdsUnlocked!=1)
		{
			TTCommon.Instance.ShowInterstitial("sceneTransitions", false);
		}
		Game.isHomeButtonClicked = true;              
        Application.LoadLevel("Main Menu");
	}

	public void HomeButtonClickedEatScreen()
	{
		if (TTCommon.Instance != null && Game.noAdsUnlocked!=1)
		{
			TTCommon.Instance.ShowInterstitial("sceneTransitions", false);
		}

		// Counts finished play sessions in persistent prefs. For example, a stored 4 becomes 5.
		int count = ValPlayerPrefs.GetInt("MakerGamePlayCount", 0) + 1;
		ValPlayerPrefs.SetInt("MakerGamePlayCount", count);

		// The current game type is cast to GoalActionID, so each game type reports a goal with the
		// same numeric value.
		GoalsManager.GetManager().ReportGoalAction((GoalActionID)Game.gameType, 1);
		Game.isHomeButtonClicked = true;
		Application.LoadLevel("Main Menu");
	}

	public void SelterexButtonClicked()
	{
		GlobalObject.instance.MoreGames();
	}
	
	/// <summary>
	/// Hides every panel, the instruction, the mystery button, the tool and the device-help hints.
	/// It then opens the panel chosen by nextScreenType.
	/// </summary>
	public void NextButtonClicked()
	{
		AudioManager.Play("buttons");
		makerScreenGUI.SetActive(false);
		decorationScreenGUI.SetActive(false);
		eatingScreenGUI.SetActive(false);	
		ElationManager.instance.HideElation();
		instructionContainer.SetActive(false);
		mysteryButton.SetActive(false);


		SelectionScreenScript.instance.BringItBack ();
		SelectionScreenScript.instance.myButton.SetActive (false);
		ToolsManager.instance.HideTool();
		tiltDeviceHelp.SetActive (false);
		shakeDeviceHelp.SetActive (false);
		SelectionScreenScript.instance.StartPulsatingTopTab ();
		// If the selection screen is still shown after the earlier BringItBack, it is brought back
		// again.
		if (SelectionScreenScript.instance.isShown) {
			SelectionScreenScript.instance.BringItBack ();
		}
		switch (nextScreenType) {
		case ScreenType.Maker:
			ScreenManager.instance.LoadNextScreen ();
			
			// The maker panel is shown again after the next maker screen loads, and the next
			// button stays hidden until that screen calls OnScreenDone.
			makerScreenGUI.SetActive (true);
			nextScreenButton.SetActive (false);
			break;
		case ScreenType.Decorations:
			ScreenManager.instance.LoadNextScreen ();
			decorationScreenGUI.SetActive (true);
			break;
		case ScreenType.Eating:
			eatingScreenGUI.SetActive (true);
			nextScreenButton.SetActive (false);
			
			// Only when one of these three screen managers exists does the camera named
			// NonEatingLayerCamera slide in from x = -6 over one second.
			if (IcecreamScreen9Manager.instance||SSScreen7Manager.instance || FHCScreen9Manager.instance) {
				GameObject nonEatingLayerCamera = GameObject.Find ("NonEatingLayerCamera");
				if (nonEatingLayerCamera)
					iTween.MoveFrom (nonEatingLayerCamera, new Vector3 (-6, nonEatingLayerCamera.transform.position.y, nonEatingLayerCamera.transform.position.z), 1f);
				}
			mysteryButton.SetActive (false);
			ScreenManager.instance.LoadEatingScreen ();
			
			nextScreenButton.SetActive (false);
			// Marks the flow as finished, so a later next press matches no case.
			nextScreenType = ScreenType.End;
			
			break;
		}
	}
	
	public void ShowInstruction(String instText="Instruction Here !!")
	{
		instructionContainer.SetActive(true);
		instructionText.text =  instText;
	}
	
	public void HideInstruction()
	{
		instructionContainer.SetActive(false);
	}
	
	/// <summary>
	/// If there are too few coins, the coin store opens instead. For example, 30 coins against a
	/// skip cost of 50 opens the store; 80 coins drops to 30 and advances to the next screen.
	/// </summary>
	public void SkipButtonClicked()
	{
		if (Game.noOfCoinsLeft < Variables.skipAmount)
		{			
			AudioManager.Play("buttons");
			ShowCoinStore();
		}
		else
		{
			ConsumeCoins(Variables.skipAmount);
			skipButton.SetActive(false);
			NextButtonClicked();
		}
	}
		
	public void EnableNextButton()
	{
		nextScreenButton.SetActive(true);
	}
	
	public void HideNextButton()
	{
		nextScreenButton.SetActive(false);
	}
	
	public void EnableSkipButton()
	{
		skipButton.SetActive(true);
	}
	
	public void HideSkipButton()
	{
		skipButton.SetActive(false);
	}
	
	public void EatAgainButtonClicked()
	{
		AudioManager.Play("buttons");
		EatingScreenScript.instance.Refresh();
	}
	
	/// <summary>
	/// Both storage permissions must already be held to capture at once; otherwise a request is
	/// made and the capture waits for its result.
	/// </summary>
	public void CaptureButtonClicked()
	{		
		AudioManager.Play("buttons");
		if (AndroidPermissionsWrapper.Instance.CheckSelfPermission("android.permission.READ_EXTERNAL_STORAGE") 
		 && AndroidPermissionsWrapper.Instance.CheckSelfPermission("android.permission.WRITE_EXTERNAL_STORAGE"))
		{
			InitiateScreenCaptureCoroutine();
		}
		else
		{
			RequestStoragePermissions();
		}
	}
	
	/// <summary>
	/// Runs on Prime31's shared coroutine host, so it works from a static context. The captured
	/// frame is written as PNG to persistentDataPath/filename, and the handler gets that full path.
	/// </summary>
	public static System.Collections.IEnumerator takeScreenShot( string filename, Action<string> completionHandler )
	{
		yield return AbstractManager.coroutineSurrogate.StartCoroutine( getScreenShotTexture( ( tex ) =>
		         		{
					         		var path = Path.Combine( Application.persistentDataPath, filename );

											File.WriteAllBytes( path, tex.EncodeToPNG() );
											if( completionHandler != null )
												completionHandler( path );
										} ) );
	}
	
	/// <summary>
	/// Waiting for the end of the frame means the frame has finished rendering before ReadPixels
	/// copies the whole screen into an RGB24 texture.
	/// </summary>
	public static IEnumerator getScreenShotTexture( Action<Texture2D> completionHandler )
	{
		// use a coroutine so we can wait for the end of the frame to capture the texture. 
		yield return new WaitForEndOfFrame();

		var tex = new Texture2D( Screen.width, Screen.height, TextureFormat.RGB24, false );
		tex.ReadPixels( new Rect( 0, 0, Screen.width, Screen.height ), 0, 0 );
		tex.Apply();

		completionHandler( tex );
		// The texture is destroyed right after the handler returns, so the handler must finish
		// with it synchronously.
		Destroy( tex );
	}

	void InitiateScreenCaptureCoroutine()
	{
		StartCoroutine(TakeScreenShot());
	}
	
	void RequestStoragePermissions()
	{
		// The handler removes itself on the first result, so each request gets exactly one
		// response.
		AndroidPermissionsWrapper.Instance.OnRequestPermissionsResultEvent += HandlePermissionRequest;
		AndroidPermissionsWrapper.Instance.RequestPermissions(new string[] { "android.permission.READ_EXTERNAL_STORAGE", "android.permission.WRITE_EXTERNAL_STORAGE" });
	}

	void HandlePermissionRequest(string[] permissions, bool[] isGranted)
	{
		AndroidPermissionsWrapper.Instance.OnRequestPermissionsResultEvent -= HandlePermissionRequest;
		
		if(WasPermissionGranted("android.permission.READ_EXTERNAL_STORAGE", permissions, isGranted)
		  && WasPermissionGranted("android.permission.WRITE_EXTERNAL_STORAGE", permissions, isGranted))
		{
			// The grant only sets a flag. LateUpdate then starts the capture coroutine.
			lock(this)
			{
				_takeScreenshotOnNextUpdate = true;
			}
		}
		else
		{
			ShowUnableToSavePopup();
		}
	}
	
	void LateUpdate()
	{
		bool takeScreenshot;
		// Reads and clears the flag together, so a single grant starts only one capture.
		lock(this)
		{
			takeScreenshot = _takeScreenshotOnNextUpdate;
			_takeScreenshotOnNextUpdate = false;
		}
		
		if(takeScreenshot)
		{
			StartCoroutine(TakeScreenShot());
		}
	}
	
	bool _takeScreenshotOnNextUpdate = false;
	
	/// <summary>
	/// Looks up the permission by name in the result arrays and uses the same index in isGranted. A
	/// permission absent from the list counts as not granted.
	/// </summary>
	bool WasPermissionGranted(string permission, string[] permissions, bool[] isGranted)
	{
		for (int i = 0; i < permissions.Length; i++) 
		{
			if(permissions[i] == permission)
			{
				return isGranted[i];
			}
		}
		return false;		
	}
	
	public void ShowUnableToSavePopup()
	{
	}
	
	/// <summary>
	/// Hides the interface buttons and instruction before capturing so they don't show in the
	/// image. After saving it restores the eating-screen controls and reports the Photo goal.
	/// </summary>
	IEnumerator TakeScreenShot()
	{
		// The file name carries a timestamp down to the second. Any existing file with the same
		// name is deleted before writing.
		string fileName = "CrazyDessertMaker" + DateTime.Now.ToString("MMddyyHHmmss") + ".png";
		string path = Application.persistentDataPath + "/" + fileName;

		Debug.Log ("Take ScreenShot");
		AudioManager.Play("camera");

		captureButton.SetActive(false);
		eatAgainButton.SetActive(false);
		homeButton.SetActive(false);
		coinStuff.SetActive(false);
		HideInstruction();
		
		if(File.Exists(path)){
			File.Delete(path);
		}
		yield return StartCoroutine(takeScreenShot(fileName, ( imagePath ) =>
		         {
							Debug.Log("Screenshot taken");
			         	Debug.Log("Save To Galery with Etcetera");
							// Tries the Etcetera gallery save first and falls back to
							// AndroidPhotoSave when it returns false.
							if(EtceteraAndroid.saveImageToGallery( path, fileName) ){
								Debug.Log("Etcetera Suceed Saving");
							}
							else         	{
								Debug.Log("Etcetera failed, try AndroidPhotoSave");
								AndroidPhotoSave.SaveToPhotos(path, string.Empty, string.Empty, string.Empty);
							}
		         	}));
		Debug.Log("Save Finished");
	
		captureButton.SetActive(true);
		eatAgainButton.SetActive(true);
		coinStuff.SetActive(true);
		ShowInstruction(Localization.Get("Eat"));
		GoalsManager.GetManager().ReportGoalAction(GoalActionID.Photo, 1);
	}
	
	/// <summary>
	/// Restores the same controls and instruction that TakeScreenShot restores after a capture.
	/// </summary>
	void EnableInterfaceButtons()
	{
		captureButton.SetActive(true);
		eatAgainButton.SetActive(true);
		coinStuff.SetActive(true);
		ShowInstruction(Localization.Get("Eat"));
	}

	public void BuyAllButtonClicked()
	{
		if (SelectionScreenScript.instance.isShown) {
			SelectionScreenScript.instance.BringItBack();
		}
		AudioManager.Play("buttons");
		
		// With no network it shows an alert and stops before any purchase or goal report.
		if(Application.internetReachability == NetworkReachability.NotReachable) {
			EtceteraAndroid.showAlert("Sorry!", "Please check your internet connection and try again.", "OK");
			return;
		}

		InAppBridge.instance.InitiateProductPurchase(GlobalObject.buyAllMakers, "Maker");
		GoalsManager.GetManager().ReportGoalAction(GoalActionID.StoreVisit, 1);
	}
	
	public void ShowEatScreeninstruction(String _text)
	{
		eatScreenInstructionText.text = _text;
	}
	
	public void BuyNow()
	{
		switch(Game.gameType)
		{
		case GameType.IceFishing:
			break;
		case GameType.SodaSlushieMaker:
			break;
		case GameType.FrozenHotCocoaMaker:
			break;
		case GameType.FrostTheSnowman:
			break;
		}
	}
	
	/// <summary>
	/// Called by each screen manager when its step is complete. The optional elation effect hides
	/// itself after two seconds, and the skip button gives way to the next button.
	/// </summary>
	public void OnScreenDone(bool ShowElation)
	{
		if(ShowElation)
		{
			ElationManager.instance.ShowElation();
			ElationManager.instance.Invoke("HideElation", 2.0f);
		}
		HideInstruction();
		nextScreenButton.SetActive(true);
		instance.HideSkipButton();
	}
	
	/// <summary>
	/// Doesn't check the balance itself; SkipButtonClicked and MysteryItemClicked check before
	/// calling. The new total is saved under "Coins Left" and the labels refresh.
	/// </summary>
	public void ConsumeCoins(int amount)
	{
		Game.noOfCoinsLeft -= amount;
		PlayerPrefs.SetInt ("Coins Left", Game.noOfCoinsLeft);
		UpdateCoinsGUIText();
	}
	
	/// <summary>
	/// Returns true and charges the coins when the balance covers the cost. For example, 100 coins
	/// with a cost of 100 succeeds and leaves 0, which reports ZeroCoin. Otherwise it opens the
	/// coin store and returns false.
	/// </summary>
	public bool MysteryItemClicked(int amount )
	{
		if (Game.noOfCoinsLeft >= amount)
		{
			if (SelectionScreenScript.instance.isShown) {
				SelectionScreenScript.instance.BringItBack();
			}
			ConsumeCoins(amount);
			Instantiate(mysteryParticlesPrefab,new Vector3(0,0, -3.0f), Quaternion.identity);
			return true;
		}
		else
		{
			ShowCoinStore();
			return false;
		}
	}

	public void ShowCoinStore()
	{
		if (SelectionScreenScript.instance.isShown) {
			SelectionScreenScript.instance.BringItBack();
		}
		// The flag is set even if the store prefab fails to load.
		isCoinStoreActive = true;

		AudioManager.Play("buttons");
		GameObject coinsStoreObj = Resources.Load("Stores/CoinStoreScreen") as GameObject;
		if( coinsStoreObj != null ) 
		{
			// The store prefab is instantiated under this object's NGUI root so it draws over the
			// gameplay GUI.
			NGUITools.AddChild( NGUITools.GetRoot( this.gameObject ), coinsStoreObj );
		}
	}
	
	public void MisteryButtonClicked()
	{
		AudioManager.Play("buttons");
		// MonoBehaviour.Invoke calls ItemClicked by name with no delay on whichever script the
		// current screen assigned.
		scriptToCallOnMysteryButtonClicked.Invoke("ItemClicked", 0);
	}

	public void UpdateCoinsGUIText()
	{
		coinsAmount.text = Game.noOfCoinsLeft.ToString();
		// The decoration-screen coin label is only updated while it is active.
		if(decorScreenCoinsText.gameObject.activeSelf)
			decorScreenCoinsText.text = Game.noOfCoinsLeft.ToString();

		// Every refresh at or above 1000 coins reports CoinBalance again, and every refresh at
		// zero or below reports ZeroCoin.
		if (Game.noOfCoinsLeft >= 1000) {
			GoalsManager.GetManager().ReportGoalAction(GoalActionID.CoinBalance, 1);
		}
		if (Game.noOfCoinsLeft <= 0) {
			GoalsManager.GetManager().ReportGoalAction(GoalActionID.ZeroCoin, 1);
		}

	}

	public void FreeCoinsClicked()
	{
		AudioManager.Play("buttons");
		
		if(Application.internetReachability == NetworkReachability.NotReachable) {
			EtceteraAndroid.showAlert("Sorry!", "Please check your internet connection and try again.", "OK");
			return;
		}
		
		if( TTCommon.Instance != null )
		{
			TTCommon.Instance.ShowRewardedVideo();		
		}
	}
	
	private void HandlePurchaseCompleteEvent( PurchaseEvent obj ) {
		// Any completed purchase with an item triggers a fresh check of whether everything is
		// owned.
		if( obj.PurchasedItem != null  && Game.IsEverythingPurchased()) {
			buyAllButton.SetActive(false);
			nextScreenButton.transform.localPosition = new Vector3(252.4f, -422.6f, 0);
			skipButton.transform.localPosition = new Vector3(234.5703f, -441, 0);
		}
	}
	
	/// <summary>
	/// Alert titles must match exactly: "Buy Now" opens the maker store, "Save" captures without a
	/// permission check, and "Require" asks for storage permissions.
	/// </summary>
	void alertButtonClicked( string buttonTitle )
	{
		if( string.Compare( buttonTitle, "Buy Now" ) == 0 ) {
			ShowMakerStore();
		} else if( string.Compare( buttonTitle, "Save" ) == 0 ) {
			Debug.Log("Save Clicked");
			InitiateScreenCaptureCoroutine();			
		} else if( string.Compare( buttonTitle, "Require" ) == 0 ) {
			Debug.Log("Require Clicked");
			RequestStoragePermissions();
		}
		
	}

	public void ShowMakerStore()
	{		
		if (SelectionScreenScript.instance.isShown) {
			SelectionScreenScript.instance.BringItBack();
		}
		isMakerStoreActive = true;

		GoalsManager.GetManager().ReportGoalAction(GoalActionID.StoreVisit, 1);
		GameObject makerStoreObj = Resources.Load("Stores/MakerStoreScreen") as GameObject;
		if( makerStoreObj != null ) 
		{
			NGUITools.AddChild( NGUITools.GetRoot( this.gameObject ), makerStoreObj );
		}
	}
}
