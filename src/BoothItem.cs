/*
 * Drives one booth tile on the booth selection grid. At Start the tile takes the next number from
 * a static counter shared by all tiles. That number indexes Variables.boothSelect to pick the
 * tile's GameType, and the type plus the unlock flags in Game decide the tile's sprites. A click
 * does one of four things: starts a purchase for a locked booth, offers a rewarded video, opens a
 * store through BoothSelectionScreen, or loads the booth's scene. While enabled, each tile listens
 * for completed Unibiller purchases and asks BoothSelectionScreen to rerun ApplySettings on every
 * tile, so unlocks show without rebuilding the grid.
 */
using UnityEngine;
using Prime31;
using TabTale.Plugins.PSDK;
using TabTale;
using Unibill;
using NormerixUtilityNetwork;


public class BoothItem: MonoBehaviour
{ 
		public GameType gameType;
		public int itemIndex;
		
		public int BoothIndexReference;
		
		public UISprite imageSprite;
		public UISprite mysterySprite;
		public Animation mysteryAnimation;
		public UISprite confettiSprite;
		public UISprite lockSprite;
		
		private string levelName = string.Empty;
		
		/// <summary>
		/// Shared by every tile and set back to 0 in BoothSelectionScreen.Awake. Each Start takes
		/// the current value and then increments it, so the third tile to run Start gets itemIndex
		/// 2.
		/// </summary>
		public static int noOfItemsGenerated = 0;
		
		void Start()
		{
				// itemIndex must be set before ApplySettings, because ApplySettings uses it as the
				// index into Variables.boothSelect. An index at or past that array's length
				// throws.
				itemIndex = noOfItemsGenerated;
				noOfItemsGenerated++;
				ApplySettings();
		}
		
		void OnEnable()
		{
			// The handler is added in OnEnable and removed in OnDisable, so inactive tiles get no
			// purchase events. This includes a store tile that hides itself in ApplySettings.
			Unibiller.onPurchaseCompleteEvent += HandlePurchaseCompleteEvent;
		}
		
		void OnDisable()
		{
			Unibiller.onPurchaseCompleteEvent -= HandlePurchaseCompleteEvent;
		}
		
