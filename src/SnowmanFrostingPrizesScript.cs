/*
 * Shows a prize popup. It picks a random prize still locked in
 * Game.snowmanFrostingPrizesUnlockedStatus, or any prize once all are unlocked. It then shows that
 * prize's sprite and name, marks it unlocked and saves.
 */
using UnityEngine;
using System.Collections;

public class SnowmanFrostingPrizesScript : MonoBehaviour {
	public string[] prizeNames;
	ArrayList lockedPrizes;
	public UISprite prizeImage;
	public UILabel prizeName;
	public bool isPrizePopActive;
	
	public static SnowmanFrostingPrizesScript instance;
	
	void Start () {
		instance = this;
		// Replaces any names set in the inspector; index i pairs with sprite "P" + (i + 1), so
		// index 0 goes with "P1".
		prizeNames = new string[]{"Dino", "Gold Medal", "Mammoth", "Moustache", "Rex", "Sabertooth", "Snow Cloud", "Snow Globe", "Snow Magnet", "Snow Man", "Stegosaurus", "Triceratops"};
		
		isPrizePopActive = false;
		gameObject.SetActive(false);
	}
	
	internal void ShowPrizePopup(){
		// Ignores repeat calls until HidePrizePopup clears the flag.
		if(isPrizePopActive) return;
		
		isPrizePopActive = true;
		
		RefreshUnlockesPrizesList();
		
		int prizeIndex = GetPrizeIndex();
		
		prizeImage.spriteName = "P" + (prizeIndex + 1).ToString();
		prizeName.text = prizeNames[prizeIndex];
		
		AudioManager.Play("celebration");
			
		gameObject.SetActive(true);
		Game.snowmanFrostingPrizesUnlockedStatus[prizeIndex] = 1;
		Game.SaveGameSettings();
	}
	
	public void HidePrizePopup(){
		isPrizePopActive = false;
		
		gameObject.SetActive(false);
	}
	
	private int GetPrizeIndex(){
		if(lockedPrizes.Count > 0)
			return (int)lockedPrizes[Random.Range(0, lockedPrizes.Count)];
		// Fallback when every prize is unlocked, so a prize may repeat.
		return Random.Range(0, Game.snowmanFrostingPrizesUnlockedStatus.Length);
	}
	
	private void RefreshUnlockesPrizesList(){
		lockedPrizes = new ArrayList();
		for(int itemIndex = 0; itemIndex < Game.snowmanFrostingPrizesUnlockedStatus.Length; itemIndex++)
			if(Game.snowmanFrostingPrizesUnlockedStatus[itemIndex] == 0) lockedPrizes.Add(itemIndex);
	}
}
