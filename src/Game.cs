/*
 * Holds the game's global state in static fields: the current game type, coin balance, purchase
 * flags, mini-game play counters, completion flags and prize arrays, all persisted through
 * PlayerPrefs. SaveGameSettings writes nothing until LoadGameSettings or Reset has set the loaded
 * flag, so loading has to come first. The coin balance setter reports each decrease as a spend
 * event, grouped by whether the current game type is a maker or a mini-game. Purchase checks and
 * text helpers read the same static fields that GlobalObject's purchase handlers write.
 */
using UnityEngine;
using System.Collections.Generic;

public class Game : MonoBehaviour
{
	public enum GameState
	{
		None,
		Start,
		Playing,
		Pause,
		GameOver,
		Finish
	}

	/// <summary>
	/// When true, InAppBridge grants a product at once through GlobalObject.PurchaseSuccessfulID
	/// instead of starting a store purchase.
	/// </summary>
	public static bool isTestIAPEnabled = false;
	public static bool isStarting = true;
	/// <summary>
	/// Read by the coin setter to pick the analytics category, and by isPurchased() and
	/// GetCurrentGameName() when no type is passed.
	/// </summary>
	public static GameType gameType = GameType.FrozenYoghurtMaker;
	public static GameState gameState;

	/// <summary>
	/// -1 marks a balance not yet set; the setter skips spend logging while it holds this value, so
	/// the first assignment of the saved balance is not reported as spending.
	/// </summary>
	private static int _noOfCoinsLeft = -1;
	public static int noOfCoinsLeft // current number of coins left
	{
		get { return _noOfCoinsLeft; }
		set
		{
			// Only decreases are logged, with the difference as the spent amount: going from 25 to
			// 20 logs "Spent" with "5". Increases, and decreases under a game type in neither
			// list, are stored without logging.
			if (_noOfCoinsLeft != -1 && value < _noOfCoinsLeft)
			{
				if (gameType == GameType.FrozenYoghurtMaker || gameType == GameType.IcecreamMaker || gameType == GameType.SodaSlushieMaker || gameType == GameType.ColdCandyRocksMaker || gameType == GameType.PopsiclesMaker || gameType == GameType.FrozenHotCocoaMaker)
					TTCommon.LogEvent("Makers_EconomySpent", false, new string[] { "Spent", (_noOfCoinsLeft - value).ToString() });
				else if (gameType == GameType.IceFishing || gameType == GameType.SnowBallFight || gameType == GameType.PenguinBowling || gameType == GameType.FrostTheSnowman)
					TTCommon.LogEvent("MiniGames_EconomySpent", false, new string[] { "Spent", (_noOfCoinsLeft - value).ToString() });
			}
			_noOfCoinsLeft = value;
		}
	}
	public static int[] playerUnlockedStatus; // 0 = flavors are locked, 1 = flavors are unlocked (must be serialized)
	/// <summary>
	/// Purchase flags use 1 for owned and 0 otherwise; isPurchased and IsEverythingPurchased
	/// compare against 1 exactly.
	/// </summary>
	public static int allUnlocked = 0;
	public static int frozenYoghurtMakerUnlocked = 0;
	public static int icecreamMakerUnlocked = 0;
	public static int sodaSlushieMakerUnlocked = 0;
	public static int coldCandyRocksMakerUnlocked = 0;
	public static int frozenHotCocoaMakerUnlocked = 0;
	public static int popsicleMakerUnlocked = 0;
	public static int noAdsUnlocked = 0;
	public static int frostTheSnowmanUnlocked = 0;
	public static int iceFishingUnlocked = 0;

	public static int frostTheSnowManPlaysLeft = 5; // if "noOfCoinsLeft = 0" and "noOfFrostSnowManPlaysLeft>0" then play game
	public static int iceFishingPlaysLeft = 10;
	public static int bowlingPlaysLeft = 10;
	public static int snowFightPlaysLeft = 5;
	public static bool isPrizePopupActive = false;

	public static bool isHomeButtonClicked = false; // to diffrentiate between which popup is loaded on GameOver (back button or home button)

	public static int selectedMarshMallowStickIndex = 0;

	// Added to prevent inconsistnecy in order of loading of panel UI and meshes
	public static int currentRenderQueueIndexOffset = 0;

