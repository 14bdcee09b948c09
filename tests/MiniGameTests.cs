using System.Globalization;
using UnityEngine;
using Xunit;

public class MiniGameTests
{
	// The booth map's mini-game booths: 9 snowball fight, 10 ice fishing, 11 penguin bowling, 6 frost the snowman.
	// The settings to play with are set on the booth map, after the saved ones are loaded.
	static Fresh Enter(int booth, System.Action settings = null)
	{
		Fresh f = new Fresh();
		Random.seed = 1; // the kids, the fish and the cloud move alike on every run
		f.Go("wait 8", "click MainScreen.PlayButtonClicked", "wait 1");
		if (settings != null) settings();
		f.Go("click BoothItem.ItemClicked " + booth, "wait 2");
		return f;
	}

	static string At(Vector3 world)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(world);
		return s.x.ToString(CultureInfo.InvariantCulture) + " " + s.y.ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>A quick swipe from the object along the world direction.</summary>
	static void Swipe(Fresh f, Transform from, Vector3 direction)
	{
		f.Go("mouse down " + At(from.position), "mouse up " + At(from.position + direction * 3));
	}

	// The two locked games are entered as bought (the maker store's purchase refresh is not this area's).
	static void Bought() { Game.iceFishingUnlocked = Game.frostTheSnowmanUnlocked = 1; }

	/// <summary>Tap to Start, then a swipe of the ball after its rise: straight up the alley, or aside.</summary>
	static void Bowl(Fresh f, float aside)
	{
		f.Go("click PenguinBowlingGUIScript.OnTapToStartButtonClicked", "wait 0.6");
		Swipe(f, BowlingScript.instance.transform, new Vector3(aside, 1, 0).normalized);
		f.Go("wait 2.5");
	}

	/// <summary>Waits for the ball to be back at its start and the kid up, then swipes the ball in line with the kid.</summary>
	static void ThrowAtKid(Fresh f)
	{
		while (!SnowBallScript.instance.ball.isKinematic) f.Go("wait 0.05");
		f.Go("wait 0.6");
		Transform kid = Fresh.Find<KidPopUpScript>().transform;
		while (kid.position.y < 2f) f.Go("wait 0.05");
		// The ball reaches the kid's row after a third of a second, 3 units sideways at most.
		float x = Mathf.Clamp(kid.position.x / 3f, -1f, 1f);
		Swipe(f, SnowBallScript.instance.transform, new Vector3(x, Mathf.Sqrt(1f - x * x), 0f));
		f.Go("wait 1");
	}

	[Fact]
	public void SnowFightRoundSpendsAPlayScoresEachSwipedHitAndEndsWithAPrizeOnlyForItsOwnHits()
	{
		using (Fresh f = Enter(9))
		{
			f.Go("click SnowFightGUIScript.OnTapToStartButtonClicked");
			Assert.Equal("4", SnowFightGUIScript.instance.playsLeft.text);
			ThrowAtKid(f);
			Assert.Equal("01", SnowFightGUIScript.instance.scoreText.text);
			// After the hit the kid keeps one cycle: each time it comes up, it stays up for over a second.
			Transform kid = Fresh.Find<KidPopUpScript>().transform;
			float up = -1;
			for (int i = 0; i < 160; i++)
			{
				f.Go("wait 0.05");
				if (kid.position.y >= 2f && up < 0) up = Time.time;
				if (kid.position.y < 2f && up >= 0) { Assert.True(Time.time - up > 1f); up = -1; }
			}
			ThrowAtKid(f);
			Assert.Equal("02", SnowFightGUIScript.instance.scoreText.text);
			f.Go("wait 31");
			Assert.True(SnowFightGUIScript.instance.tapToStartButton.activeSelf);
			Assert.True(SnowFightPrizesScript.instance.gameObject.activeSelf);
			Assert.Equal(1, System.Linq.Enumerable.Sum(PlayerPrefsX.GetIntArray("SnowBall Fight Prizes UnlockedStatus", 0, 12)));

			// A round with no throw scores nothing and wins nothing.
			f.Go("click SnowFightPrizesScript.HidePrizePopup", "click SnowFightGUIScript.OnTapToStartButtonClicked");
			Assert.Equal("00", SnowFightGUIScript.instance.scoreText.text);
			f.Go("wait 32");
			Assert.True(SnowFightGUIScript.instance.tapToStartButton.activeSelf);
			Assert.False(SnowFightPrizesScript.instance.gameObject.activeSelf);
			Assert.Equal(0, SnowBallScript.instance.score);
			Assert.Equal(1, System.Linq.Enumerable.Sum(Game.snowBallFightPrizesUnlockedStatus));
		}
	}

