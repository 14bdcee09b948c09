/*
 * Game-wide tuning values held in static fields: coin pack sizes, item amounts, the costs and
 * extra-play counts of minigames, timers, and store and policy link strings. They are static and
 * not const, so other code can change them at runtime, and every reader sees the change.
 */
using UnityEngine;

public class Variables : MonoBehaviour {

	public static int coinPack1Amount = 130;
	public static int coinPack2Amount = 350;
	public static int coinPack3Amount = 750;
	public static int coinPack4Amount = 1600;
	public static int coinPack5Amount = 4500;
	public static int coinPack6Amount = 10000;
	
	public static int skipAmount = 2;
	public static int superMixerAmount = 5;
	public static int mysteryChocolateAmount = 3;
	public static int mysteryFlavorAmount = 3;
	
	public static int freezeGunAmount = 5;
	public static int laserKnifeAmount = 5;
	
	public static int mysteryBackgroundAmount = 3;
	public static int mysteryDrawingAmount = 3;
	public static int mysteryToppingAmount = 3;
	public static int mysteryMouldAmount = 3;
	public static int mysteryDecorationAmount = 3;
	
	public static int frostTheSnowmanTime = 30;
	public static int frostTheSnowmanGetMorePlaysCost = 5;
	public static int frostTheSnowmanMorePlaysBoughtCount = 3;
	
	public static int iceFishingGetMorePlaysCost = 3;
	public static int iceFishingMorePlaysBoughtCount = 5;
	
	public static int bowlingGetMorePlaysCost = 5;
	public static int bowlingMorePlaysBoughtCount = 8;
	
	public static int snowFightTime = 30;
	public static int snowFightGetMorePlaysCost = 5;
	public static int snowFightMorePlaysBoughtCount = 8;
	
	public static string privcyPolicyUrl = "http://www.tabtale.com/privacy-policy/";
	
	/// <summary>
	/// boothSelect and defaultBoothSelect are separate arrays with the same contents, so changing
	/// entries in one leaves the other as it was.
	/// </summary>
	public static int[] boothSelect = new int[] {1, 2, 5, 4, 0, 6, 99, 3, 8, 9, 7, 101, 100};
	
	public static int[] defaultBoothSelect = new int[] {1, 2, 5, 4, 0, 6, 99, 3, 8, 9, 7, 101, 100};
	
	public static string appStoreLink = "https://play.google.com/store/apps/details?id=com.selterex.foodmaker";
}
