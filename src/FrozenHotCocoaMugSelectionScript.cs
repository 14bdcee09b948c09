/*
 * Loads paired mug and mug-fill textures, one pair per item, and records which mug the player
 * picked. Start resets FrozenHotCocoaMugItem's counter and then creates both arrays at noOfItems
 * before SetTextures fills them, so noOfItems must be set before Start runs. A click sets
 * currentItemIndex and signals the listener by method name.
 */
using UnityEngine;
public class FrozenHotCocoaMugSelectionScript : MonoBehaviour
{	
	public static FrozenHotCocoaMugSelectionScript instance;
	
	public int currentItemIndex;
	
	public MonoBehaviour scriptToInvokeWhenItemChanged;
	public string methodToInvoke = "OnSelectionChanged";
	
	public Texture2D[] hotCocoaMugTextures;
	public Texture2D[] hotCocoaMugFillTextures;
	public Texture2D topTabGFX;
	
	public int noOfItems = 9;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start ()
	{
		FrozenHotCocoaMugItem.noOfItemsGenerated = 0;
		
		
		hotCocoaMugTextures = new Texture2D[noOfItems];
		hotCocoaMugFillTextures = new Texture2D[noOfItems];
		
		
		SetTextures();
	}
	
	void SetTextures()
	{
		// Names are 1-based: with i = 0 the loop loads Mug_1 and MugFill_1 under FHC. A missing
		// file leaves only its own slot null.
		for (int i = 0; i < noOfItems; i++) {
			
			string texturePath = null;
			
			texturePath = "FHC/Mugs/Mug_" + (i + 1);
			Texture2D tex = LoadTextures(texturePath);
			
			
			if(tex != null)
			{
				hotCocoaMugTextures[i] = tex;
			}
			
			
			
			texturePath = "FHC/MugFills/MugFill_" + (i + 1);
			tex = LoadTextures(texturePath);
			
			if(tex != null)
			{
				hotCocoaMugFillTextures[i] = tex;
			}
			
			
		}
	}
	
	/// <summary>
	/// Returns the Texture2D at the Resources path, or null when nothing of that type is found
	/// there.
	/// </summary>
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
			// The roll runs from 0 to noOfItems-1 and is not taken from the array lengths.
			itemIndex = Random.Range(0,noOfItems);
		}
		
		currentItemIndex = itemIndex;
		
		if(scriptToInvokeWhenItemChanged != null)
		{
			scriptToInvokeWhenItemChanged.Invoke(methodToInvoke,0);
		}
		
	}
}
