/*
 * Runs the game host from its first scene, checking that the main menu shows saved coins across a
 * restart on the same data folder, and that the booth map opens a maker level and Home leads back
 * to it.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstSceneReachesTheMainMenuWithTheSavedCoins()
	{
		using (Fresh f = new Fresh())
		{
			f.Go("wait 8");
			Assert.Null(GameObject.Find("GlobalObject/Loading"));
			Assert.True(MainScreen.instance.gameObject.activeInHierarchy);
			Assert.Equal("25", MainScreen.instance.totalCoinsLeftText.text);
			Game.noOfCoinsLeft = 31;
			Game.SaveGameSettings();
			f.Go("quit");
			Assert.True(File.Exists(Path.Combine(f.Data, "PlayerPrefs.json")));

			// A new GameHost on the same data folder and log acts as a restart, so 31 can only
			// come from the saved prefs file.
			f.Host = new GameHost(f.Data, f.Log);
			f.Go("wait 8");
			Assert.Equal("31", MainScreen.instance.totalCoinsLeftText.text);
		}
	}

	[Fact]
	public void BoothMapEntersALevelAndHomeComesBack()
	{
		using (Fresh f = new Fresh())
		{
			f.Go("wait 8", "click MainScreen.PlayButtonClicked", "wait 1");
			string map = GameHost.Screen();
			Assert.Contains("003_SodaSlushieMaker", map);
			Assert.Contains("007_FrozenHotCocoaMaker", map);
			Assert.Contains("[sprite Booth_Mystery_Questionmarks]", map);
			// Booth 5 opens the frozen yoghurt maker level.
			f.Go("click BoothItem.ItemClicked 5", "wait 2");
			Assert.Equal("Frozen_Yoghurt_Maker", Application.loadedLevelName);
			Assert.NotNull(GamePlayCommonGUI.instance);
			f.Go("click GamePlayCommonGUI.HomeButtonClicked", "wait 2");
			Assert.Equal("Main Menu", Application.loadedLevelName);
			Assert.True(BoothSelectionScreen.instance.gameObject.activeInHierarchy);
		}
	}
}
