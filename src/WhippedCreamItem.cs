/*
 * Assigns each whipped cream button the next shared index and shows the sprite Cream_ plus
 * index+1, so index 2 shows Cream_3. A click passes the index to WhippedCreamSelectionScreenScript
 * and schedules BringItBack after 0.2 seconds.
 */
using UnityEngine;

public class WhippedCreamItem : MonoBehaviour
{
	public static int noOfItemsGenerated = 0;
	
	public int itemIndex;
	public UISprite imageSprite;
	
	void Start ()
	{
		itemIndex = noOfItemsGenerated++;
		ApplySettings();
	}
	
	public void ApplySettings()
	{
		string imagePath = "Cream_"+ (itemIndex + 1);
		imageSprite.spriteName = imagePath;
	}
	
	public void ItemClicked()
	{
		AudioManager.Play("buttons");
		WhippedCreamSelectionScreenScript.instance.ItemClicked(itemIndex);
		SelectionScreenScript.instance.Invoke("BringItBack",.2f);
	}
}
