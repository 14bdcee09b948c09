/*
 * Drives the goal flow through GoalsManager's singleton and typed host commands. Maker actions are
 * reported to the manager, the map's Play button lets it show a GoalPopup, and the popup's buttons
 * play the goal's maker or collect its coins. Each test builds its own Fresh, and the waits let
 * scenes and popups settle before the asserts read the screen dump or the statics.
 */
using NormerixUtilityNetwork;
using UnityEngine;
using Xunit;

public class GoalsTests
{
	static GoalsManager Goals { get { return GoalsManager.GetManager(); } }

	// The level that each maker's Go loads, in GameType order.
	static readonly string[] makerLevels = { "Frozen_Yoghurt_Maker", "Cold_Candy_Rocks_Maker", "Popsicle_Maker", "Frozen_Hot_Cocoa_Maker", "Soda_Slushie_Maker", "Icecream_Maker" };

	// Two makers reported as their eating screens' home button does; Play then shows the new goal.
	static Goal NewGoal(Fresh f)
	{
		f.Go("wait 8");
		// Reported straight to the manager instead of playing both makers; the label check
		// confirms the popup opened with a goal.
		Goals.ReportGoalAction(GoalActionID.ColdCandyRocksMaker);
		Goals.ReportGoalAction(GoalActionID.PopsiclesMaker);
		f.Go("click MainScreen.PlayButtonClicked", "wait 1");
		Assert.Contains("[label \"Earn Free Coins!\"]", GameHost.Screen());
		return Goals.CurrentGoal;
	}

	[Fact]
	public void TwoMakersGiveAGoalWhoseMakerPaysOnCollect()
	{
		using (Fresh f = new Fresh())
		{
			f.Go("wait 8");
			// Unlocked, so that Go plays whichever maker the goal names.
			Game.frozenHotCocoaMakerUnlocked = 1;
			Game.sodaSlushieMakerUnlocked = 1;
			Game.SaveGameSettings();
			f.Go("click MainScreen.PlayButtonClicked", "wait 1",
				"click BoothItem.ItemClicked 1", "wait 1", "click GamePlayCommonGUI.HomeButtonClickedEatScreen", "wait 2");
			// One finished maker does not yet bring a goal, so no popup shows.
			Assert.Null(Fresh.Find<GoalPopup>());
			f.Go("click BoothItem.ItemClicked 2", "wait 1", "click GamePlayCommonGUI.HomeButtonClickedEatScreen", "wait 2");
			Assert.Contains("[label \"Earn Free Coins!\"]", GameHost.Screen());
			Goal goal = Goals.CurrentGoal;

			f.Go("click GoalPopup.PlayButtonClick", "wait 1");
			Assert.Equal(makerLevels[(int)goal.goalActionID], Application.loadedLevelName);
			f.Go("click GamePlayCommonGUI.HomeButtonClickedEatScreen", "wait 2");
			Assert.Contains("[label \"Great Job!\"]", GameHost.Screen());
			// The goal stays current after it is met, until Collect.
			Assert.Equal(goal, Goals.CurrentGoal);

			f.Go("click GoalPopup.CollectButtonClicked", "wait 8");
			// 30 is the 25 a fresh player holds plus the goal's 5, checked in the static, the
			// prefs and the map label.
			Assert.Equal(30, Game.noOfCoinsLeft);
			Assert.Equal(30, PlayerPrefs.GetInt("Coins Left"));
			Assert.Equal("30", BoothSelectionScreen.instance.totalCoinsLeftText.text);
			Assert.Null(Fresh.Find<GoalPopup>());
		}
	}

	[Fact]
	public void OnlyTheGoalsOwnActionMeetsItAndChallengesEndsIt()
	{
		using (Fresh f = new Fresh())
		{
			Goal goal = NewGoal(f);
			f.Go("click GoalPopup.CloseButtonClicked", "wait 7");
			Assert.Null(Fresh.Find<GoalPopup>());
			foreach (GoalActionID a in System.Enum.GetValues(typeof(GoalActionID)))
				if (a != goal.goalActionID && a != GoalActionID.Challenges)
					Goals.ReportGoalAction(a);
			Goals.ShowGoalPopup(GoalPopupMode.NEW_GOAL, Camera.main.gameObject);
			// None of the other actions met the goal, so the request shows no popup.
			Assert.Null(Fresh.Find<GoalPopup>());

			Goals.ReportGoalAction(goal.goalActionID);
			Goals.ShowGoalPopup(GoalPopupMode.NEW_GOAL, Camera.main.gameObject);
			f.Go("wait 1");
			Assert.Contains("[label \"Great Job!\"]", GameHost.Screen());

			// Challenges clears the goal and its met flag and arms the next popup.
			Goals.ReportGoalAction(GoalActionID.Challenges);
			Assert.Null(Goals.CurrentGoal);
			Assert.False(Goals.CurrentGoalMet);
			Assert.True(Goals.readyToShowGoalPopup);
		}
	}

	[Fact]
	public void LockedMakersGoStartsAPurchaseThatBillingRefuses()
	{
		using (Fresh f = new Fresh())
		{
			NewGoal(f);
			// Points the open popup at a maker that a fresh player does not own.
			Fresh.Find<GoalPopup>().gameType = GameType.SodaSlushieMaker;
			f.Go("click GoalPopup.PlayButtonClick", "wait 1");
			Assert.Equal("Main Menu", Application.loadedLevelName);
			Assert.Equal("Booth_Select", InAppBridge.instance.lastStoreName);
			Assert.Contains("Failed_Purchase", f.Log.ToString());
			Assert.Equal(0, Game.sodaSlushieMakerUnlocked);
			Assert.NotNull(Fresh.Find<GoalPopup>());
		}
	}

	[Fact]
	public void EatingScreenRecordsItsMakerAsCompleted()
	{
		using (Fresh f = new Fresh())
		{
			f.Go("wait 8", "click MainScreen.PlayButtonClicked", "wait 1", "click BoothItem.ItemClicked 3", "wait 1");
			Assert.Equal("Icecream_Maker", Application.loadedLevelName);
			Game.isSodaSlushieCompleted = 1;
			Game.isColdCandyRocksCompleted = 1;
			// Puts the index on the second-to-last screen, as if the maker's steps were done,
			// before the eating screen is loaded.
			ScreenManager.instance.currentScreenIndex = ScreenManager.instance.screensPrefabs.Length - 2;
			ScreenManager.instance.LoadEatingScreen();
			f.Go("wait 2");
			// With two other makers already flagged complete, the rate prompt is expected too.
			Assert.Equal(1, Game.isIcecreamCompleted);
			Assert.True(RateItHandler.isShown);
		}
	}
}