		public void ApplySettings()
		{
				// Variables.boothSelect maps grid order to booth kind, and the stored integer is
				// cast straight to the GameType enum.
				BoothIndexReference = Variables.boothSelect[itemIndex];
		
				gameType = (GameType)BoothIndexReference;
				// Pads the index to three digits, so index 7 of type IceFishing becomes
				// "007_IceFishing" and the names sort in grid order.
				gameObject.name = itemIndex.ToString("000") +"_"+gameType.ToString();
				
				
				// Every case sets lockSprite and mysterySprite as well as the image. RefreshBooth
				// reruns this on live tiles, so a lock or mystery overlay left from an earlier
				// call is overwritten. A GameType with no case leaves the sprites untouched.
				switch(gameType)
				{
						case GameType.FrozenYoghurtMaker:
								lockSprite.spriteName = "Nothing";
								mysterySprite.spriteName = "Nothing";
								imageSprite.spriteName = "Booth_Frozenyogurt";
								imageSprite.MakePixelPerfect();
								break;
						case GameType.ColdCandyRocksMaker:
								lockSprite.spriteName = "Nothing";
								mysterySprite.spriteName = "Nothing";
								imageSprite.spriteName = "Booth_ColdCandyRocks";
								imageSprite.width = 260;
								imageSprite.height = 275;
								break;
						case GameType.PopsiclesMaker:
								lockSprite.spriteName = "Nothing";
								mysterySprite.spriteName = "Nothing";
								imageSprite.spriteName = "Booth_Popsicles"; 
								imageSprite.height = 275;
								imageSprite.width = 260;
								break;
					// While locked, this booth shows a mystery booth with animated question marks
					// instead of a lock. It counts as unlocked when its flag is 1 or everything is
					// purchased. The mystery sprite is resized in both branches.
					case GameType.FrozenHotCocoaMaker:
							lockSprite.spriteName = "Nothing";
						if(Game.frozenHotCocoaMakerUnlocked == 1 || Game.IsEverythingPurchased())
						{
								mysterySprite.spriteName = "Nothing";
								imageSprite.spriteName = "Booth_Frozenhotcocoa";
						}
						else
						{
								mysteryAnimation.Play();
								mysterySprite.spriteName = "Booth_Mystery_Questionmarks";
								imageSprite.spriteName = "Booth_Mystery_Booth";
						}
							imageSprite.MakePixelPerfect();
							mysterySprite.width = 176;
							mysterySprite.height = 286;
							break;
					case GameType.SodaSlushieMaker:
						// While locked, the lock overlay shows over the normal booth image. Frost
						// the Snowman and Ice Fishing below follow the same pattern.
						if(Game.sodaSlushieMakerUnlocked == 1 || Game.IsEverythingPurchased())
						{
							lockSprite.spriteName = "Nothing";
						}
						else
						{
							lockSprite.spriteName = "Lock";
						}
							mysterySprite.spriteName = "Nothing";
							imageSprite.spriteName = "Booth_SodaSlushie";
							imageSprite.width = 260;
							imageSprite.height = 275;
							lockSprite.MakePixelPerfect();
							break;
					case GameType.IcecreamMaker:
							lockSprite.spriteName = "Nothing";
							mysterySprite.spriteName = "Nothing";
							imageSprite.spriteName = "Booth_IceCreamBooth";
							imageSprite.width = 260;
							imageSprite.height = 275;
							break;
					case GameType.FrostTheSnowman:
						if(Game.frostTheSnowmanUnlocked == 1 || Game.IsEverythingPurchased())
						{
							lockSprite.spriteName = "Nothing";
						}
						else
						{
							lockSprite.spriteName = "Lock";
						}
							mysterySprite.spriteName = "Nothing";
							imageSprite.spriteName = "Booth_Frostthesnowman";
							lockSprite.MakePixelPerfect();
							imageSprite.width = 196;
							imageSprite.height = 294;
							break;
					case GameType.PenguinBowling:
							lockSprite.spriteName = "Nothing";
							mysterySprite.spriteName = "Nothing";
							imageSprite.spriteName = "Booth_Penguinbowling";
							imageSprite.MakePixelPerfect();
							break;
					case GameType.SnowBallFight:
							lockSprite.spriteName = "Nothing";
							mysterySprite.spriteName = "Nothing";
							imageSprite.spriteName = "Booth_Snowballfight";
							imageSprite.MakePixelPerfect();
							break;
					case GameType.IceFishing:
							if(Game.iceFishingUnlocked == 1 || Game.IsEverythingPurchased())
							{
									lockSprite.spriteName = "Nothing";
							}
							else
							{
									lockSprite.spriteName = "Lock";
							}
							mysterySprite.spriteName = "Nothing";
							imageSprite.spriteName = "Booth_IceFishing";
							lockSprite.MakePixelPerfect();
							imageSprite.width = 222;
							imageSprite.height = 256;
							break;
					case GameType.FreeCoinBooth:
							lockSprite.spriteName = "Nothing";
							mysterySprite.spriteName = "Nothing";
							imageSprite.spriteName = "Booth_Video";
							imageSprite.width = 150;
							imageSprite.height = 277;
							break;
					case GameType.MakerStoreBooth:
							lockSprite.spriteName = "Nothing";
							mysterySprite.spriteName = "Nothing";
							imageSprite.spriteName = "Booth_Store";
							imageSprite.width = 256;
							imageSprite.height = 286;
							// Once everything is bought, the store tile deactivates itself. It
							// stays in BoothItemGeneration.items, so RefreshBooth still reaches
							// it.
							if(Game.IsEverythingPurchased())
							{
								gameObject.SetActive(false);
							}
							break;
					case GameType.CoinStoreBooth:
							lockSprite.spriteName = "Nothing";
							mysterySprite.spriteName = "Nothing";
							imageSprite.spriteName = "Coin_Booth";
							imageSprite.width = 200;
							imageSprite.height = 260;
							break;

				}
		}
		
		public void ItemClicked()
				
