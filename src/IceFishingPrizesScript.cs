/*
 * Shows a one-time prize popup after a fish is caught. It collects the indices whose flag in
 * Game.iceFishingPrizesUnlockedStatus is still 0 and picks one at random, or any index once every
 * prize is unlocked. It then sets the sprite and name, marks that index unlocked, and reloads the
 * fishing scene through IceFishingScript.instance when the popup is closed.
 */
using UnityEngine;
using System.Collections;

public class IceFishingPrizesScript : MonoBehaviour {

	public static IceFishingPrizesScript instance;

	public string[] prizeNames;
	ArrayList lockedPrizes;

	public UISprite prizeImage;
	public UILabel prizeName;
	public bool isPrizePopActive;

	void Start ()
	{
		instance=this;

		prizeNames = new string[]{ "Baby Bear","Bear Family","Crabby","Mr Kitty","Fish Tank","Momma Bear","Octo","Papa Bear","Sea Horse","Shark","Star Fish","Toy Worm" };
		isPrizePopActive=false;
		gameObject.SetActive(false);
	}

	internal void ShowPrizePopup ()
	{
		// Stops a second call from picking and unlocking another prize while the popup is still
		// open.
		if(isPrizePopActive)
			return;
		
		isPrizePopActive=true;

		RefreshUnlockesPrizesList();

		int index=GetPrizeIndex();
		// Sprite names are one-based, so index 0 shows sprite "P1".
		prizeImage.spriteName="P" + (index+1);
		prizeName.text=prizeNames[index];
		AudioManager.Play("celebration");
		gameObject.SetActive(true);
		Game.iceFishingPrizesUnlockedStatus[index]=1;
		Game.SaveGameSettings();
	}

	public void HidePrizePopup ()
	{
		isPrizePopActive=false;
		gameObject.SetActive(false);
		IceFishingScript.instance.RestartGame();
	}

	int GetPrizeIndex ()
	{
		if(lockedPrizes.Count > 0)
		{
			return (int)lockedPrizes[Random.Range(0,lockedPrizes.Count)];
		}
		else
		{
			// Once nothing is locked, a random already-owned prize is shown again.
			return Random.Range(0,Game.iceFishingPrizesUnlockedStatus.Length);
		}
	}

	void RefreshUnlockesPrizesList ()
	{
		// Rebuilt on every popup so prizes unlocked since the last one are left out.
		lockedPrizes=new ArrayList();
		
		for(int i=0;i<Game.iceFishingPrizesUnlockedStatus.Length;i++)
		{
			if(Game.iceFishingPrizesUnlockedStatus[i]==0)
			{
				lockedPrizes.Add(i);	
			}
		}
	}
}
