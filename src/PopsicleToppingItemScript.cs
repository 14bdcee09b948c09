/*
 * Each topping button takes the next shared index on start, shows its numbered sprite, and reports
 * that index when clicked.
 */
using UnityEngine;

public class PopsicleToppingItemScript : MonoBehaviour 
{
	public int itemIndex;
	public UISprite imageSprite;
	
	public static int noOfItemsGenerated = 0;
	
	private void Start () 
	{
		// Indices follow Start order, so the first item gets 0 and shows "PopTop (1)".
		itemIndex = noOfItemsGenerated++;
		ApplySettings();
	}

	public void ApplySettings()
	{
		string spriteToApply = "PopTop ("+(itemIndex + 1)+")";
		imageSprite.spriteName = spriteToApply;
	}
	
	public void ItemClicked()
	{
		AudioManager.Play("buttons");
		PopsicleToppingSelectionScreenScript.instance.ItemClicked(itemIndex);
		// Brings the selection screen back after a 0.2-second delay.
		SelectionScreenScript.instance.Invoke("BringItBack",0.2f);
	}
}
