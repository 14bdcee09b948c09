// The level table: the first scene, a builder for each level name that the game loads and a
// prefab for each Resources path. Each holds its root scripts (see Scene), and the least more
// only where a job cannot run on blanks.
using System;
using System.Linq;
using UnityEngine;

public static class Levels
{
	public static readonly string[] MakerLevels = { "Frozen_Yoghurt_Maker", "Icecream_Maker", "Soda_Slushie_Maker", "Cold_Candy_Rocks_Maker", "Popsicle_Maker", "Frozen_Hot_Cocoa_Maker" };

	// Each maker's folder under _MakerPrefabs and its screen managers in number order.
	static readonly (string level, string folder, Type[] screens)[] makers =
	{
		("Frozen_Yoghurt_Maker", "FrozenYogurtMakerPrefabs", new[] { typeof(FYScreen1Manager), typeof(FYScreen2Manager), typeof(FYScreen3Manager) }),
		("Icecream_Maker", "IcecreamMakerPrefabs", new[] { typeof(IcecreamScreen1Manager), typeof(IcecreamScreen3Manager), typeof(IcecreamScreen4Manager), typeof(IcecreamScreen5Manager), typeof(IcecreamScreen6Manager), typeof(IcecreamScreen7Manager), typeof(IcecreamScreen8Manager), typeof(IcecreamScreen9Manager) }),
		("Soda_Slushie_Maker", "SodaSlushieMakerPrefabs", new[] { typeof(SSScreen1Manager), typeof(SSScreen2Manager), typeof(SSScreen3Manager), typeof(SSScreen4Manager), typeof(SSScreen5Manager), typeof(SSScreen6Manager), typeof(SSScreen7Manager) }),
		("Cold_Candy_Rocks_Maker", "ColdCandyRocksPrefabs", new[] { typeof(CCRScreen1Manager), typeof(CCRScreen3Manager), typeof(CCRScreen4Manager), typeof(CCRScreen5Manager), typeof(CCRScreen6Manager), typeof(CCRScreen7Manager), typeof(CCRScreen8Manager), typeof(CCRScreen9Manager), typeof(CCRScreen10Manager) }),
		("Popsicle_Maker", "PopsicleMakerPrefabs", new[] { typeof(PopsicleScreen1Manager), typeof(PopsicleScreen2Manager), typeof(PopsicleScreen3Manager), typeof(PopsicleScreen4Manager), typeof(PopsicleScreen5Manager), typeof(PopsicleScreen6Manager), typeof(PopsicleScreen7Manager), typeof(PopsicleScreen8Manager) }),
		("Frozen_Hot_Cocoa_Maker", "FrozenHotCocoaMakerPrefabs", new[] { typeof(FHCScreen1Manager), typeof(FHCScreen2Manager), typeof(FHCScreen4Manager), typeof(FHCScreen5Manager), typeof(FHCScreen6Manager), typeof(FHCScreen7Manager), typeof(FHCScreen8Manager), typeof(FHCScreen9Manager) }),
	};

	// Each mini-game: its GUI script, its game script and its prizes script.
	static readonly (string level, Type[] scripts)[] miniGames =
	{
		("MiniGame_IceFishing", new[] { typeof(IceFishingGUIScript), typeof(IceFishingScript), typeof(IceFishingPrizesScript) }),
		("MiniGame_SnowFight", new[] { typeof(SnowFightGUIScript), typeof(SnowBallScript), typeof(SnowFightPrizesScript) }),
		("MiniGame_Bowling", new[] { typeof(PenguinBowlingGUIScript), typeof(BowlingScript), typeof(BowlingPrizesScript) }),
		("MiniGame_FrostSnowman", new[] { typeof(SnowmanGUIScript), typeof(SnowManScript), typeof(SnowmanFrostingPrizesScript) }),
	};

