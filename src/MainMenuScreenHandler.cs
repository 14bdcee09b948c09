/*
 * Switches between the main menu's three screens by disabling all of them and then activating one.
 * Start either shows the main screen or, when Game.isHomeButtonClicked is set, clears that flag
 * and goes through MainScreen's play button handler. Opening the booth screen also plays its sweep
 * and logs whether a rewarded video is ready.
 */
using UnityEngine;

public class MainMenuScreenHandler : MonoBehaviour {

	
	public enum MainMenuScreens{MainScreen, BoothSelectionScreen, MakerStoreScreen};
	
	public static MainMenuScreens mainMenuScreenType;

	public static MainMenuScreenHandler instance;
	
	public BoothSelectionScreen boothSelectionScreen;
	public MakerStoreScript makerStoreScreen;
	public MainScreen mainScreenScript;
	
	public static bool isMainMenuLoaded = false;
	// Use this for initialization
	void Awake () {
		instance = this;
		
	}
	
	void Start()
	{
		isMainMenuLoaded = true;
		// Every screen is hidden first, so only the one chosen below becomes visible.
		DisableAllScreen();
		
		if(Game.isHomeButtonClicked)
		{
				Game.isHomeButtonClicked = false;
				MainScreen.instance._PlayButtonClicked();
		}
		else
		{
				EnableScreen(MainMenuScreens.MainScreen);
		}
	}
	
	
	internal void DisableAllScreen()
	{
		boothSelectionScreen.gameObject.SetActive(false);
		mainScreenScript.gameObject.SetActive(false);
		makerStoreScreen.gameObject.SetActive(false);
	}
	
	internal void EnableScreen(MainMenuScreens screenType)
	{
		// Disabling everything first keeps at most one screen active.
		DisableAllScreen();
		switch(screenType)
		{
		case MainMenuScreens.MainScreen:
			mainScreenScript.gameObject.SetActive(true);
			break;
		case MainMenuScreens.MakerStoreScreen: 
			makerStoreScreen.gameObject.SetActive(true);
			break;
		case MainMenuScreens.BoothSelectionScreen:
			boothSelectionScreen.gameObject.SetActive(true);
			// ShowEffect starts a coroutine on the booth screen, so that screen must be activated
			// on the line above first.
			boothSelectionScreen.ShowEffect();
			{
				var ads = TabTale.Plugins.PSDK.PSDKMgr.Instance.GetRewardedAdsService();
				if (ads.IsAdReady())
				{
					TTCommon.LogEvent("Impressions_With_RV_Available", false, new string[] {"RV", string.Empty});
				}
				else
				{
					TTCommon.LogEvent("Impressions_No_RV_Available", false, new string[] { "RV", string.Empty});
				}
			}
			break;

			
		default : break;
			
		}
	}

	
}
