// The four mini-game levels.
using System;
using System.Linq;
using UnityEngine;

public static partial class Levels
{
	// Each mini-game: its GUI script, its game script and its prizes script.
	static readonly (string level, Type[] scripts)[] miniGames =
	{
		("MiniGame_IceFishing", new[] { typeof(IceFishingGUIScript), typeof(IceFishingScript), typeof(IceFishingPrizesScript) }),
		("MiniGame_SnowFight", new[] { typeof(SnowFightGUIScript), typeof(SnowBallScript), typeof(SnowFightPrizesScript) }),
		("MiniGame_Bowling", new[] { typeof(PenguinBowlingGUIScript), typeof(BowlingScript), typeof(BowlingPrizesScript) }),
		("MiniGame_FrostSnowman", new[] { typeof(SnowmanGUIScript), typeof(SnowManScript), typeof(SnowmanFrostingPrizesScript) }),
	};

	static void RegisterMiniGames()
	{
		foreach (var g in miniGames)
		{
			var game = g;
			UnityPlayer.RegisterLevel(game.level, () => Scene.Compose(new[] { Camera("Main Camera") }.Concat(Roots(game.scripts)).ToArray()));
		}
	}
}
