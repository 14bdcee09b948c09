using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	const string Map = "click MainScreen.PlayButtonClicked";

	static bool Shown(string name) { return GameObject.Find(name) != null; }

	static BoothItem Booth(string name) { return GameObject.Find(name).GetComponent<BoothItem>(); }

	static int Count(Fresh f, string text) { return f.Log.ToString().Split('\n').Count(l => l.Contains(text)); }

	[Fact]
	public void PlayBackMapScrollAndSettingsMoveBetweenScreens()
	{
		using (Fresh f = new Fresh())
		{
			f.Go("wait 8", "click MainScreen.SettingsButtonClicked", "wait 1");
			Assert.Equal(20f, Camera.main.transform.position.x);
			f.Go("click SettingScreenScript.BackButtonClicked", "wait 1");
			Assert.Equal(0f, Camera.main.transform.position.x);

			f.Go(Map, "wait 3");
			Assert.True(Shown("BoothSelectionScreen"));
			Assert.False(Shown("Main Screen"));
			SpringPanel panel = BoothSelectionScreen.instance.springPanelScript;
			f.Go("click BoothSelectionScreen.NextButtonClicked", "wait 2");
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
			Game.noOfCoinsLeft = 400;
			Game.sodaSlushieMakerUnlocked = 1;
			Game.SaveGameSettings();
			f.Go("click MainScreen.ResetButtonClicked", "wait 2");
			Assert.Equal("25", MainScreen.instance.totalCoinsLeftText.text);
			Assert.Equal(0, Game.sodaSlushieMakerUnlocked);
			Assert.Equal(25, PlayerPrefs.GetInt("Coins Left"));
			f.Go(Map, "wait 1");
			Assert.Equal("Lock", Booth("003_SodaSlushieMaker").lockSprite.spriteName);
		}
	}
}
