// The main menu level, the stores and the popups.
using System;
using System.Linq;
using UnityEngine;

public static partial class Levels
{
	static void RegisterMainMenu()
	{
		UnityPlayer.RegisterLevel("Main Menu", MainMenu);
		UnityPlayer.RegisterAsset("Stores/CoinStoreScreen", () => Scene.Prefab("CoinStoreScreen", null, typeof(CoinStoreScript)));
		UnityPlayer.RegisterAsset("Stores/MakerStoreScreen", () => Scene.Prefab("MakerStoreScreen", null, typeof(MakerStoreScript)));
		UnityPlayer.RegisterAsset("GoalPopup", GoalPopupPrefab);
		UnityPlayer.RegisterAsset("Panel - Rate", () => Scene.Prefab("Panel - Rate", null, typeof(RatePopupScript)));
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
		GameObject main = Scene.Root("Main Screen", typeof(MainScreen));
		main.GetComponent<MainScreen>().myCamera = cam.transform;
		Scene.Compose(cam, Scene.Root("MainMenu", typeof(MainMenuScreenHandler), typeof(RateItHandler)), main, booths,
			Scene.Root("MakerStoreScreen", typeof(MakerStoreScript)),
			Scene.Root("Settings Screen", typeof(SettingScreenScript), typeof(AudioSettingsNGUI)));
	}

}
