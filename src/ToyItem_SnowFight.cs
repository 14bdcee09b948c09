/*
 * Fills one snowball fight prize slot from the unlock table. A prize with status 0 shows the
 * mystery image and the label Mystery. Any other status shows sprite P plus index+1 and its name
 * from SnowFightPrizesScript.
 */
using UnityEngine;

public class ToyItem_SnowFight : MonoBehaviour
{
	public static int noOfItemsGenerated = 0;
	public int itemIndex;
	
	public GameObject mysteryImage;
	public UISprite imageSprite;
	public GameObject rack;
	
	public UILabel prizeName;
	
	void Start ()
	{
		rack.SetActive(false);
		
		itemIndex = noOfItemsGenerated++;
		ApplySettings();
	}
	
	public void ApplySettings()
	{
		if(Game.snowBallFightPrizesUnlockedStatus[itemIndex] == 0)
		{
			mysteryImage.SetActive(true);
			
			imageSprite.spriteName = null;
			prizeName.text = "Mystery";
		}
		else
		{
			mysteryImage.SetActive(false);
			
			imageSprite.spriteName = "P" + (itemIndex + 1);
			prizeName.text = SnowFightPrizesScript.instance.prizeNames[itemIndex];
		}
		
		// The rack is hidden in Start and shown only on every third slot: indices 0, 3 and 6 get
		// it, but index 7 does not.
		if(itemIndex%3 == 0)
		{
			rack.SetActive(true);
		}
	}
}
