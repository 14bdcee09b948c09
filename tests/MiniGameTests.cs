using System.Globalization;
using UnityEngine;
using Xunit;

public class MiniGameTests
{
	// The booth map's mini-game booths: 9 snowball fight, 10 ice fishing, 11 penguin bowling, 6 frost the snowman.
	static Fresh Enter(int booth)
	{
		Fresh f = new Fresh();
		f.Go("wait 8", "click MainScreen.PlayButtonClicked", "wait 1", "click BoothItem.ItemClicked " + booth, "wait 2");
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

	static bool Shown(string name) { GameObject go = GameObject.Find(name); return go != null && go.activeInHierarchy; }

	[Fact]
	public void SnowFightRoundSpendsAPlayScoresASwipedHitAndEndsWithAPrize()
	{
		using (Fresh f = Enter(9))
		{
			f.Go("click SnowFightGUIScript.OnTapToStartButtonClicked");
			Assert.Equal("4", SnowFightGUIScript.instance.playsLeft.text);
			Transform kid = Fresh.Find<KidPopUpScript>().transform;
			while (kid.position.y < 2f) f.Go("wait 0.05");
			// The ball reaches the kid's row after a third of a second, 3 units sideways at most.
			float x = Mathf.Clamp(kid.position.x / 3f, -1f, 1f);
			Swipe(f, SnowBallScript.instance.transform, new Vector3(x, Mathf.Sqrt(1f - x * x), 0f));
			f.Go("wait 1");
			Assert.Equal("01", SnowFightGUIScript.instance.scoreText.text);
			f.Go("wait 31");
			Assert.True(SnowFightGUIScript.instance.tapToStartButton.activeSelf);
			Assert.True(SnowFightPrizesScript.instance.gameObject.activeSelf);
			Assert.Equal(1, System.Linq.Enumerable.Sum(Game.snowBallFightPrizesUnlockedStatus));
		}
	}
}
