// The main menu level, the stores and the popups.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Levels
{
	static void RegisterMainMenu()
	{
		UnityPlayer.RegisterLevel("Main Menu", MainMenu);
		UnityPlayer.RegisterAsset("Stores/CoinStoreScreen", () => Scene.Prefab("CoinStoreScreen", CoinStore, typeof(CoinStoreScript)));
		UnityPlayer.RegisterAsset("Stores/MakerStoreScreen", () => Scene.Prefab("MakerStoreScreen", MakerStore, typeof(MakerStoreScript)));
		UnityPlayer.RegisterAsset("GoalPopup", GoalPopupPrefab);
		UnityPlayer.RegisterAsset("Panel - Rate", () => Scene.Prefab("Panel - Rate", RatePopup, typeof(RatePopupScript)));
	}

	static void MainMenu()
	{
		GameObject cam = Camera("Main Camera");
		cam.AddComponent<MainMenuCameraMovement>();
		GameObject booths = Scene.Root("BoothSelectionScreen", typeof(BoothSelectionScreen), typeof(BoothItemGeneration));
		BoothItemGeneration generation = booths.GetComponent<BoothItemGeneration>();
		generation.autoPopulate = true;
		generation.totalNoOfItems = Variables.defaultBoothSelect.Length;
		generation.noOfColumns = generation.totalNoOfItems;
		generation.noOfRows = 1;
		generation.itemPrefab = UnityPlayer.Asset(() => Scene.Prefab("BoothItem", null, typeof(BoothItem)));
		// The music that the sound settings look up by tag and AudioOnOffScript by name.
		GameObject music = Scene.Root("Main Menu Music", typeof(AudioSource));
		music.tag = "Music";
		AudioSource musicSource = music.GetComponent<AudioSource>();
		musicSource.clip = new AudioClip { name = "Main Menu Music" };
		GameObject main = Scene.Root("Main Screen", typeof(MainScreen));
		main.GetComponent<MainScreen>().myCamera = cam.transform;
		main.GetComponent<MainScreen>().mainMenuMusic = musicSource;
		GameObject settings = Scene.Root("Settings Screen", typeof(SettingScreenScript), typeof(AudioOnOffScript), typeof(AudioSettingsNGUI));
		settings.transform.position = new Vector3(20, 0, 0);
		settings.GetComponent<AudioOnOffScript>().themeMusic = musicSource;
		// The UI root that the rate popup looks up; the maker store waits inactive under it until opened.
		GameObject menu = Scene.Root("MainMenu", typeof(MainMenuScreenHandler), typeof(RateItHandler));
		menu.tag = "Root";
		GameObject makerStore = Scene.Root("MakerStoreScreen", typeof(MakerStoreScript));
		MakerStore(makerStore);
		makerStore.transform.SetParent(menu.transform, false);
		Scene.Compose(cam, music, menu, main, booths, settings);
	}

	// Each pack: the object tagged as SetPriceAmount looks it up, with its price label, and its coinText label.
	static void CoinStore(GameObject store)
	{
		string[] packs = { "RollOfCoins", "ABag", "PiggyBank", "Basket", "Wagon", "TruckFull" };
		for (int i = 0; i < packs.Length; i++)
		{
			GameObject pack = Scene.Child(store, packs[i]);
			pack.tag = packs[i];
			Scene.Child(pack, "Price", typeof(UILabel));
			Scene.Set(store.GetComponent<CoinStoreScript>(), "coinText" + (i + 1), Scene.Child(pack, "coinText" + (i + 1), typeof(UILabel)));
		}
	}

	// RefreshButtonText turns off each owned item's button collider and shows the hot cocoa on the mystery background.
	static void MakerStore(GameObject store)
	{
		MakerStoreScript script = store.GetComponent<MakerStoreScript>();
		foreach (string item in new[] { "BuyAll", "IceFishing", "SodaSlushMaker", "FrozenHotCocoaMaker", "FrostTheSnowman", "NoAds" })
			Scene.Set(script, "purchase" + item + "Button", Scene.Child(store, "purchase" + item + "Button", typeof(BoxCollider)));
		Scene.Set(script, "mysteryBackground", Scene.Child(store, "mysteryBackground", typeof(UISprite)));
	}

	// Start plays the popup's TweenScale; the "don't show again" tick starts unticked.
	static void RatePopup(GameObject popup)
	{
		popup.AddComponent<TweenScale>();
		popup.GetComponent<RatePopupScript>().checkSign = Scene.Child(popup, "checkSign");
		popup.GetComponent<RatePopupScript>().checkSign.SetActive(false);
	}

}
