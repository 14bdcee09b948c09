/*
 * Loads drawing textures by number from Resources and records which one the player picked. Start
 * hands the tab graphic and item prefab to SelectionScreenScript and resets DrawOnItem's counter.
 * A click, or a paid mystery roll, sets currentItemIndex and shows the next-screen button. When
 * actAsTopping is set, each pick also spawns a textured object under the current screen, added on
 * top of earlier picks.
 */
using UnityEngine;

public class DrawOnSelectionScreenScript : MonoBehaviour
{
	public static DrawOnSelectionScreenScript instance;
	public int currentItemIndex = - 1;
	
	public GameObject drawOnObjectPrefab;
	public Texture2D[] drawOnTextures;
	
	public GameObject drawOnItemPrefab;
	
	public int[] currentArray;
	
	public Texture2D topTabGFX;
	
	public bool actAsTopping;//If it is true previous toppings are save above it that way you can select many toppings from the drawings.
	
	public string initialPath;
	public int itemsCount;
	
	/// <summary>
	/// Starting z for spawned toppings. It is lowered a little on each spawn so that no two
	/// toppings share a depth.
	/// </summary>
	float zDepth = -1.05f;
	void Awake()
	{
		instance = this;
		drawOnTextures = new Texture2D[itemsCount];
	}
	
	void Start()
	{
		if(topTabGFX)
		{
			SelectionScreenScript.instance.drawOnsTopTabGFX.GetComponent<UITexture>().mainTexture = topTabGFX;
		}
		
		LoadTextures();
		
		SelectionScreenScript.instance.currentDrawOnItem = drawOnItemPrefab;
		DrawOnItem.noOfItemsGenerated = 0;
	}
	
	void LoadTextures()
	{
		string path;
		for (int i = 0; i < itemsCount; i++) {
			path = initialPath + (i + 1);
			Object texture = Resources.Load (path, typeof(Texture2D));
			if(texture != null)
			{
				drawOnTextures[i] = texture as Texture2D;
			}
		}
	
	}
	
	public void ItemClicked()
	{
		ItemClicked(-1);
	}
	
	public void ItemClicked(int itemIndex)
	{
		if(itemIndex == -1)//Mystery item clicked
		{
			if(!GamePlayCommonGUI.instance.MysteryItemClicked(Variables.mysteryDrawingAmount))
			{
				return; 
			}
			// The upper bound is exclusive, so any slot from 0 to Length-1 can be picked.
			itemIndex = Random.Range(0,drawOnTextures.Length);
		}
		
		currentItemIndex = itemIndex;
		
		GamePlayCommonGUI.instance.nextScreenButton.SetActive(true);
		
		if(actAsTopping)
		{
			AddToppingItemOnScreen();
		}
	}
	
	//On susbsequent clicks just add the item and.
	void AddToppingItemOnScreen()
	{
		float iW = drawOnTextures[currentItemIndex].width;
		float iH = drawOnTextures[currentItemIndex].height;
		
		//Scale up if image is too small
		if(iW < 120 && iH < 120)
		{
			float changeFactor = 128/iW;
			
			iW = iW * changeFactor;
			iH = iH * changeFactor;
			
		}
		
		zDepth -= 0.001f;
		
		GameObject drawOnObject = (GameObject)Instantiate(drawOnObjectPrefab, new Vector3(0,0, zDepth),Quaternion.identity);
		drawOnObject.transform.parent = ScreenManager.instance.currentScreenObject.transform;
		
		drawOnObject.transform.localScale = new Vector3(iW/100,iH/100,1);//div by 100 because default image unit is 100 per pixel
		drawOnObject.GetComponent<Renderer>().material.mainTexture = drawOnTextures[currentItemIndex];
		// The post-increment adds the shared offset's current value and then bumps it, so each
		// later topping gets a higher render queue.
		drawOnObject.GetComponent<Renderer>().material.renderQueue += Game.currentRenderQueueIndexOffset++;
		
		// The object and its direct children move to a layer chosen by game type. Other game types
		// keep the prefab's layers.
		if(Game.gameType == GameType.SodaSlushieMaker)
		{
			drawOnObject.layer = 20;
			
			foreach (Transform child in drawOnObject.transform) 
			{
				child.gameObject.layer = 20;
			}
		}
		
		if(Game.gameType == GameType.PopsiclesMaker)
		{
			drawOnObject.layer = 16;
			
			foreach (Transform child in drawOnObject.transform) 
			{
				child.gameObject.layer = 16;
			}
		}
	}
}
