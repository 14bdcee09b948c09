/*
 * Loads a numbered run of background textures from Resources and puts the chosen one on the main
 * background's material. Start hands the tab graphic and item prefab to the shared
 * SelectionScreenScript and resets BackGroundItem's counter. ItemClicked turns a click, or a paid
 * mystery roll, into currentItemIndex and then signals the listener by method name.
 */
using UnityEngine;

public class BackGroundSelectionScreenScript : MonoBehaviour
{
	public static BackGroundSelectionScreenScript instance;
	
	public int currentItemIndex;
	
	public GameObject mainBackGround;
	public GameObject backGroundItemPrefab;
	
	public MonoBehaviour scriptToCallWhenItemChanged;
	public string methodToCall = "OnScreenDone";
	
	public int[] currentArray;
	
	public Texture2D[] backGroundTextures;
	public Texture2D topTabGFX;
	public string initialPath;
	public int itemsCount;
	void Awake ()
	{
		instance = this;
		// The array is sized here so that LoadTextures in Start can fill it slot by slot.
		backGroundTextures = new Texture2D[itemsCount];
	}
	
	void Start ()
	{
		if(topTabGFX)
		{
			SelectionScreenScript.instance.backgroundTopTabGFX.GetComponent<UITexture>().mainTexture = topTabGFX;
		}
		
		LoadTextures();
		
		SelectionScreenScript.instance.currentBackGroundItem = backGroundItemPrefab;
		BackGroundItem.noOfItemsGenerated = 0;
	}
	
	void LoadTextures()
	{
		string path;
		for (int i = 0; i < itemsCount; i++) {
			// Asset names are 1-based. With itemsCount 3 the paths are initialPath plus 1, 2 and
			// 3, stored in slots 0 to 2, and a missing asset leaves its slot null.
			path = initialPath + (i + 1);
			Object texture = Resources.Load (path, typeof(Texture2D));
			if(texture != null)
			{
				backGroundTextures[i] = texture as Texture2D;
			}
		}
	
	}
	
	public void ItemClicked()
	{
		ItemClicked(-1);
	}
	
	public void ItemClicked(int itemIndex)
	{
		// -1 marks the mystery item. If MysteryItemClicked returns false, the click is dropped and
		// nothing changes.
		if(itemIndex == -1)
		{
			if(!GamePlayCommonGUI.instance.MysteryItemClicked(Variables.mysteryBackgroundAmount))
			{
				return; 
			}
			itemIndex = Random.Range(0,backGroundTextures.Length);
		}
		
		currentItemIndex = itemIndex;
		print (currentItemIndex);
		
		mainBackGround.GetComponent<Renderer>().material.mainTexture = backGroundTextures[currentItemIndex];
		
		if(scriptToCallWhenItemChanged != null)
		{
			// This schedules the named method on the listener with zero delay instead of calling
			// it directly.
			scriptToCallWhenItemChanged.Invoke(methodToCall,0);
		}
		
	}
}
