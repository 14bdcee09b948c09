/*
 * Shows one drawing choice in a selection grid, taking its index from a shared static counter on
 * Start, naming its one-based sprite from imagePath, and forwarding the index to the drawing
 * selection screen on click.
 */
using UnityEngine;

public class DrawOnItem : MonoBehaviour {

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
			mysteryCostLabel.text = Variables.mysteryDrawingAmount.ToString();
		}
		// Post-increment, so the first item to run Start gets 0.
		itemIndex = noOfItemsGenerated++;
		ApplySettings();
	}

	public void ApplySettings()
	{
		print(itemIndex);
		if(itemIndex >= DrawOnSelectionScreenScript.instance.itemsCount)
		{
			imageSprite.spriteName = null;
			return;
		}
		imageSprite.spriteName = imagePath + (itemIndex + 1);
	}
	public void ItemClicked()
	{
		AudioManager.Play("buttons");
		DrawOnSelectionScreenScript.instance.ItemClicked(itemIndex);
		SelectionScreenScript.instance.Invoke("BringItBack", 0.2f);
	}
}
