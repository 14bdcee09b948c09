/*
 * Covers the main menu and booth map through typed host commands: moving between screens, resets,
 * booth levels, locked booths and stores whose billing refuses each purchase, free coins, audio
 * switches, the rate popup and the back key. Refusals are checked by counting lines in the log
 * that Fresh captures, and granted purchases by calling GlobalObject's success handler directly.
 * Tests needing saved state set prefs on a Fresh built without a host and only then start the
 * game.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Opens the booth map from the main screen.
	/// </summary>
	const string Map = "click MainScreen.PlayButtonClicked";

	static bool Shown(string name) { return GameObject.Find(name) != null; }

	/// <summary>
	/// Booths are found by their scene names, such as 003_SodaSlushieMaker.
	/// </summary>
	static BoothItem Booth(string name) { return GameObject.Find(name).GetComponent<BoothItem>(); }

	// A player that has booted the game this many times before.
	static Fresh Booted(int boots, int neverShow = 0)
	{
		// No host yet, so the prefs below are stored before the game's first scene reads them.
		Fresh f = new Fresh(false);
		PlayerPrefs.SetInt("Bootup Count", boots);
		PlayerPrefs.SetInt("Never Show Popup", neverShow);
		PlayerPrefs.Save();
		f.Host = new GameHost(f.Data, f.Log);
		return f;
	}

	/// <summary>
	/// Counts captured log lines containing the text, so a message logged twice counts twice.
	/// </summary>
	static int Count(Fresh f, string text) { return f.Log.ToString().Split('\n').Count(l => l.Contains(text)); }

	[Fact]
	public void PlayBackMapScrollAndSettingsMoveBetweenScreens()
	{
		using (Fresh f = new Fresh())
		{
			f.Go("wait 8", "click MainScreen.SettingsButtonClicked", "wait 1");
			// The settings screen sits at camera x = 20; Back returns the camera to 0.
			Assert.Equal(20f, Camera.main.transform.position.x);
			f.Go("click SettingScreenScript.BackButtonClicked", "wait 1");
			Assert.Equal(0f, Camera.main.transform.position.x);

			f.Go(Map, "wait 3");
			Assert.True(Shown("BoothSelectionScreen"));
			Assert.False(Shown("Main Screen"));
			SpringPanel panel = BoothSelectionScreen.instance.springPanelScript;
			f.Go("click BoothSelectionScreen.NextButtonClicked", "wait 2");
			// Next slides the map panel to x = -333, compared to 0 decimals; Previous brings it
			// back to 0.
			Assert.Equal(-333f, panel.transform.localPosition.x, 0);
			f.Go("click BoothSelectionScreen.PreviousButtonClicked", "wait 2");
			Assert.Equal(0f, panel.transform.localPosition.x, 0);

			f.Go("click BoothSelectionScreen.BackButtonClicked", "wait 1");
			Assert.True(Shown("Main Screen"));
			Assert.False(Shown("BoothSelectionScreen"));
		}
	}

	[Fact]
	public void ResetBringsBackTheStartingCoinsAndLocks()
	{
		using (Fresh f = new Fresh())
		{
			f.Go("wait 8");
			// Both set and saved before the reset, so the reset has to undo the stored values too.
			Game.noOfCoinsLeft = 400;
			Game.sodaSlushieMakerUnlocked = 1;
			Game.SaveGameSettings();
			f.Go("click MainScreen.ResetButtonClicked", "wait 2");
			// The reset restores 25 coins in the label and the prefs and relocks the bought maker,
			// on the map as well.
			Assert.Equal("25", MainScreen.instance.totalCoinsLeftText.text);
			Assert.Equal(0, Game.sodaSlushieMakerUnlocked);
			Assert.Equal(25, PlayerPrefs.GetInt("Coins Left"));
			f.Go(Map, "wait 1");
			Assert.Equal("Lock", Booth("003_SodaSlushieMaker").lockSprite.spriteName);
		}
	}

	[Fact]
	public void EachOpenBoothLoadsItsLevelAndTheBackKeyComesHome()
	{
		using (Fresh f = new Fresh())
		{
			f.Go("wait 8", Map, "wait 1");
			// Only booths that open without buying: four makers and two mini games.
			foreach (var booth in new[] { (1, "Cold_Candy_Rocks_Maker"), (2, "Popsicle_Maker"), (3, "Icecream_Maker"), (5, "Frozen_Yoghurt_Maker"), (9, "MiniGame_SnowFight"), (11, "MiniGame_Bowling") })
			{
				f.Go("click BoothItem.ItemClicked " + booth.Item1, "wait 2");
				Assert.Equal(booth.Item2, Application.loadedLevelName);
				// In a maker the first back closes the open selection panel.
				if (SelectionScreenScript.instance != null && SelectionScreenScript.instance.isShown)
				{
					// This back must leave the level loaded; only the next one goes home.
					f.Go("back", "wait 1");
					Assert.Equal(booth.Item2, Application.loadedLevelName);
				}
				f.Go("back", "wait 2");
				Assert.Equal("Main Menu", Application.loadedLevelName);
				// Leaving a maker or mini game returns to the map, not the main screen.
				Assert.True(Shown("BoothSelectionScreen"));
			}
		}
	}

	[Fact]
	public void LockedBoothsAskBillingWhichRefuses()
	{
		using (Fresh f = new Fresh())
		{
			// Booths 4, 6, 8 and 10 are the locked ones; each click asks billing.
			f.Go("wait 8", Map, "wait 1", "click BoothItem.ItemClicked 4", "click BoothItem.ItemClicked 6", "click BoothItem.ItemClicked 8", "click BoothItem.ItemClicked 10", "wait 1");
			foreach (string id in new[] { GlobalObject.sodaSlushieMaker, GlobalObject.frostTheSnowman, GlobalObject.frozenHotCocoaMaker, GlobalObject.iceFishing })
				Assert.Equal(1, Count(f, "purchase of " + id + " failed"));
			// 8 such analytics lines for the 4 clicks.
			Assert.Equal(8, Count(f, "Analytics: Failed_Purchase"));
			Assert.Equal("Main Menu", Application.loadedLevelName);
			Assert.False(Game.sodaSlushieMakerUnlocked + Game.frostTheSnowmanUnlocked + Game.frozenHotCocoaMakerUnlocked + Game.iceFishingUnlocked > 0);
			Assert.Equal("Lock", Booth("003_SodaSlushieMaker").lockSprite.spriteName);
		}
	}

	[Fact]
	public void APurchaseCompletedByTestCodeUnlocksItsBoothAndCreditsItsPack()
	{
		using (Fresh f = new Fresh())
		{
			f.Go("wait 8", Map, "wait 1");
			// Calls the success handler as billing would; coinPack2 turns 25 into 375, the 350
			// that the store's second pack lists.
			GlobalObject.instance.PurchaseSuccessfulID(GlobalObject.coinPack2);
			Assert.Equal("375", BoothSelectionScreen.instance.totalCoinsLeftText.text);
			Assert.Equal(375, PlayerPrefs.GetInt("Coins Left"));
			GlobalObject.instance.PurchaseSuccessfulID(GlobalObject.frozenHotCocoaMaker);
			// The cocoa booth's image sprite changes once its maker is granted.
			Assert.Equal("Booth_Frozenhotcocoa", Booth("007_FrozenHotCocoaMaker").imageSprite.spriteName);
			GlobalObject.instance.PurchaseSuccessfulID(GlobalObject.sodaSlushieMaker);
			Assert.Equal("Nothing", Booth("003_SodaSlushieMaker").lockSprite.spriteName);
			f.Go("click BoothItem.ItemClicked 4", "wait 2");
			Assert.Equal("Soda_Slushie_Maker", Application.loadedLevelName);
			// The purchase is saved to prefs under the maker's name.
			Assert.Equal(1, PlayerPrefs.GetInt("Soda Slushie Maker"));
		}
	}

	[Fact]
	public void BuyAllFromTheMenuTheMapAndAMakerAsksBillingForTheFullVersion()
	{
		using (Fresh f = new Fresh())
		{
			// Buy All is pressed on the menu, on the map and inside the frozen yoghurt maker:
			// three refusals.
			f.Go("wait 8", "click MainScreen.BuyAllButtonClicked", Map, "wait 1", "click BoothSelectionScreen.BuyAllButtonClicked",
				"click BoothItem.ItemClicked 5", "wait 2", "click GamePlayCommonGUI.BuyAllButtonClicked", "wait 1");
			Assert.Equal(3, Count(f, "purchase of " + GlobalObject.buyAllMakers + " failed"));
			Assert.False(Game.IsEverythingPurchased());

			f.Go("back", "wait 2");
			GlobalObject.instance.PurchaseSuccessfulID(GlobalObject.buyAllMakers);
			// Buying everything unlocks the other booths, ice fishing among them, and removes the
			// maker store booth from the map.
			Assert.Equal("Nothing", Booth("009_IceFishing").lockSprite.spriteName);
			Assert.False(Shown("012_MakerStoreBooth"));
		}
	}

	[Fact]
	public void CoinStoreOpensWithSixPacksFromTheMenuAndTheMapBillingRefusesAndItCloses()
	{
		using (Fresh f = new Fresh())
		{
			f.Go("wait 8", "click MainScreen.CoinStoreButtonClicked", "wait 1");
			string store = GameHost.Screen();
			// The six packs, listed by rising coin count.
			foreach (int coins in new[] { 130, 350, 750, 1600, 4500, 10000 })
				Assert.Contains("[label \"" + coins + " Coins\"]", store);
			// Each click adds one Coin_Store analytics line; the last pack's refusal is logged
			// once and coins stay at 25.
			for (int i = 1; i <= 6; i++)
				f.Go("click CoinStoreScript.OnItem" + i + "Clicked");
			Assert.Equal(1, Count(f, "purchase of " + GlobalObject.coinPack6 + " failed"));
			Assert.Equal(6, Count(f, "Analytics: Coin_Store"));
			Assert.Equal("25", MainScreen.instance.totalCoinsLeftText.text);
			f.Go("click CoinStoreScript.OnCloseButtonClicked", "wait 1");
			Assert.False(Shown("CoinStoreScreen(Clone)"));

			// Booth 12 on the map opens the coin store too.
			f.Go(Map, "wait 1", "click BoothItem.ItemClicked 12", "wait 1");
			Assert.True(Shown("CoinStoreScreen(Clone)"));
			f.Go("click CoinStoreScript.OnCloseButtonClicked", "wait 1");
			Assert.False(Shown("CoinStoreScreen(Clone)"));
			Assert.False(CoinStoreScript.isShown);
		}
	}

	[Fact]
	public void CoinStoreOpensInAMakerWhenCoinsRunShortAndInAMiniGame()
	{
		using (Fresh f = new Fresh())
		{
			f.Go("wait 8", Map, "wait 1", "click BoothItem.ItemClicked 5", "wait 2", "click GamePlayCommonGUI.ShowCoinStore", "wait 1");
			Assert.True(Shown("CoinStoreScreen(Clone)"));
			f.Go("click CoinStoreScript.OnCloseButtonClicked", "wait 1");
			Assert.False(Shown("CoinStoreScreen(Clone)"));
			// One coin is too few to skip, so the store opens and no coin is taken.
			Game.noOfCoinsLeft = 1;
			f.Go("click GamePlayCommonGUI.SkipButtonClicked", "wait 1");
			Assert.True(Shown("CoinStoreScreen(Clone)"));
			Assert.Equal(1, Game.noOfCoinsLeft);

			// Two backs return to the map, then booth 9 loads the snow fight mini game.
			f.Go("back", "wait 1", "back", "wait 2", "click BoothItem.ItemClicked 9", "wait 2", "click SnowFightGUIScript.OpenCoinStore", "wait 1");
			Assert.True(Shown("CoinStoreScreen(Clone)"));
			// Closing the store must not move the player out of the mini game.
			f.Go("click CoinStoreScript.OnItem4Clicked", "click CoinStoreScript.OnCloseButtonClicked", "wait 1");
			Assert.Equal(1, Count(f, "purchase of " + GlobalObject.coinPack4 + " failed"));
			Assert.False(Shown("CoinStoreScreen(Clone)"));
			Assert.Equal("MiniGame_SnowFight", Application.loadedLevelName);
		}
	}

	[Fact]
	public void MakerStoreShowsItsFlagsAsksBillingRestoresNothingAndClosesBackToWhereItWasOpened()
	{
		using (Fresh f = new Fresh())
		{
			f.Go("wait 8", "click MainScreen.MakerStoreButtonClicked", "wait 1");
			// Six "Get it!" labels, one per item on sale, none owned.
			Assert.Equal(6, System.Text.RegularExpressions.Regex.Matches(GameHost.Screen(), "Text \\[label \"Get it!\"\\]").Count);
			foreach (string buy in new[] { "OnBuyAllMakersButtonClicked", "PurchaseIceFishing", "PurchaseSodaSlushMaker", "PurchaseFrozenHotCocoaMaker", "PurchaseFrostTheSnowman", "PurchaseNoAds" })
				f.Go("click MakerStoreScript." + buy);
			Assert.Equal(6, Count(f, "Analytics: Main_Store"));
			Assert.Equal(1, Count(f, "purchase of " + GlobalObject.noAdvertisement + " failed"));
			f.Go("click MakerStoreScript.OnRestorePurchasesButtonPressed", "wait 1");
			// Restore finds nothing, so neither everything nor ice fishing ends up owned.
			Assert.False(Game.IsEverythingPurchased() || Game.iceFishingUnlocked == 1);
			f.Go("click MakerStoreScript.OnCloseButtonClicked", "wait 1");
			Assert.True(Shown("Main Screen"));
			Assert.False(Shown("MakerStoreScreen"));

			// Booth 13 opens the maker store from the map with no load error logged.
			f.Go(Map, "wait 1", "click BoothItem.ItemClicked 13", "wait 1");
			Assert.Equal(0, Count(f, "couldn't be loaded"));
			GlobalObject.instance.PurchaseSuccessfulID(GlobalObject.frostTheSnowman);
			// A granted purchase switches that item's label to Owned while the store is open.
			Assert.Contains("purchaseFrostTheSnowmanText [label \"Owned\"]", GameHost.Screen());
			// Back closes the store and leaves the map showing.
			f.Go("back", "wait 1");
			Assert.True(Shown("BoothSelectionScreen"));
			Assert.False(MakerStoreScript.isShown);
		}
	}

	[Fact]
	public void MakerStoreOpenedInAMakerClosesThere()
	{
		using (Fresh f = new Fresh())
		{
			f.Go("wait 8", Map, "wait 1", "click BoothItem.ItemClicked 5", "wait 2", "click GamePlayCommonGUI.ShowMakerStore", "wait 1");
			Assert.Contains("purchaseIceFishingText [label \"Get it!\"]", GameHost.Screen());
			f.Go("click MakerStoreScript.OnCloseButtonClicked", "wait 1");
			Assert.False(Shown("MakerStoreScreen(Clone)"));
			// Back closes the store as the close button does and keeps the level.
			f.Go("click GamePlayCommonGUI.ShowMakerStore", "wait 1", "back", "wait 1");
			Assert.False(Shown("MakerStoreScreen(Clone)"));
			Assert.Equal("Frozen_Yoghurt_Maker", Application.loadedLevelName);
		}
	}

	[Fact]
	public void FreeCoinsFromTheMenuTheMapItsBoothAMakerAndAMiniGameAddFiveShownAndSaved()
	{
		using (Fresh f = new Fresh())
		{
			// Each free-coins button adds 5: 25 to 30 here, 40 after the map's button and booth 7,
			// 45 in the maker and 50 in the mini game.
			f.Go("wait 8", "click MainScreen.FreeCoinsClicked", "wait 1");
			Assert.Equal("30", MainScreen.instance.totalCoinsLeftText.text);
			f.Go(Map, "wait 1", "click BoothSelectionScreen.FreeCoinsClicked", "click BoothItem.ItemClicked 7", "wait 1");
			Assert.Equal("40", BoothSelectionScreen.instance.totalCoinsLeftText.text);
			Assert.Equal(0, Count(f, "couldn't be loaded"));
			// Booth 7 answers with a Thank You alert.
			Assert.Equal("Thank You", Prime31.EtceteraAndroid.lastAlert[0]);
			f.Go("click BoothItem.ItemClicked 5", "wait 2", "click GamePlayCommonGUI.FreeCoinsClicked", "wait 1");
			Assert.Equal("45", GamePlayCommonGUI.instance.coinsAmount.text);
			f.Go("back", "wait 1", "back", "wait 2", "click BoothItem.ItemClicked 9", "wait 2", "click SnowFightGUIScript.OnGetCoinsButtonClicked", "wait 1");
			Assert.Equal(50, Game.noOfCoinsLeft);
			Assert.Equal(50, PlayerPrefs.GetInt("Coins Left"));
			// Five awards, one logged line per press.
			Assert.Equal(5, Count(f, "You've been awarded 5 coins"));
		}
	}

	[Fact]
	public void SoundAndMusicSwitchesAreSavedMuteTheSourcesAndSwitchTheLabels()
	{
		using (Fresh f = new Fresh())
		{
			f.Go("wait 8", "click MainScreen.SettingsButtonClicked", "wait 1", "click AudioSettingsNGUI.SoundONOFFButtonClicked", "wait 1");
			AudioSettingsNGUI settings = AudioSettingsNGUI.instance;
			AudioSource music = GameObject.Find("Main Menu Music").GetComponent<AudioSource>();
			// Sound off is saved as 0 and flips its label and toggle, but leaves the menu music
			// playing.
			Assert.Equal(0, PlayerPrefs.GetInt("Sound Status"));
			Assert.Equal("Sound Off", settings.soundText.text);
			Assert.False(settings.soundButton.value);
			Assert.False(music.mute);
			f.Go("click AudioSettingsNGUI.MusicONOFFButtonClicked", "wait 1");
			Assert.Equal(0, PlayerPrefs.GetInt("Music Status"));
			Assert.Equal("Music Off", settings.musicText.text);
			// Only the music switch mutes the music source.
			Assert.True(music.mute);
			f.Go("click AudioSettingsNGUI.SoundONOFFButtonClicked", "click AudioSettingsNGUI.MusicONOFFButtonClicked", "wait 1");
			Assert.Equal("Sound On", settings.soundText.text);
			Assert.Equal("Music On", settings.musicText.text);
			Assert.False(music.mute);
			Assert.Equal(1, PlayerPrefs.GetInt("Music Status"));

			// This audio button is a master switch: it sets the listener volume to 0 and mutes the
			// music, and a second press restores both.
			f.Go("click AudioOnOffScript.OnAudioButtonClicked", "wait 1");
			Assert.Equal(0, PlayerPrefs.GetInt("Audio Status"));
			Assert.Equal(0f, AudioListener.volume);
			Assert.True(music.mute);
			f.Go("click AudioOnOffScript.OnAudioButtonClicked", "wait 1");
			Assert.Equal(1f, AudioListener.volume);
			Assert.False(music.mute);
		}
	}

	[Fact]
	public void MusicOffStaysOffAtTheNextStart()
	{
		using (Fresh f = new Fresh(false))
		{
			// Saved before the host exists, so the first scene starts with music off.
			PlayerPrefs.SetInt("Music Status", 0);
			PlayerPrefs.Save();
			f.Host = new GameHost(f.Data, f.Log);
			f.Go("wait 8");
			AudioSource music = GameObject.Find("Main Menu Music").GetComponent<AudioSource>();
			Assert.Equal("Music Off", AudioSettingsNGUI.instance.musicText.text);
			Assert.True(music.mute);
			f.Go("click MainScreen.SettingsButtonClicked", "wait 1", "click AudioSettingsNGUI.MusicONOFFButtonClicked", "wait 1");
			// Switching it back on in settings unmutes at once.
			Assert.False(music.mute);
		}
	}

	[Fact]
	public void RateUsShowsOnTheTenthBootRateOpensTheStoreAndTheBackKeyWorksAgain()
	{
		// Nine earlier boots make this the tenth.
		using (Fresh f = Booted(9))
		{
			f.Go("wait 8");
			Assert.True(Shown("Panel - Rate(Clone)"));
			// On the tenth boot the count goes back to 0.
			Assert.Equal(0, PlayerPrefs.GetInt("Bootup Count"));
			f.Go("click RatePopupScript.RateButtonClicked", "wait 1");
			Assert.False(Shown("Panel - Rate(Clone)"));
			// Rating opens the store link and sets the never-show flag.
			Assert.Contains(Variables.appStoreLink, Application.openedURLs);
			Assert.Equal(1, PlayerPrefs.GetInt("Never Show Popup"));
			f.Go("back");
			// With the popup gone, back asks to quit.
			Assert.Equal("Quit Game", Prime31.EtceteraAndroid.lastAlert[0]);
		}
	}

	[Fact]
	public void RateUsLaterWithTheTickNeverShowsAgain()
	{
		using (Fresh f = Booted(9))
		{
			// The tick comes before Later, so Later saves the never-show flag.
			f.Go("wait 8", "click RatePopupScript.DontShowMeAgainClicked", "click RatePopupScript.LaterButtonClicked", "wait 1");
			Assert.False(Shown("Panel - Rate(Clone)"));
			Assert.Equal(1, PlayerPrefs.GetInt("Never Show Popup"));
		}
		using (Fresh f = Booted(9, 1))
		{
			f.Go("wait 8");
			Assert.False(Shown("Panel - Rate(Clone)"));
			// The boot is still counted, 9 to 10, but the flag keeps the popup away.
			Assert.Equal(10, PlayerPrefs.GetInt("Bootup Count"));
		}
	}

	[Fact]
	public void BackKeyClosesTheRatePopupThenAsksToQuit()
	{
		using (Fresh f = Booted(9))
		{
			f.Go("wait 8", "back", "wait 1");
			Assert.False(Shown("Panel - Rate(Clone)"));
			// The first back only closes the popup; no alert is raised.
			Assert.Null(Prime31.EtceteraAndroid.lastAlert);
			// Answering No keeps the game running.
			f.Go("back", "alert No", "wait 1");
			Assert.Equal("Quit Game", Prime31.EtceteraAndroid.lastAlert[0]);
			Assert.False(Application.hasQuit);
			f.Go("back", "alert Yes");
			Assert.True(Application.hasQuit);
		}
	}

	[Fact]
	public void BackKeyStepsOutOfTheSelectionPanelLeavesAMakerAndTheMap()
	{
		using (Fresh f = new Fresh())
		{
			// BringItForward opens the selection panel, which the first back closes.
			f.Go("wait 8", Map, "wait 1", "click BoothItem.ItemClicked 5", "wait 2", "click SelectionScreenScript.BringItForward", "wait 1", "back", "wait 1");
			Assert.False(SelectionScreenScript.instance.isShown);
			Assert.Equal("Frozen_Yoghurt_Maker", Application.loadedLevelName);
			f.Go("back", "wait 2");
			Assert.True(Shown("BoothSelectionScreen"));
			f.Go("back", "wait 1");
			// Back from the map goes to the main screen, with no quit alert.
			Assert.True(Shown("Main Screen"));
			Assert.Null(Prime31.EtceteraAndroid.lastAlert);
		}
	}

	[Fact]
	public void MoreGamesPrivacyPolicyAndRateLinksReachTheShelfOrTheBrowser()
	{
		using (Fresh f = new Fresh())
		{
			f.Go("wait 8", "click MainScreen.OnSelterexRayButtonClicked", "click MainScreen.PrivacyPolicyClicked", "click MainScreen.RateButtonClicked",
				Map, "wait 1", "click BoothSelectionScreen.OnEldaRioButtonClicked", "click BoothItem.ItemClicked 5", "wait 2", "click GamePlayCommonGUI.SelterexButtonClicked");
			// The three more-games buttons, on the menu, the map and in a maker, each show the
			// moreApps location.
			Assert.Equal(3, Count(f, "showing location moreApps"));
			// Privacy policy and rate open the browser, in that order.
			Assert.Equal(new[] { "http://www.gamestudio.example/privacy-policy/", Variables.appStoreLink }, Application.openedURLs);
		}
	}
}
