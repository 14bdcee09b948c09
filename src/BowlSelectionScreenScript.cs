/*
 * Tracks which bowl the player picked and signals a listener by method name. Unlike the sibling
 * screens, index 0 is the mystery slot here.
 */
using UnityEngine;
public class BowlSelectionScreenScript : MonoBehaviour
{
	public static BowlSelectionScreenScript instance;
	
	public int currentItemIndex = 1;
	
	public MonoBehaviour scriptToInvokeWhenItemChanged;
	public string methodToInvoke = "OnSelectionChanged";
	
	void Awake()
	{
		instance = this;
	}
	
	void Start ()
	{
		BowlItem.noOfItemsGenerated = 0;
	}
	
	public void ItemClicked()
	{
		ItemClicked(0);
	}
	
	public void ItemClicked (int itemIndex)
	{
		//Mystery clicked
		if(itemIndex == 0)//Mystery item clicked
		{
			if(!GamePlayCommonGUI.instance.MysteryItemClicked(Variables.mysteryFlavorAmount))
			{
				return; 
			}
			// Integer Random.Range excludes 9, so a mystery pick lands on 3 through 8 and never on
			// 1 or 2.
			itemIndex = Random.Range(3,9);
		}
		
		currentItemIndex = itemIndex;
		
		if(scriptToInvokeWhenItemChanged != null)
		{
			scriptToInvokeWhenItemChanged.Invoke(methodToInvoke,0);
		}
	}
}
