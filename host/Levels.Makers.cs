// The six maker levels and their screen prefabs.
using System;
using System.Linq;
using UnityEngine;

public static partial class Levels
{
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

	// The selection scripts that the makers' screens and decorating read.
	static readonly Type[] selectionScripts =
	{
		typeof(FlavorSelectionScreenScript), typeof(FrozenYoghurtCupSelectionScreenScript), typeof(IcecreamFlavorSelectionScreenScript),
		typeof(SodaBottleSelectionScreenScript), typeof(SodaGlassSelectionScreenScript), typeof(PopsicleMouldSelectionScreenScript),
		typeof(PopsicleToppingSelectionScreenScript), typeof(FrozenHotCocoaMugSelectionScript), typeof(WhippedCreamSelectionScreenScript),
		typeof(BackGroundSelectionScreenScript), typeof(DrawOnSelectionScreenScript), typeof(ToppingsSelectionScreenScript),
	};

	static void RegisterMakers()
	{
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
		UnityPlayer.RegisterAsset("_MakerPrefabs/EatingScreen", () => Scene.Prefab("EatingScreen", null, typeof(EatingScreenScript)));
	}

	static void Maker(string folder)
	{
		GameObject screens = Scene.Root("ScreenManager", typeof(ScreenManager));
		screens.GetComponent<ScreenManager>().folderName = folder;
		GameObject gui = Scene.Root("GamePlayCommonGUI", typeof(GamePlayCommonGUI));
		GamePlayCommonGUI common = gui.GetComponent<GamePlayCommonGUI>();
		// Start reads the cost labels inside these three.
		common.skipButton = Scene.Child(gui, "skipButton");
		common.mysteryButton = Scene.Child(gui, "mysteryButton");
		common.decorationScreenGUI = Scene.Child(gui, "decorationScreenGUI");
		foreach (GameObject holder in new[] { common.skipButton, common.mysteryButton, common.decorationScreenGUI })
			Scene.Child(holder, "Cost", typeof(UILabel));
		Scene.Compose(new[] { Camera("Main Camera"), screens, gui,
			Scene.Root("SelectionScreen", typeof(SelectionScreenScript), typeof(PopulateItemsInScrollView)),
			Scene.Root("ToolsManager", typeof(ToolsManager)), Scene.Root("ElationManager", typeof(ElationManager)) }
			.Concat(Roots(selectionScripts)).ToArray());
	}
}