	/// <summary>
	/// Each prize array has 12 slots; LoadGameSettings replaces these instances with the arrays
	/// PlayerPrefsX returns.
	/// </summary>
	public static int[] bowlingPrizesUnlockedStatus = new int[12];
	public static int[] iceFishingPrizesUnlockedStatus = new int[12];
	public static int[] snowBallFightPrizesUnlockedStatus = new int[12];
	public static int[] snowmanFrostingPrizesUnlockedStatus = new int[12];

	public static int isFrozenYogurtCompleted = 0; // congratulation popup will only ONCE for each game if all plays are done (must be serialized)
	public static int isIcecreamCompleted = 0;
	public static int isPopsicleCompleted = 0;
	public static int isHotCocoaCompleted = 0;
	public static int isColdCandyRocksCompleted = 0;
	public static int isSodaSlushieCompleted = 0;

	public static int firstSession = 0;
	/// <summary>
	/// SaveGameSettings does nothing while this is false, so a save before loading cannot overwrite
	/// stored progress with the initial field values, such as a coin balance of -1.
	/// </summary>
	private static bool _wasLoaded = false;

	public static void Reset()
	{
		// Must be set before the SaveGameSettings call at the end, or that call would return
		// without writing.
		_wasLoaded = true;
		// After every key is deleted, only the fields assigned below go back to starting values;
		// others, such as noAdsUnlocked, play counters, completion flags and prize arrays, keep
		// their current values and are written back by SaveGameSettings.
		PlayerPrefs.DeleteAll();
		allUnlocked = 0;
		frozenYoghurtMakerUnlocked = 0;
		icecreamMakerUnlocked = 0;
		sodaSlushieMakerUnlocked = 0;
		coldCandyRocksMakerUnlocked = 0;
		frozenHotCocoaMakerUnlocked = 0;
		popsicleMakerUnlocked = 0;
		frostTheSnowmanUnlocked = 0;
		iceFishingUnlocked = 0;
		// The starting balance is the GameVariablesManager value for Start_CoinsBalance, with 25
		// passed as the default. If the current balance is higher, the setter logs the difference
		// as a spend event.
		noOfCoinsLeft = (int)GameVariablesManager.GetManager().GetValueOrDefault(GameVariableID.Start_CoinsBalance, 25);
		firstSession = 0;
		SaveGameSettings();
	}