	[Fact]
	public void SnowFightToyScreenPausesOnlyARoundWhichThenGoesOnAtItsOwnPace()
	{
		using (Fresh f = Enter(9))
		{
			SnowFightGUIScript gui = SnowFightGUIScript.instance;
			string time = gui.timerText.text;
			// Before a round, the toy screen starts nothing.
			f.Go("click SnowFightGUIScript.OnMyToysButtonClicked", "click SnowFightGUIScript.OnMyToysCloseButtonClicked", "wait 2");
			Assert.Equal(time, gui.timerText.text);
			Assert.Equal(Game.GameState.Start, Game.gameState);

			// A glance within a second keeps one countdown; a longer look hides Start again on closing,
			// and the kid comes up again.
			f.Go("click SnowFightGUIScript.OnTapToStartButtonClicked", "wait 0.3", "click SnowFightGUIScript.OnMyToysButtonClicked",
				"wait 0.4", "click SnowFightGUIScript.OnMyToysCloseButtonClicked", "wait 9");
			Assert.Equal("21", gui.timerText.text);
			f.Go("click SnowFightGUIScript.OnMyToysButtonClicked", "wait 6", "click SnowFightGUIScript.OnMyToysCloseButtonClicked");
			Assert.False(gui.tapToStartButton.activeSelf);
			Transform kid = Fresh.Find<KidPopUpScript>().transform;
			for (int i = 0; i < 100 && kid.position.y < 2f; i++) f.Go("wait 0.05");
			Assert.True(kid.position.y >= 2f);

			// After the round, the toy screen leaves it finished.
			f.Go("wait 25", "click SnowFightGUIScript.OnMyToysButtonClicked", "click SnowFightGUIScript.OnMyToysCloseButtonClicked", "wait 2");
			Assert.Equal(Game.GameState.Finish, Game.gameState);
			Assert.True(gui.tapToStartButton.activeSelf);
		}
	}

	[Fact]
	public void FrostTheSnowmanMeltingEndsEachRoundAndSurvivingUnderTheCloudSavesAPrize()
	{
		using (Fresh f = Enter(6, Bought))
		{
			Transform snowman = SnowManScript.instance.transform, cloud = GameObject.Find("Cloud").transform;
			// Tilting away from the cloud (back past it when cornered) melts the snowman, which ends the round
			// at the next second, without a prize.
			System.Action melt = () =>
			{
				float tilt = cloud.position.x > snowman.position.x ? 0.5f : -0.5f;
				f.Go("click SnowmanGUIScript.OnTapToStartButtonClicked");
				for (int i = 0; i < 250 && !SnowManScript.instance.snowmanMelted; i++)
				{
					if (Mathf.Abs(snowman.position.x) > 6f && Mathf.Abs(cloud.position.x - snowman.position.x) < 3f && tilt * snowman.position.x < 0) tilt = -tilt;
					f.Go("tilt " + tilt.ToString(CultureInfo.InvariantCulture) + " 0 0", "wait 0.1");
				}
				f.Go("tilt 0 0 0", "wait 1.1");
				Assert.True(SnowManScript.instance.snowmanMelted);
				Assert.Equal(Game.GameState.Finish, Game.gameState);
				Assert.True(SnowmanGUIScript.instance.tapToStartButton.activeSelf);
				Assert.False(SnowmanFrostingPrizesScript.instance.gameObject.activeSelf);
			};
			// Before a round, the toy screen starts nothing.
			f.Go("click SnowmanGUIScript.OnMyToysButtonClicked", "click SnowmanGUIScript.OnMyToysCloseButtonClicked", "wait 2");
			Assert.Equal(Game.GameState.Start, Game.gameState);
			melt();
			melt();

			// Taps that keep it under the cloud for the 30 s round.
			f.Go("click SnowmanGUIScript.OnTapToStartButtonClicked");
			for (int i = 0; i < 320; i++)
				f.Go("mouse down " + At(new Vector3(cloud.position.x, snowman.position.y, 0)), "mouse up " + At(cloud.position), "wait 0.07");
			Assert.False(SnowManScript.instance.snowmanMelted);
			Assert.True(SnowmanFrostingPrizesScript.instance.gameObject.activeSelf);
			Assert.Equal(1, System.Linq.Enumerable.Sum(PlayerPrefsX.GetIntArray("Snowman Frosting Prizes UnlockedStatus", 0, 12)));
		}
	}

