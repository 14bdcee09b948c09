/*
 * Flavor selection step: it brings the flavor picker forward and loads nine flavor textures. When
 * the selection changes, the texture chosen by the picker's current index goes onto every
 * ingredient piece, and the step is marked done. The mystery button is enabled shortly after start
 * and pointed at the flavor picker.
 */
using UnityEngine;

public class IcecreamScreen3Manager : MonoBehaviour 
{
	public GameObject ingredient;

	public Renderer[] ingredients;
	
	public Texture2D[] flavorIngredientsTextures;

	bool isFinished;

	// Use this for initialization
	void Start () 
	{
		ingredient.SetActive(false);
		// Holds up to five child renderers; an ingredient object with more than five children
		// would overflow this array.
		ingredients = new Renderer[5];
		for(int i=0; i<ingredient.transform.childCount; i++)
		{
			ingredients[i] = ingredient.transform.GetChild(i).GetComponent<Renderer>();
		}
		
		IcecreamFlavorSelectionScreenScript.instance.scriptToInvokeWhenItemChanged = this;
		
		SelectionScreenScript.instance.SetIcecreamFlavorScreen();
		SelectionScreenScript.instance.BringItForward ();
		
		SetTextures();
		
		// The short delay lets GamePlayCommonGUI.Start, which hides the mystery button, finish
		// first.
		Invoke("SetMysteryButton", 0.2f);
	}
	
	void SetTextures()
	{
		// Resources ICF/IceFlavor1 to IceFlavor9 fill slots 0 to 8. A missing texture leaves its
		// slot null.
		flavorIngredientsTextures = new Texture2D[9];
		
		for (int i = 0; i < 9; i++) 
		{
			string path = "ICF/IceFlavor" + (i+1);
			
			Texture2D tex = LoadTextures(path);
			
			if(tex != null)
			{
				flavorIngredientsTextures[i] = tex;
			}
		}
	}
	
	Texture2D LoadTextures(string texturePath)
	{
		Object o = Resources.Load(texturePath, typeof(Texture2D));
		if(o != null)
		{
			return (Texture2D)o;
		}
		return null;
	}
	
	void SetMysteryButton()
	{
		GamePlayCommonGUI.instance.mysteryButton.SetActive(true);
		
		GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = IcecreamFlavorSelectionScreenScript.instance;
	}
	void OnSelectionChanged()
	{
		SelectionScreenScript.instance.StopPulsatingTopTab ();
		ingredient.SetActive(true);
		for(int i=0; i<ingredients.Length; i++)
		{
			// The selection index picks the texture directly, so it must stay within 0 to 8.
			ingredients[i].material.mainTexture = flavorIngredientsTextures[IcecreamFlavorSelectionScreenScript.instance.currentItemIndex];
		}
		OnScreenDone();
	}
	
	void OnScreenDone()
	{
		if(isFinished){			
			return;
		}
		isFinished = true;		
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
}
