/*
 * Loads three textures per popsicle mould from numbered Resources paths: the shape, the real look
 * and the mask. It also records which mould the player picked. Start resets PopsicleMouldItem's
 * counter and creates all three arrays at noOfItems before SetTextures fills them, so index i
 * refers to the same mould in each array. A click or a paid mystery roll sets currentItemIndex and
 * signals the listener.
 */
using UnityEngine;
public class PopsicleMouldSelectionScreenScript : MonoBehaviour
{	
	public static PopsicleMouldSelectionScreenScript instance;
	
	public int currentItemIndex;
	
	public MonoBehaviour scriptToInvokeWhenItemChanged;
	public string methodToInvoke = "OnSelectionChanged";
	
	public Texture2D[] shapeTexture;
	public Texture2D[] realTexture;
	public Texture2D[] maskTexture;
	public Texture2D topTabGFX;
	
	public Mesh[] mouldMaskMeshes;
	
	public int noOfItems = 9;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start ()
	{
		PopsicleMouldItem.noOfItemsGenerated = 0;
		
		
		shapeTexture = new Texture2D[noOfItems];
		realTexture = new Texture2D[noOfItems];
		maskTexture = new Texture2D[noOfItems];
		
		SetTextures();
	}
	
	void SetTextures()
	{
		// For i = 0 the files are PopShape (1), PopReal (1) and PopMask (1). Each missing file
		// leaves only its own slot null and does not affect the other two.
		for (int i = 0; i < noOfItems; i++) {
			
			string texturePath = null;
			
			texturePath = "PopsicleMoulds/Shape/PopShape (" + (i + 1) + ")";
			Texture2D shapeTex = LoadTextures(texturePath);
			
			
			if(shapeTex != null)
			{
				shapeTexture[i] = shapeTex;
			}
			
			
			texturePath = "PopsicleMoulds/Real/PopReal (" + (i + 1) + ")";
			Texture2D realTex = LoadTextures(texturePath);
			
			if(realTex != null)
			{
				realTexture[i] = realTex;
			}
			
			
			texturePath = "PopsicleMoulds/Mask/PopMask (" + (i + 1) + ")";
			Texture2D maskTex = LoadTextures(texturePath);
			
			if(maskTex != null)
			{
				maskTexture[i] = maskTex;
			}
			
		}
	}
	
	/// <summary>
	/// Returns the loaded Texture2D, or null when nothing of that type exists at the path.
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
			// The roll runs from 0 to noOfItems-1. The mystery price passed is the flavor amount.
			itemIndex = Random.Range(0,noOfItems);
		}
		
		currentItemIndex = itemIndex;
		
		if(scriptToInvokeWhenItemChanged != null)
		{
			scriptToInvokeWhenItemChanged.Invoke(methodToInvoke,0);
		}
		
	}
}