	[Fact]
	public void IceFishingCatchesAFishForALockedPrizeAndAnObstacleRestarts()
	{
		using (Fresh f = Enter(10, Bought))
		{
			Assert.False(IceFishingGUIScript.instance.playsLeftBlock.activeSelf);
			f.Go("click IceFishingGUIScript.OnTapToStartButtonClicked", "wait 0.6");
			Transform fish = Fresh.Find<RandomFishScript>().transform;
			while (Mathf.Abs(fish.position.x) > 0.4f) f.Go("wait 0.05");
			// Holding lowers the line until the hook takes the fish; releasing reels it in.
			f.Go("mouse down 100 700");
			for (int i = 0; i < 60 && fish.parent == null; i++) f.Go("wait 0.05");
			f.Go("mouse up 100 700", "wait 2.5");
			Assert.True(IceFishingPrizesScript.instance.gameObject.activeSelf);
			Assert.Equal(1, System.Linq.Enumerable.Sum(PlayerPrefsX.GetIntArray("Ice Fishing Prizes UnlockedStatus", 0, 12)));

			f.Go("click IceFishingPrizesScript.HidePrizePopup", "wait 1", "click IceFishingGUIScript.OnTapToStartButtonClicked", "wait 0.6");
			fish = Fresh.Find<RandomFishScript>().transform;
			while (Mathf.Abs(fish.position.x) < 2.3f) f.Go("wait 0.05");
			f.Go("mouse down 100 700", "wait 2", "mouse up 100 700");
			Assert.Equal("Hook", GameObject.FindWithTag("IF_Obstacles").transform.parent.name);
			f.Go("wait 1.5");
			Assert.True(IceFishingGUIScript.instance.tapToStartButton.activeSelf);
			Assert.Equal(1, System.Linq.Enumerable.Sum(Game.iceFishingPrizesUnlockedStatus));

			// Given room across, the obstacle drifts from where it is, inside its bounds.
			RandomSpaceMovement drift = Fresh.Find<RandomSpaceMovement>();
			drift.minX = -2;
			drift.maxX = 2;
			drift.translateSpeed = 1;
			f.Go("click IceFishingGUIScript.OnTapToStartButtonClicked");
			for (int i = 0; i < 20; i++)
			{
				f.Go("wait 0.05");
				Assert.InRange(drift.transform.position.x, -1.5f, 1.5f);
			}
			Assert.NotEqual(0f, drift.transform.position.x);
		}
	}

	[Fact]
	public void BowlingSpendsAPlayAndAPinHitShowsItsPrizeWhileAMissRestarts()
	{
		using (Fresh f = Enter(11))
		{
			Bowl(f, 0);
			Assert.Equal("9", PenguinBowlingGUIScript.instance.playsLeft.text);
			Assert.True(BowlingPrizesScript.instance.gameObject.activeSelf);
			int prize = System.Array.IndexOf(Game.bowlingPrizesUnlockedStatus, 1);
			Assert.Equal(BowlingPrizesScript.instance.prizeNames[prize], BowlingPrizesScript.instance.prizeName.text);
			f.Go("click BowlingPrizesScript.HidePrizePopup", "wait 1");
			Assert.True(PenguinBowlingGUIScript.instance.tapToStartButton.activeSelf);

			Bowl(f, 1);
			Assert.True(PenguinBowlingGUIScript.instance.tapToStartButton.activeSelf);
			Assert.Equal("8", PenguinBowlingGUIScript.instance.playsLeft.text);
			Assert.False(BowlingPrizesScript.instance.gameObject.activeSelf);
			Assert.Equal(1, System.Linq.Enumerable.Sum(Game.bowlingPrizesUnlockedStatus));
		}
	}

