/*
 * Controls the booth selection screen. Awake stores itself in the static instance used by
 * BoothItem and resets the tile counter, so tiles number from 0 when this screen wakes. The screen
 * hosts buttons for free coins, the stores, going back and buying everything. It scrolls the booth
 * row by moving the SpringPanel target, and it plays a sweep across the row when shown or once
 * everything is bought. RefreshBooth reapplies each tile's settings after a purchase.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using TabTale.Plugins.PSDK;
using Prime31;
using Unibill;

public class BoothSelectionScreen : MonoBehaviour {
		
		public static BoothSelectionScreen instance;
		public GameObject buyAllButton;
		public UIScrollView scrollView;
		
		public UILabel totalCoinsLeftText;
		public SpringPanel springPanelScript;
		
		public BoothItemGeneration boothItemGenerationScript;
		
		public bool fromMakerStoreBooth;
		
		void Awake()
		{
				instance = this;
				BoothItem.noOfItemsGenerated = 0;
				totalCoinsLeftText.text = Game.noOfCoinsLeft.ToString();

		}
		
		void Start()
		{
				//just trying to garbage collect since we are encoutring crashes..
				
				Resources.UnloadUnusedAssets();
				// Unused assets are unloaded and a collection is forced each time the screen
				// starts.
				System.GC.Collect();


				if(Game.IsEverythingPurchased() && buyAllButton != null)
				{
					buyAllButton.SetActive(false);
				}

				// Subscribed in Start and removed only in OnDestroy, so the handler also runs
				// while this screen is inactive.
				Unibiller.onPurchaseCompleteEvent += HandlePurchaseCompleteEvent;
		}

		void OnDestroy()
		{
			Unibiller.onPurchaseCompleteEvent -= HandlePurchaseCompleteEvent;
		}
	
		
		public void OnEldaRioButtonClicked()
		{

			AudioManager.Play("buttons");
			GlobalObject.instance.MoreGames();
		}
		
	#region Free Coins button	
		public void FreeCoinsClicked()
		{
				AudioManager.Play("buttons");
				
				if(Application.internetReachability == NetworkReachability.NotReachable)
				{
						EtceteraAndroid.showAlert("Sorry!", "Please check your internet connection and try again.", "OK");
						return;
				}

				print("show rewarded video");
				
				if(TTCommon.Instance != null)
				{
						TTCommon.Instance.ShowRewardedVideo();
				}
		}
	#endregion
		
        

    #region Coin Store
		
		public void CoinStoreButtonClicked()
		{
				AudioManager.Play("buttons");
				
				GameObject coinStorePref = Resources.Load("Stores/CoinStoreScreen") as GameObject;
				
				if(coinStorePref != null)
				{
						NGUITools.AddChild(NGUITools.GetRoot(gameObject), coinStorePref);
				}
		}
    #endregion
		
		public void MakerStoreButtonClicked()
		{
				AudioManager.Play("buttons");
				MakerStoreScript.fromBoothSelectScreen = true;
				MakerStoreScript.isShown = true;
				MainMenuScreenHandler.instance.EnableScreen(MainMenuScreenHandler.MainMenuScreens.MakerStoreScreen);
		}
		
		public void BackButtonClicked()
		{
				AudioManager.Play("buttons");
				MainMenuScreenHandler.instance.EnableScreen(MainMenuScreenHandler.MainMenuScreens.MainScreen);
		}
		
		public void RefreshBooth()
		{
				print("Booth items count " + boothItemGenerationScript.items.Count);
				
				// Each tile keeps its itemIndex, so reapplying settings redraws it for the same
				// booth with current unlock flags.
				for(int i = 0; i < boothItemGenerationScript.items.Count; i++)
		{ 
			((GameObject)boothItemGenerationScript.items[i]).GetComponent<BoothItem>().ApplySettings();
		}
		}
		
			public void ShowEffect()
			{
					StartCoroutine(ShowEffectRoutine());
			}
		
    #region Handle Swipe..
		
		public void NextButtonClicked()
		{
		 	StartCoroutine(SpringScrollEffect(new Vector3(-333F, 0, 0)));
		}
		
		
		public void PreviousButtonClicked()
		{
		 	StartCoroutine(SpringScrollEffect(new Vector3(333f, 0, 0)));
		}
		
		public IEnumerator SpringScrollEffect(Vector3 delta)
		{
			// Steps the panel target one page of 333 units and clamps x to the range -2400 to 0.
			// For example, -2200 - 333 = -2533 clamps to -2400.
			Vector3 destination = springPanelScript.target + delta;
			destination.x = Mathf.Clamp(destination.x, -2400, 0f);
			
	        springPanelScript.target = destination;
			
			// A strength of 10 pulls firmly for half a second, then drops to 8.
			springPanelScript.strength = 10;
			springPanelScript.enabled = true;
			yield return new WaitForSeconds(0.5f);
			springPanelScript.strength = 8;
		}
		
		public IEnumerator ShowEffectRoutine()
		{
        // Jumps almost at once to the far end (-2400) at strength 10000, then springs back to 0
        // slowly at strength 2 over two seconds, then settles at 8.
        springPanelScript.target = new Vector3(-2400, 0.0f, 0.0f);
		springPanelScript.strength = 10000;
		springPanelScript.enabled = true;
		yield return new WaitForSeconds(0.5f);
		
		springPanelScript.target = new Vector3(0, 0.0f, 0.0f);
		springPanelScript.strength = 2;
		springPanelScript.enabled = true;
		yield return new WaitForSeconds(2f);
		
        springPanelScript.strength = 8;
		}
    #endregion
		
		public void BuyAllButtonClicked()
		{

			AudioManager.Play("buttons");
			
			if(Application.internetReachability == NetworkReachability.NotReachable)
			{
					EtceteraAndroid.showAlert("Sorry!", "Please check your internet connection and try again.", "OK");
					return;
			}

			if(BoothSelectionScreen.instance != null)	
			{
				// The flag is set on the shared instance before the buy-all purchase begins, with
				// source "Booth_Select".
				BoothSelectionScreen.instance.fromMakerStoreBooth = true;
			}
			
			InAppBridge.instance.InitiateProductPurchase(GlobalObject.buyAllMakers, "Booth_Select");
		}
				
	void HandlePurchaseCompleteEvent(PurchaseEvent obj)
	{
		// Only when the completed purchase leaves everything bought is the buy-all button hidden
		// and the sweep played.
		if(obj.PurchasedItem != null)
		{
			if(Game.IsEverythingPurchased())
			{
				buyAllButton.SetActive(false);
				ShowEffect();
			}
		}
	}
}
