/*
 * Sets up one topping button. It shows the mystery topping price in a child label if there is one,
 * takes the next index from a shared counter and picks a sprite named imagePath plus index+1. A
 * click forwards the index to ToppingsSelectionScreenScript and schedules BringItBack.
 */
using UnityEngine;

public class ToppingItem : MonoBehaviour
{
	public static int noOfItemsGenerated = 0;
	
	public int itemIndex;
	
	public UISprite imageSprite;
	public string imagePath;
	
	UILabel mysteryCostLabel;
	
	void Start()
	{
		mysteryCostLabel = gameObject.GetComponentInChildren<UILabel>();
		
		if(mysteryCostLabel != null)
		{
			mysteryCostLabel.text = Variables.mysteryToppingAmount.ToString();
		}

		itemIndex = noOfItemsGenerated++;
		ApplySettings();
	}
	
	public void ApplySettings()
	{
		
		// Buttons past the screen's itemsCount get no sprite. With itemsCount 10, index 10 is
		// blanked while index 9 shows imagePath followed by 10.
		if(itemIndex >= ToppingsSelectionScreenScript.instance.itemsCount)
		{
			imageSprite.spriteName = null;
			return;
		}
		
		imageSprite.spriteName = imagePath + (itemIndex + 1);
	}
	
	public void ItemClicked()
	{
		AudioManager.Play("buttons");
		ToppingsSelectionScreenScript.instance.ItemClicked(itemIndex);
		SelectionScreenScript.instance.Invoke("BringItBack",.2f);
	}
}