	internal static void LoadGameSettings()
	{
		_wasLoaded = true;
		// Each read passes the field's current value as the default, so keys missing on first
		// launch keep the initial values; the coin balance instead falls back to the configured
		// starting balance.
		noOfCoinsLeft = PlayerPrefs.GetInt("Coins Left", (int)GameVariablesManager.GetManager().GetValueOrDefault(GameVariableID.Start_CoinsBalance, 25));
		allUnlocked = PlayerPrefs.GetInt("Unlock All Makers", allUnlocked);
		frozenYoghurtMakerUnlocked = PlayerPrefs.GetInt("FrozenYoghurt Maker", frozenYoghurtMakerUnlocked);
		icecreamMakerUnlocked = PlayerPrefs.GetInt("IceCream Maker", icecreamMakerUnlocked);
		sodaSlushieMakerUnlocked = PlayerPrefs.GetInt("Soda Slushie Maker", sodaSlushieMakerUnlocked);
		coldCandyRocksMakerUnlocked = PlayerPrefs.GetInt("Cold Candy Rocks Maker", coldCandyRocksMakerUnlocked);
		frozenHotCocoaMakerUnlocked = PlayerPrefs.GetInt("Frozen Hot Cocoa Maker", frozenHotCocoaMakerUnlocked);
		popsicleMakerUnlocked = PlayerPrefs.GetInt("Popsicle Maker", popsicleMakerUnlocked);
		firstSession = PlayerPrefs.GetInt("FirstSession", firstSession);
		noAdsUnlocked = PlayerPrefs.GetInt("noAdsUnlocked", noAdsUnlocked);

		isFrozenYogurtCompleted = PlayerPrefs.GetInt("FrozenYogurt Completed", isFrozenYogurtCompleted);
		isIcecreamCompleted = PlayerPrefs.GetInt("Icecream Completed", isIcecreamCompleted);
		isPopsicleCompleted = PlayerPrefs.GetInt("Popsicle Completed", isPopsicleCompleted);
		isHotCocoaCompleted = PlayerPrefs.GetInt("HotCocoa Completed", isHotCocoaCompleted);
		// Key strings must match those in SaveGameSettings exactly, including case such as "Cold
		// Candy rocks Completed", or saved values are not read back.
		isColdCandyRocksCompleted = PlayerPrefs.GetInt("Cold Candy rocks Completed", isColdCandyRocksCompleted);
		isSodaSlushieCompleted = PlayerPrefs.GetInt("Soda Slushie Completed", isSodaSlushieCompleted);

		frostTheSnowmanUnlocked = PlayerPrefs.GetInt("frostTheSnowmanUnlocked", frostTheSnowmanUnlocked);
		iceFishingUnlocked = PlayerPrefs.GetInt("iceFishingUnlocked", iceFishingUnlocked);
		frostTheSnowManPlaysLeft = PlayerPrefs.GetInt("Frost The Snowman Plays Left", frostTheSnowManPlaysLeft);
		iceFishingPlaysLeft = PlayerPrefs.GetInt("Ice Fishing Plays Left", iceFishingPlaysLeft);
		bowlingPlaysLeft = PlayerPrefs.GetInt("Penguin Bowling Plays Left", bowlingPlaysLeft);
		snowFightPlaysLeft = PlayerPrefs.GetInt("Snow Fight Plays Left", snowFightPlaysLeft);
		bowlingPrizesUnlockedStatus = PlayerPrefsX.GetIntArray("Bowling Prizes UnlockedStatus", 0, 12);
		iceFishingPrizesUnlockedStatus = PlayerPrefsX.GetIntArray("Ice Fishing Prizes UnlockedStatus", 0, 12);
		snowmanFrostingPrizesUnlockedStatus = PlayerPrefsX.GetIntArray("Snowman Frosting Prizes UnlockedStatus", 0, 12);
		snowBallFightPrizesUnlockedStatus = PlayerPrefsX.GetIntArray("SnowBall Fight Prizes UnlockedStatus", 0, 12);

		// Saving right after loading writes every key, so first-launch defaults become stored
		// values.
		SaveGameSettings();
	}

	internal static void SaveGameSettings()
	{
		if (!_wasLoaded)
			return;

		PlayerPrefs.SetInt("Coins Left", noOfCoinsLeft);

		PlayerPrefs.SetInt("noAdsUnlocked", noAdsUnlocked);
		PlayerPrefs.SetInt("Unlock All Makers", allUnlocked);
		PlayerPrefs.SetInt("FrozenYoghurt Maker", frozenYoghurtMakerUnlocked);
		PlayerPrefs.SetInt("IceCream Maker", icecreamMakerUnlocked);
		PlayerPrefs.SetInt("Soda Slushie Maker", sodaSlushieMakerUnlocked);
		PlayerPrefs.SetInt("Cold Candy Rocks Maker", coldCandyRocksMakerUnlocked);
		PlayerPrefs.SetInt("Frozen Hot Cocoa Maker", frozenHotCocoaMakerUnlocked);
		PlayerPrefs.SetInt("Popsicle Maker", popsicleMakerUnlocked);

		PlayerPrefs.SetInt("FrozenYogurt Completed", isFrozenYogurtCompleted);
		PlayerPrefs.SetInt("Icecream Completed", isIcecreamCompleted);
		PlayerPrefs.SetInt("Popsicle Completed", isPopsicleCompleted);
		PlayerPrefs.SetInt("HotCocoa Completed", isHotCocoaCompleted);
		PlayerPrefs.SetInt("Cold Candy rocks Completed", isColdCandyRocksCompleted);
		PlayerPrefs.SetInt("Soda Slushie Completed", isSodaSlushieCompleted);
		PlayerPrefs.SetInt("frostTheSnowmanUnlocked", frostTheSnowmanUnlocked);
		PlayerPrefs.SetInt("iceFishingUnlocked", iceFishingUnlocked);
		PlayerPrefs.SetInt("Frost The Snowman Plays Left", frostTheSnowManPlaysLeft);
		PlayerPrefs.SetInt("Ice Fishing Plays Left", iceFishingPlaysLeft);
		PlayerPrefs.SetInt("Penguin Bowling Plays Left", bowlingPlaysLeft);
		PlayerPrefs.SetInt("Snow Fight Plays Left", snowFightPlaysLeft);
		PlayerPrefsX.SetIntArray("Bowling Prizes UnlockedStatus", bowlingPrizesUnlockedStatus);
		PlayerPrefsX.SetIntArray("Ice Fishing Prizes UnlockedStatus", iceFishingPrizesUnlockedStatus);
		PlayerPrefsX.SetIntArray("Snowman Frosting Prizes UnlockedStatus", snowmanFrostingPrizesUnlockedStatus);
		PlayerPrefsX.SetIntArray("SnowBall Fight Prizes UnlockedStatus", snowBallFightPrizesUnlockedStatus);
		PlayerPrefs.SetInt("FirstSession", firstSession);
	}


