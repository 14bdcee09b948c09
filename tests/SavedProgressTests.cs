/*
 * Checks that saved progress round-trips through the prefs file, that the validated prefs layer
 * rejects values written around it and keeps permanent keys, and that definitions load from data.
 * Each test builds its own Fresh host and works on static game state, so the order of saving,
 * clearing and reloading inside a test matters.
 */
using System.Linq;
using NormerixUtilityNetwork;
using UnityEngine;
using Xunit;

public class SavedProgressTests
{
	[Fact]
	public void SettingsComeBackFromThePrefsFileAndResetRestoresTheStartingBalance()
	{
		using (Fresh f = new Fresh())
		{
			f.Go("wait 3");
			Game.noOfCoinsLeft = 40;
			Game.iceFishingUnlocked = 1;
			Game.snowFightPlaysLeft = 2;
			Game.bowlingPrizesUnlockedStatus[3] = 1;
			Game.snowmanFrostingPrizesUnlockedStatus[11] = 1;
			Game.SaveGameSettings();
			PlayerPrefs.Save();

			// The fields are set to other values before reloading, so the asserts below pass only
			// if LoadGameSettings reads the saved values back.
			Game.noOfCoinsLeft = 0;
			Game.iceFishingUnlocked = 0;
			Game.snowFightPlaysLeft = 9;
			Game.bowlingPrizesUnlockedStatus = new int[12];
			Game.snowmanFrostingPrizesUnlockedStatus = new int[12];
			PlayerPrefs.Reload();
			Game.LoadGameSettings();

			Assert.Equal(40, Game.noOfCoinsLeft);
			Assert.Equal(1, Game.iceFishingUnlocked);
			Assert.Equal(2, Game.snowFightPlaysLeft);
			Assert.Equal(1, Game.bowlingPrizesUnlockedStatus[3]);
			Assert.Equal(1, Game.snowmanFrostingPrizesUnlockedStatus[11]);
			// Ice fishing prizes were never set, so a load must not leave any stray unlocks in
			// that array.
			Assert.Equal(0, Game.iceFishingPrizesUnlockedStatus.Sum());

			// Reset returns to the starting balance of 25 coins and locks ice fishing again,
			// whatever was loaded.
			Game.Reset();
			Assert.Equal(25, Game.noOfCoinsLeft);
			Assert.Equal(0, Game.iceFishingUnlocked);
		}
	}

	[Fact]
	public void ValPlayerPrefsRejectsTamperedValuesAndKeepsPermanentKeys()
	{
		using (Fresh f = new Fresh(false))
		{
			ValPlayerPrefs.SetInt("Coins", 50);
			ValPlayerPrefs.SetString("Name", "Penguin");
			Assert.Equal(50, ValPlayerPrefs.GetInt("Coins", 0));
			Assert.Equal("Penguin", ValPlayerPrefs.GetString("Name", ""));

			// Writing the same key through EncPlayerPrefs skips ValPlayerPrefs's check, so the
			// validated read ignores 5000 and returns the default 7.
			EncPlayerPrefs.SetInt("Coins", 5000);
			Assert.Equal(7, ValPlayerPrefs.GetInt("Coins", 7));
			// The type is part of the check: an int does not read back as a float.
			ValPlayerPrefs.SetInt("Level", 3);
			Assert.Equal(-1f, ValPlayerPrefs.GetFloat("Level", -1f));

			ValPlayerPrefs.SetInt(ValPlayerPrefs.PermanentKeyPrefix + "Owned", 1);
			ValPlayerPrefs.Save();
			// Only keys with the permanent prefix survive this call, so Name is gone while the
			// prefixed Owned key stays.
			ValPlayerPrefs.DeleteAllExceptPermanentKeys();
			Assert.Equal(1, ValPlayerPrefs.GetInt(ValPlayerPrefs.PermanentKeyPrefix + "Owned", 0));
			Assert.False(ValPlayerPrefs.HasKey("Name"));

			// The permanent file written by Save brings the key back after everything is wiped.
			PlayerPrefs.DeleteAll();
			// After PlayerPrefs.DeleteAll, the prefixed key comes back only from the file that
			// Save wrote.
			ValPlayerPrefs.LoadPermanentEntries();
			ValPlayerPrefs.DeleteAllExceptPermanentKeys();
			Assert.Equal(1, ValPlayerPrefs.GetInt(ValPlayerPrefs.PermanentKeyPrefix + "Owned", 0));

			// A damaged permanent file, read when the class is first used, is logged and skipped.
			System.IO.File.WriteAllText(f.Data + "/PKeyData.bin", "damaged");
			// A fresh collectible AssemblyLoadContext loads the game assembly again, so
			// ValPlayerPrefs starts up anew there and reads the damaged file.
			var firstUse = new System.Runtime.Loader.AssemblyLoadContext("first use", true).LoadFromAssemblyPath(typeof(Game).Assembly.Location);
			Assert.Equal(1, firstUse.GetType("ValPlayerPrefs").GetMethod("GetInt", new[] { typeof(string), typeof(int) }).Invoke(null, new object[] { "PermanentOwned", 0 }));
			Assert.Contains("Permanent entries load failed", f.Log.ToString());
		}
	}

	[Fact]
	public void DefinitionsLoadFromLegacyJson()
	{
		using (Fresh f = new Fresh())
		{
			f.Go("wait 1");
			Assert.True(GameVariablesManager.GetManager().GameVariablesLoaded);
			Assert.True(GoalsManager.GetManager().GoalsLoaded);
			Assert.Equal(5, GameVariablesManager.GetManager().GetValueOrDefault(GameVariableID.Goal_ChallengeReward, 0));
			Assert.Equal(6, GoalsManager.GetManager().GoalChallenges().Count);
			Assert.Single(GoalsManager.GetManager().GoalsFromActionType(GoalActionID.PopsiclesMaker));
		}
	}
}
