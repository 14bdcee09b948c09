/*
 * Shows a prize popup after a bowling hit. It picks a still-locked prize at random, shows its
 * sprite and name, marks it unlocked in the shared Game status array and saves. BowlingScript
 * opens it through the static instance with a delayed Invoke, and closing it reloads the level.
 * isPrizePopActive blocks a second popup while one is open.
 */
using UnityEngine;
using System.Collections;

public class BowlingPrizesScript : MonoBehaviour {

	public static BowlingPrizesScript instance;
	
	//array to store the names of prizes
	public string[] prizeNames;

	//Arraylist for locked prizes
	private ArrayList lockedPrizes;

	public UISprite prizeImage; 
	public UILabel prizeName; 

	public bool isPrizePopActive;

	//Use this initialization
	void Start () {
		instance=this;

		//poppulate the string array with the sprite names
		prizeNames=new string[]{"Bear","Big O Bear","Chatter Teeth","Ducky","Flashlights","FlowerWindmill","Glitter Baton",
			"Penguin","Snow Glasses","Trophy","Wrigglers","Yo Yo"};

		isPrizePopActive=false;
		// Hidden at the end of Start so instance is set first, which means the object has to begin
		// active in the scene.
		gameObject.SetActive(false);
	}

	internal void ShowPrizePopup() {
		if(isPrizePopActive)
			return;

		isPrizePopActive=true;
		RefreshUnlockesPrizesList();
		int prizeIndex=GetPrizeIndex();
		// Sprite names are one-based, so index 0 shows sprite P1; prizeNames is indexed by the
		// same status-array position.
		prizeImage.spriteName="P"+(prizeIndex+1);
		prizeName.text=prizeNames[prizeIndex];
		AudioManager.Play("celebration");
		gameObject.SetActive (true);
		// Stored before saving, so the next popup draws only from the prizes still at 0.
		Game.bowlingPrizesUnlockedStatus[prizeIndex]=1;
		Game.SaveGameSettings();
	}

	public void HidePrizePopup() {
		isPrizePopActive=false;
		BowlingScript.instance.ResetLevel();
		gameObject.SetActive(false);
	}

	//Returns index of prize
	private int GetPrizeIndex() {
		if(lockedPrizes.Count>0)
			return (int)lockedPrizes[Random.Range(0,lockedPrizes.Count)];
		// Once every prize is unlocked any prize can repeat; Range's integer upper bound is
		// exclusive.
		return Random.Range(0,Game.bowlingPrizesUnlockedStatus.Length);
	}

	//Builds list of locked prizes
	private void RefreshUnlockesPrizesList() {
		lockedPrizes=new ArrayList();
		for(int i=0; i< Game.bowlingPrizesUnlockedStatus.Length ; i++) {
			if(Game.bowlingPrizesUnlockedStatus[i]==0) {
				lockedPrizes.Add(i);
			}
		}
	}
}
