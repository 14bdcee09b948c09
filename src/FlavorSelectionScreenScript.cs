/*
 * Records which flavor color the player picked and signals a listener by method name. Start resets
 * FlavorItem's counter. An index of -1 is a mystery pick that must be paid for through
 * GamePlayCommonGUI, and it then rolls any index into colors.
 */
using UnityEngine;
public class FlavorSelectionScreenScript : MonoBehaviour
{	
	public static FlavorSelectionScreenScript instance;
	
	public int currentItemIndex;
	
	public MonoBehaviour scriptToInvokeWhenItemChanged;
	public string methodToInvoke = "OnSelectionChanged";
	
	public Color[] colors;
	
	public Texture2D topTabGFX;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start ()
	{
		FlavorItem.noOfItemsGenerated = 0;
	}

	public void ItemClicked()
	{
		ItemClicked(-1);
	}
	
	public void ItemClicked (int itemIndex)
	{
		if(itemIndex == -1)//We have clicked a mystery item since mystery items have a -1 itemIndex
		{
			if(!GamePlayCommonGUI.instance.MysteryItemClicked(Variables.mysteryFlavorAmount))
			{
				return; 
			}
			// The upper bound is exclusive, so the roll covers every color slot.
			itemIndex = Random.Range(0,colors.Length);
		}
		
		currentItemIndex = itemIndex;
		
		if(scriptToInvokeWhenItemChanged != null)
		{
			scriptToInvokeWhenItemChanged.Invoke(methodToInvoke,0);
		}
		
	}
}
