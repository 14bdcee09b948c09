/*
 * Mug choice in a selection grid: Start claims the next static counter value as its index, names
 * the sprite Mug_ plus index + 1, and a click forwards the index to the mug selection screen.
 */
using UnityEngine;

public class FrozenHotCocoaMugItem : MonoBehaviour {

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
		string spriteToApply = "Mug_" + (itemIndex+1);
		imageSprite.spriteName = spriteToApply;
	}
	public void ItemClicked()
	{
		AudioManager.Play("buttons");
		FrozenHotCocoaMugSelectionScript.instance.ItemClicked(itemIndex);
		SelectionScreenScript.instance.Invoke("BringItBack",0.2f);
	}
}
