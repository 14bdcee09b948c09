/*
 * Cup choice in a selection grid: Start claims the next static counter value as its index and
 * names the sprite from it, so index 0 shows "FYC (1)"; a click forwards the index to the cup
 * selection screen.
 */
using UnityEngine;

public class FrozenYoghurtCupItem : MonoBehaviour {

	public int itemIndex;
	public UISprite imageSprite;
	public static int noOfItemsGenerated = 0;
	
	private void Start () 
	{
		itemIndex = noOfItemsGenerated++;
		ApplySettings();
	}

	public void ApplySettings()
	{
		imageSprite.spriteName = "FYC ("+(itemIndex+1)+")";
	}
	public void ItemClicked()
	{
		AudioManager.Play("buttons");
		FrozenYoghurtCupSelectionScreenScript.instance.ItemClicked(itemIndex);
		SelectionScreenScript.instance.Invoke("BringItBack",0.2f);
	}
}
