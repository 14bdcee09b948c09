/*
 * Mould choice in a selection grid: Start claims the next static counter value as its index and
 * shows sprite "PopShape (n)" with n = index + 1; a click forwards the index to the mould
 * selection screen.
 */
using UnityEngine;

public class PopsicleMouldItem : MonoBehaviour 
{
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
        imageSprite.spriteName = "PopShape ("+(itemIndex+1)+")";
	}
	
	public void ItemClicked()
	{
		AudioManager.Play("buttons");
		PopsicleMouldSelectionScreenScript.instance.ItemClicked(itemIndex);
		SelectionScreenScript.instance.Invoke("BringItBack",0.2f);
	}
}
