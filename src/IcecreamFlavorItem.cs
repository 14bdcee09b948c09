/*
 * Ice cream flavor choice in a selection grid: Start fills any child label with the mystery flavor
 * price, claims the next static counter value as its index and shows sprite IceFlavorIcon_ plus
 * index + 1; a click forwards the index to the ice cream flavor screen.
 */
using UnityEngine;

public class IcecreamFlavorItem : MonoBehaviour {

	public int itemIndex;
	public UISprite colorSprite;
	private UILabel mysteryCostLabel;
	public static int noOfItemsGenerated = 0;
	
	private void Start () 
	{
		mysteryCostLabel = gameObject.GetComponentInChildren<UILabel>();
		if(mysteryCostLabel != null)
		{
			mysteryCostLabel.text = Variables.mysteryFlavorAmount.ToString();
		}
		itemIndex = noOfItemsGenerated++;
		ApplySettings();
	}

	public void ApplySettings()
	{
		colorSprite.spriteName = "IceFlavorIcon_" + (itemIndex+1);
	}
	public void ItemClicked()
	{
		AudioManager.Play("buttons");
		IcecreamFlavorSelectionScreenScript.instance.ItemClicked(itemIndex);
		SelectionScreenScript.instance.Invoke("BringItBack",0.2f);
	}
}
