/*
 * Loads numbered popsicle topping textures into toppingTextures and records which topping was
 * picked. Start resets PopsicleToppingItemScript's counter, creates the array at noOfItems and
 * fills it. ItemClicked with -1 charges for a mystery topping and rolls a random index. Any
 * accepted pick signals the listener by method name.
 */
using UnityEngine;
public class PopsicleToppingSelectionScreenScript : MonoBehaviour
{	
	public static PopsicleToppingSelectionScreenScript instance;
	
	public int currentItemIndex;
	
	public MonoBehaviour scriptToInvokeWhenItemChanged;
	public string methodToInvoke = "OnSelectionChanged";
	
	public Texture2D[] toppingTextures;
	public Texture2D topTabGFX;
	
	public int noOfItems = 9;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start ()
	{
		PopsicleToppingItemScript.noOfItemsGenerated = 0;
		
		
		toppingTextures = new Texture2D[noOfItems];
		
		
		SetTextures();
	}
	
	void SetTextures()
	{
		for (int i = 0; i < noOfItems; i++) {
			
			string texturePath = null;
			
			// Names are 1-based: slot 0 loads PopsicleToppings/PopTop (1). A missing file leaves
			// that slot null.
			texturePath = "PopsicleToppings/PopTop (" + (i + 1) + ")";
			Texture2D tex = LoadTextures(texturePath);
			
			
			if(tex != null)
			{
				toppingTextures[i] = tex;
			}
		}
	}
	
	Texture2D LoadTextures(string texturePath)
	{
		Object texture = Resources.Load (texturePath, typeof(Texture2D));
		
		if(texture != null)
		{
			return texture as Texture2D;
		}
		
		return null;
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
			// The upper bound is exclusive: with noOfItems 9 the roll runs from 0 to 8.
			itemIndex = Random.Range(0,noOfItems);
		}
		
		currentItemIndex = itemIndex;
		if(scriptToInvokeWhenItemChanged != null)
		{
			scriptToInvokeWhenItemChanged.Invoke(methodToInvoke,0);
		}		
	}
}
