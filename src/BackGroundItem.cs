/*
 * Shows one background choice in a selection grid, taking its index from a shared static counter
 * on Start and forwarding it to the background selection screen on click.
 */
using UnityEngine;

public class BackGroundItem : MonoBehaviour {

	public int itemIndex;
	public UISprite imageSprite;
	public string imagePath;

	private UILabel mysteryCostLabel;
	public static int noOfItemsGenerated = 0;
	
	private void Start () 
	{
		mysteryCostLabel = gameObject.GetComponentInChildren<UILabel>();
		if(mysteryCostLabel != null)
		{
			mysteryCostLabel.text = Variables.mysteryBackgroundAmount.ToString();
		}
		// Post-increment, so the first item to run Start gets 0 and indices follow Start order.
		itemIndex = noOfItemsGenerated++;
		ApplySettings();
	}

	public void ApplySettings()
	{
		if(itemIndex >= BackGroundSelectionScreenScript.instance.itemsCount)
		{
			imageSprite.spriteName = null;
			return;
		}
		// Sprite names are one-based: index 0 maps to imagePath + "1".
		imageSprite.spriteName = imagePath + (itemIndex + 1);
	}
	public void ItemClicked()
	{
		AudioManager.Play("buttons");
		BackGroundSelectionScreenScript.instance.ItemClicked(itemIndex);
		SelectionScreenScript.instance.Invoke("BringItBack",0.2f);
	}
}
