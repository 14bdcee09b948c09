/*
 * Loads the frozen yoghurt cup textures by number, records which cup the player picked, and
 * signals a listener by method name. The texture array is internal and hidden from the Inspector.
 * Start creates it at noOfItems and SetTextures fills it. currentItemIndex starts at 1 until a
 * click replaces it.
 */
using UnityEngine;
public class FrozenYoghurtCupSelectionScreenScript : MonoBehaviour
{	
	public static FrozenYoghurtCupSelectionScreenScript instance;
	
	public int currentItemIndex = 1;
	
	public MonoBehaviour scriptToInvokeWhenItemChanged;
	public string methodToInvoke = "OnSelectionChanged";
	
	[HideInInspector]
	internal
	Texture2D[] yoghurtCupsTexture;
	
	public Texture2D topTabGFX;
	
	public int noOfItems = 12;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start ()
	{
		FrozenYoghurtCupItem.noOfItemsGenerated = 0;
		
		
		yoghurtCupsTexture = new Texture2D[noOfItems];
		
		SetTextures();
	}
	
	void SetTextures()
	{
		for (int i = 0; i < noOfItems; i++) {
			
			string texturePath = null;
			
			// With i = 0 the path is YoghurtCups/FYC (1). A missing texture leaves a null slot.
			texturePath = "YoghurtCups/FYC (" + (i + 1) + ")";
			Texture2D cupTex = LoadTextures(texturePath);
			
			
			if(cupTex != null)
			{
				yoghurtCupsTexture[i] = cupTex;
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
			// A false return from MysteryItemClicked cancels the pick and keeps the old index.
			if(!GamePlayCommonGUI.instance.MysteryItemClicked(Variables.mysteryFlavorAmount))
			{
				return; 
			}
			itemIndex = Random.Range(0,noOfItems);
		}
		
		currentItemIndex = itemIndex;
		if(scriptToInvokeWhenItemChanged != null)
		{
			scriptToInvokeWhenItemChanged.Invoke(methodToInvoke,0);
		}
		
	}
}