	[Fact]
	public void GetMorePlaysIsRefusedWithoutEnoughCoinsAndElseBuysPlaysAndStarts()
	{
		using (Fresh f = Enter(11, () => { Game.bowlingPlaysLeft = 0; Game.noOfCoinsLeft = 4; }))
		{
			PenguinBowlingGUIScript gui = PenguinBowlingGUIScript.instance;
			f.Go("click PenguinBowlingGUIScript.OnTapToStartButtonClicked");
			Assert.Equal("0", gui.playsLeft.text);
			Assert.True(gui.tapToStartButton.activeSelf);
			Assert.True(gui.getMorePlaysButton.GetComponent<TweenScale>().enabled);
			// Short of coins, the player is offered a video, which rewards 5 coins.
			Assert.Equal(9, Game.noOfCoinsLeft);

			f.Go("alert OK", "click PenguinBowlingGUIScript.OnGetMorePlaysButtonClicked");
			Assert.Equal("4", gui.totalGameCoinsAmount.text);
			Assert.Equal("7", gui.playsLeft.text);
			Assert.False(gui.tapToStartButton.activeSelf);
			Assert.Equal(4, PlayerPrefs.GetInt("Coins Left"));
			Assert.Equal(7, PlayerPrefs.GetInt("Penguin Bowling Plays Left"));
		}
	}

	[Fact]
	public void MyToysShowsTheTwelvePrizesByNameOrAsMysteryAndClosesBackToTheGame()
	{
		using (Fresh f = Enter(11, () => Game.bowlingPrizesUnlockedStatus[2] = 1))
		{
			f.Go("click PenguinBowlingGUIScript.OnMyToysButtonClicked", "wait 0.5");
			string shelf = GameHost.Screen();
			Assert.Equal(12, Object.FindObjectsOfType<ToyItem_Bowling>().Length);
			Assert.Contains("prizeName [label \"Chatter Teeth\"]", shelf);
			Assert.Equal(11, shelf.Split("[label \"Mystery\"]").Length - 1);
			f.Go("click PenguinBowlingGUIScript.OnMyToysCloseButtonClicked", "wait 0.5");
			Assert.Empty(Object.FindObjectsOfType<ToyItem_Bowling>());
			Assert.False(PenguinBowlingGUIScript.instance.toyCollectionScreen.activeSelf);
			Assert.True(PenguinBowlingGUIScript.instance.tapToStartButton.activeSelf);
		}
	}

	[Fact]
	public void HomeReturnsToTheBoothMapAndPlaysAndPrizesAreThereOnTheNextStart()
	{
		using (Fresh f = Enter(11))
		{
			Bowl(f, 0);
			// The prize is saved as soon as it is won.
			Assert.Equal(1, System.Linq.Enumerable.Sum(PlayerPrefsX.GetIntArray("Bowling Prizes UnlockedStatus", 0, 12)));
			f.Go("click PenguinBowlingGUIScript.OnHomeButtonClicked", "wait 2");
			Assert.True(BoothSelectionScreen.instance.gameObject.activeInHierarchy);
			f.Go("quit");

			Game.bowlingPlaysLeft = 10;
			Game.bowlingPrizesUnlockedStatus = new int[12];
			f.Host = new GameHost(f.Data, f.Log);
			f.Go("wait 8");
			Assert.Equal(9, Game.bowlingPlaysLeft);
			Assert.Equal(1, System.Linq.Enumerable.Sum(Game.bowlingPrizesUnlockedStatus));
		}
	}
}
