using UnityEngine;
using Prime31;

public class AndroidEscapeButton : MonoBehaviour 
{
	void Awake()
	{
		EtceteraAndroidManager.alertButtonClickedEvent += OnAlertButtonClicked;
	}
	
	void OnDestroy()
	{
		EtceteraAndroidManager.alertButtonClickedEvent -= OnAlertButtonClicked;
	}

	void Update () 
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(CoinStoreScript.isShown)
			{
				CoinStoreScript.instance.OnCloseButtonClicked();
			}
			else if(MakerStoreScript.isShown)
			{
				MakerStoreScript.instance.OnCloseButtonClicked();
			}
			else if(Application.loadedLevelName == "MiniGame_Bowling")
			{
				if(PenguinBowlingGUIScript.instance.isToyStoreActive)
				{
					PenguinBowlingGUIScript.instance.OnMyToysCloseButtonClicked();
				}
				else
				{
					PenguinBowlingGUIScript.instance.OnHomeButtonClicked();
				}
			}
			else if(Application.loadedLevelName == "MiniGame_FrostSnowman")
			{
				if(SnowmanGUIScript.instance.isToyStoreActive)
				{
					SnowmanGUIScript.instance.OnMyToysCloseButtonClicked();
				}
				else
				{
					SnowmanGUIScript.instance.OnHomeButtonClicked();
				}
			}
			else if(Application.loadedLevelName == "MiniGame_IceFishing")
			{
				if(IceFishingGUIScript.instance.isToyStoreActive)
				{
					IceFishingGUIScript.instance.OnMyToysCloseButtonClicked();
				}
				else
				{
					IceFishingGUIScript.instance.OnHomeButtonClicked();
				}
			}
			else if(Application.loadedLevelName == "MiniGame_SnowFight")
			{
				if(SnowFightGUIScript.instance.isToyStoreActive)
				{
					SnowFightGUIScript.instance.OnMyToysCloseButtonClicked();
				}
				else
				{
					SnowFightGUIScript.instance.OnHomeButtonClicked();
				}
			}
			else if(GamePlayCommonGUI.instance)
			{
				print(GamePlayCommonGUI.instance);
				if(SelectionScreenScript.instance.isShown)
				{
					SelectionScreenScript.instance.BringItBack();
				}
				else
				{
#if UNITY_ANDROID
					if(TTCommon.Instance != null && Game.noAdsUnlocked != 1)
					{
						TTCommon.Instance.ShowInterstitial("sceneTransitions");
					}
#endif
					
					Game.isHomeButtonClicked = true;
					Application.LoadLevel("Main Menu");
				}
			}
			else if(FindObjectOfType(typeof(BoothSelectionScreen)) != null)
			{
				if(RateItHandler.isShown)
				{
					RateItHandler.CloseRateItPopup();
				}
				else
				{
					BoothSelectionScreen.instance.BackButtonClicked();
				}
			}
			else
			{
				if(RateItHandler.isShown)
				{
					RateItHandler.CloseRateItPopup();
				}
				else
				{
					EtceteraAndroid.showAlert("Quit Game", "Are you sure ?", "No", "Yes");
				}
			}
		}
	}
	
	void OnAlertButtonClicked(string buttonString)
	{
		if(buttonString=="Yes")
		{
			Application.Quit();
		}
	}
	
	internal void QuitGame()
	{
		Application.Quit();
		print("Quit game");
	}
}