	// The selection scripts that the makers' screens and decorating read.
	static readonly Type[] selectionScripts =
	{
		typeof(FlavorSelectionScreenScript), typeof(FrozenYoghurtCupSelectionScreenScript), typeof(IcecreamFlavorSelectionScreenScript),
		typeof(SodaBottleSelectionScreenScript), typeof(SodaGlassSelectionScreenScript), typeof(PopsicleMouldSelectionScreenScript),
		typeof(PopsicleToppingSelectionScreenScript), typeof(FrozenHotCocoaMugSelectionScript), typeof(WhippedCreamSelectionScreenScript),
		typeof(BackGroundSelectionScreenScript), typeof(DrawOnSelectionScreenScript), typeof(ToppingsSelectionScreenScript),
	};

	public static Type FindType(string name)
	{
		foreach (System.Reflection.Assembly a in new[] { typeof(Game).Assembly, typeof(UILabel).Assembly, typeof(GameObject).Assembly })
		{
			Type t = a.GetTypes().FirstOrDefault(x => x.Name == name || x.FullName == name);
			if (t != null) return t;
		}
		return null;
	}

	/// <summary>The first scene: the object carrying GlobalObject, TTCommon, InAppBridge, NativeAlertManager and AndroidEscapeButton.</summary>
	public static void BuildFirstScene()
	{
		GameObject global = Scene.Root("GlobalObject", typeof(GlobalObject), typeof(TTCommon), typeof(InAppBridge), typeof(NativeAlertManager), typeof(AndroidEscapeButton));
		GlobalObject g = global.GetComponent<GlobalObject>();
		g.loadingGroup = Scene.Child(global, "Loading");
		g.loadingBar = Scene.Child(g.loadingGroup, "Loading Bar", typeof(UISlider)).GetComponent<UISlider>();
		Scene.Compose(global);
	}

	static GameObject Camera(string name)
	{
		GameObject cam = Scene.Root(name, typeof(Camera), typeof(UICamera), typeof(AudioListener));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		return cam;
	}

	public static void Register()
	{
		UnityPlayer.RegisterLevel("First Scene", BuildFirstScene);
		UnityPlayer.RegisterLevel("Main Menu", MainMenu);
		foreach (var m in makers)
		{
			var maker = m;
			UnityPlayer.RegisterLevel(maker.level, () => Maker(maker.folder));
			for (int i = 0; i < maker.screens.Length; i++)
			{
				Type screen = maker.screens[i];
				UnityPlayer.RegisterAsset("_MakerPrefabs/" + maker.folder + "/" + (i + 1).ToString("00") + "_" + screen.Name, () => Scene.Prefab(screen.Name, null, screen));
			}
		}
		foreach (var g in miniGames)
		{
			var game = g;
			UnityPlayer.RegisterLevel(game.level, () => Scene.Compose(new[] { Camera("Main Camera") }.Concat(game.scripts.Select(s => Scene.Root(s.Name, s))).ToArray()));
		}
		UnityPlayer.RegisterAsset("_MakerPrefabs/EatingScreen", () => Scene.Prefab("EatingScreen", null, typeof(EatingScreenScript)));
		UnityPlayer.RegisterAsset("Stores/CoinStoreScreen", () => Scene.Prefab("CoinStoreScreen", null, typeof(CoinStoreScript)));
		UnityPlayer.RegisterAsset("Stores/MakerStoreScreen", () => Scene.Prefab("MakerStoreScreen", null, typeof(MakerStoreScript)));
		UnityPlayer.RegisterAsset("GoalPopup", () => Scene.Prefab("GoalPopup", null, typeof(GoalPopup)));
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

	static void Maker(string folder)
	{
		GameObject screens = Scene.Root("ScreenManager", typeof(ScreenManager));
		screens.GetComponent<ScreenManager>().folderName = folder;
		Scene.Compose(new[] { Camera("Main Camera"), screens, Scene.Root("GamePlayCommonGUI", typeof(GamePlayCommonGUI)),
			Scene.Root("SelectionScreen", typeof(SelectionScreenScript), typeof(PopulateItemsInScrollView)),
			Scene.Root("ToolsManager", typeof(ToolsManager)), Scene.Root("ElationManager", typeof(ElationManager)) }
			.Concat(selectionScripts.Select(s => Scene.Root(s.Name, s))).ToArray());
	}
}
