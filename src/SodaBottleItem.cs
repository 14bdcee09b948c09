/*
 * Gives each soda bottle button a sequential index from a shared counter and shows the sprite
 * Soda_ plus index+1. On click it forwards the index to SodaBottleSelectionScreenScript and
 * schedules BringItBack after 0.2 seconds.
 */
using UnityEngine;

public class SodaBottleItem : MonoBehaviour
{
	public static int noOfItemsGenerated = 0;
	
	public int itemIndex;
	
	public UISprite imageSprite;
	
	void Start()
	{
		// Indices start at 0 only if the shared counter was reset before this set of buttons
		// started.
		itemIndex = noOfItemsGenerated++;
		ApplySettings();
	}
	
	public void ApplySettings()
	{
		imageSprite.spriteName = "Soda_"+ (itemIndex + 1);
	}
	
	public void ItemClicked()
	{
		AudioManager.Play("buttons");
		
		SodaBottleSelectionScreenScript.instance.ItemClicked(itemIndex);
		SelectionScreenScript.instance.Invoke("BringItBack",.2f);
	}
}