		{
				// The click is logged and the sound played before any branch, so locked, store and
				// video clicks are counted too.
				TTCommon.LogEvent("Map", false, new string[] {"Clicks", gameType.ToString()});

				AudioManager.Play("buttons");
				
				
				// For a paid booth, the lock test here is the flag equal to 0 and not everything
				// purchased. In that case the click starts that product's purchase with source
				// "Booth_Select" and returns without loading a scene.
				if(gameType == GameType.FrozenHotCocoaMaker && Game.frozenHotCocoaMakerUnlocked == 0 && !Game.IsEverythingPurchased())
				{
							InAppBridge.instance.InitiateProductPurchase(GlobalObject.frozenHotCocoaMaker, "Booth_Select");
							return;
				}
				else if(gameType == GameType.IceFishing && Game.iceFishingUnlocked == 0 && !Game.IsEverythingPurchased())
				{
							InAppBridge.instance.InitiateProductPurchase(GlobalObject.iceFishing, "Booth_Select");
							return;
				}
				else if(gameType == GameType.SodaSlushieMaker && Game.sodaSlushieMakerUnlocked == 0 && !Game.IsEverythingPurchased())
				{
							InAppBridge.instance.InitiateProductPurchase(GlobalObject.sodaSlushieMaker, "Booth_Select");
							return;
				}
				else if(gameType == GameType.FrostTheSnowman && Game.frostTheSnowmanUnlocked == 0 && !Game.IsEverythingPurchased())
				{
							InAppBridge.instance.InitiateProductPurchase(GlobalObject.frostTheSnowman, "Booth_Select");
							return;
				}
				else if(gameType == GameType.FreeCoinBooth)
				{
						// The video is only requested when some network is reachable; otherwise an
						// alert is shown.
						if(Application.internetReachability == NetworkReachability.NotReachable)
						{
								EtceteraAndroid.showAlert("Sorry!", "Please check your internet connection and try again.", "OK");
								return;
						}

						if(TTCommon.Instance != null)
						{
								TTCommon.Instance.ShowRewardedVideo();
						}
						return;
				}
				else if(gameType == GameType.MakerStoreBooth)
				{
					BoothSelectionScreen.instance.MakerStoreButtonClicked();
					return;
				}
				else if(gameType == GameType.CoinStoreBooth)
				{
					BoothSelectionScreen.instance.CoinStoreButtonClicked();
					return;
				}
				
				// Video and store booths returned above, so only playable booths reach this
				// mapping. A type missing here leaves levelName as it was from an earlier click on
				// this tile, or empty.
				switch(gameType)
				{
				
						case GameType.FrozenYoghurtMaker:
								levelName = "Frozen_Yoghurt_Maker";
								break;
						case GameType.IcecreamMaker:
								levelName = "Icecream_Maker";
								break;
						case GameType.ColdCandyRocksMaker:
								levelName = "Cold_Candy_Rocks_Maker";
								break;
						case GameType.PopsiclesMaker:
								levelName = "Popsicle_Maker";
								break;
						case GameType.FrozenHotCocoaMaker:
								levelName = "Frozen_Hot_Cocoa_Maker";
								break;
						case GameType.SodaSlushieMaker:
								levelName = "Soda_Slushie_Maker";
								break;
						case GameType.FrostTheSnowman:
								levelName = "MiniGame_FrostSnowman";
								break;
						case GameType.IceFishing:
								levelName = "MiniGame_IceFishing";
								break;
						case GameType.SnowBallFight:
								levelName = "MiniGame_SnowFight";
								break;
						case GameType.PenguinBowling:
								levelName = "MiniGame_Bowling";
								break;

				}

				// Records the chosen booth in the shared Game state before the scene change.
				Game.gameType = gameType;
				LoadLevel();
		}
		
		
		
		void SetupConfetti()
		{
		}
		
		void LoadLevel()
		{
#pragma warning disable 618
				// Application.LoadLevel is obsolete, so warning 618 is silenced around it. The
				// rewarded-ad check after it still runs within this same call.
				Application.LoadLevel(levelName);
#pragma warning restore 618
				// Logs which impression event applies, depending on whether a rewarded video is
				// ready as the scene changes.
				var ads = PSDKMgr.Instance.GetRewardedAdsService();
				if (ads.IsAdReady())
				{
					TTCommon.LogEvent("Impressions_With_RV_Available", false, new string[] {"RV", string.Empty});
				}
				else
				{
					TTCommon.LogEvent("Impressions_No_RV_Available", false, new string[] { "RV", string.Empty});
				}
		}
		
    void NewGoalBecameCurrent(object sender, NewGoalEventArgs e)
    {
        SetupConfetti();
    }
		
	/// <summary>
	/// Events with no PurchasedItem are ignored. Each enabled tile calls RefreshBooth, so one
	/// purchase with 12 active tiles refreshes the whole grid 12 times.
	/// </summary>
	void HandlePurchaseCompleteEvent(PurchaseEvent obj)
	{
		if(obj.PurchasedItem != null)
		{
			if(BoothSelectionScreen.instance != null)
				{
					BoothSelectionScreen.instance.RefreshBooth();
				}
		}
	}
}
