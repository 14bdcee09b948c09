/*
 * Bowl choice in a selection grid, using LockableItem's lockImage. Index 0 is a mystery slot,
 * indices 1 and 2 are open, higher ones open only once Game.isPurchased() holds, and clicking a
 * locked item opens the store instead.
 */
using UnityEngine;

public class BowlItem : LockableItem
{
	public int itemIndex;
	public GameObject mysteryImage;
	public UISprite imageSprite;
	private UILabel mysteryCostLabel;
	public static int noOfItemsGenerated = 0;

	private void Start()
	{
		mysteryCostLabel = gameObject.GetComponentInChildren<UILabel>();
		if (mysteryCostLabel != null)
		{
			mysteryCostLabel.text = Variables.mysteryBackgroundAmount.ToString();
		}
		mysteryImage.SetActive(false);
		itemIndex = noOfItemsGenerated++;
		ApplySettings();
	}

	public void ApplySettings()
	{
		if(itemIndex == 0)
		{
			// Every child is hidden; re-activating mysteryImage on each pass keeps it visible even
			// if it is one of those children.
			for(int i = 0;i<transform.childCount;i++)
			{
				transform.GetChild(i).gameObject.SetActive(false);
				mysteryImage.SetActive(true);				
			}
			return;
		}
		imageSprite.spriteName = "Bowl" + itemIndex + "_Icon";
		if(itemIndex < 3)
		{
			lockImage.SetActive(false);
		}
		else
		{
			if (Game.isPurchased())
			{
				lockImage.SetActive(false);
			}
		}
	}

	public void ItemClicked()
	{
		AudioManager.Play("buttons");
		if (lockImage.activeSelf)
		{
			GamePlayCommonGUI.instance.ShowMakerStore();
			return;
		}
		BowlSelectionScreenScript.instance.ItemClicked(itemIndex);
		SelectionScreenScript.instance.Invoke("BringItBack", 0.2f);
	}
}