	internal static bool isPurchased()
	{
		return isPurchased(gameType);
	}

	internal static bool isPurchased(GameType type)
	{
		// Either global flag makes every type count as purchased. Otherwise only
		// FrozenHotCocoaMaker, SodaSlushieMaker, FrostTheSnowman and IceFishing have a flag
		// checked; any other type, such as IcecreamMaker, returns false.
		if (allUnlocked == 1)
			return true;
		if (noAdsUnlocked == 1)
			return true;
		if (type == GameType.FrozenHotCocoaMaker && frozenHotCocoaMakerUnlocked == 1)
			return true;
		if (type == GameType.SodaSlushieMaker && sodaSlushieMakerUnlocked == 1)
			return true;
		if (type == GameType.FrostTheSnowman && frostTheSnowmanUnlocked == 1)
			return true;
		if (type == GameType.IceFishing && iceFishingUnlocked == 1)
			return true;

		return false;
	}

	public static bool IsEverythingPurchased()
	{
		// True when allUnlocked is 1, or when all five single purchases (two makers, two
		// mini-games and no-ads) are each 1; the other maker flags play no part.
		if (allUnlocked == 1 || (frostTheSnowmanUnlocked == 1 && sodaSlushieMakerUnlocked == 1
		                         && iceFishingUnlocked == 1 && frozenHotCocoaMakerUnlocked == 1 && noAdsUnlocked == 1))
			return true;

		return false;
	}

	/*
	This method takes a string text and formats it for the maximum number of letters in one line.
	*/
	internal static string GetFormattedString(string missionText, int maxLetterInOneLine)
	{
		string missionTextFormatted = string.Empty;
		int currentCharCount = 0;
		// Words are split on single spaces, and the running count adds only word lengths, not
		// spaces. With maxLetterInOneLine 4 and "a bc def": "a" gives 1, "bc" gives 3 and joins
		// with a space, "def" would give 6, so a break is added and the count restarts at 3,
		// giving "a bc\ndef".
		string[] words = missionText.Split(' ');
		for (int i = 0; i < words.Length; i++)
		{
			currentCharCount = currentCharCount + words[i].Length;

			// A word longer than the limit is never split; if the first word alone exceeds it, the
			// result starts with a line break.
			if (currentCharCount > maxLetterInOneLine)
			{
				missionTextFormatted += "\n";
				currentCharCount = words[i].Length;
			}
			else
			{
				if (i != 0)
					missionTextFormatted += " ";
			}
			missionTextFormatted += words[i];
		}
		return missionTextFormatted;
	}

	internal static string GetCurrentGameName()
	{
		string currentGameName = string.Empty;
		// Types without a case below, such as the mini-games, leave the result as an empty string.
		switch (gameType)
		{
			case GameType.FrozenYoghurtMaker:
				currentGameName = "Frozen_Yoghurt_Maker";
				break;
			case GameType.ColdCandyRocksMaker:
				currentGameName = "Cold_Candy_Rocks_Maker";
				break;
			case GameType.IcecreamMaker:
				currentGameName = "Icecream_Maker";
				break;
			case GameType.PopsiclesMaker:
				currentGameName = "Popsicle_Maker";
				break;
			case GameType.FrozenHotCocoaMaker:
				currentGameName = "Frozen_Hot_Cocoa_Maker";
				break;
			case GameType.SodaSlushieMaker:
				currentGameName = "Soda_Slushie_Maker";
				break;
		}
		return currentGameName;
	}
}
