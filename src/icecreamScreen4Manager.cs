/*
 * Shows the mixing bowl using the flavor picked earlier. It tints the final mixture with the
 * flavor's color and gives each ingredient renderer the flavor texture at the same index. Half a
 * second after start, it shows an interstitial unless the no-ads flag equals 1.
 */
using UnityEngine;
using System.Collections;

public class IcecreamScreen4Manager : MonoBehaviour 
{
	[SerializeField]
	Renderer finalMixtureRenderer;
	
	[SerializeField]
	Renderer[] flavorIngredients;
	
	public Texture2D[] flavorIngredientsTextures;

	bool isFinished;

	// Use this for initialization
	void Start () 
	{		
		SetTextures();
		SetBowlIngredients();
		StartCoroutine(WaitToShowInterstitial());
	}
	
	void SetTextures()
	{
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
	
	void SetBowlIngredients()
	{		
		// The "_TintColor" property of the mixture's material takes the color at the flavor index,
		// the same index used for the textures below.
		finalMixtureRenderer.material.SetColor("_TintColor", IcecreamFlavorSelectionScreenScript.instance.colors[IcecreamFlavorSelectionScreenScript.instance.currentItemIndex]);
		for(int i=0; i<flavorIngredients.Length; i++)
		{
			flavorIngredients[i].material.mainTexture = flavorIngredientsTextures[IcecreamFlavorSelectionScreenScript.instance.currentItemIndex];
		}
	}

	void OnScreenDone()
	{
		if(isFinished){			
			return;
		}
		isFinished = true;		
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}

	IEnumerator WaitToShowInterstitial()
	{
		yield return new WaitForSeconds(0.5f);

		if( TTCommon.Instance != null && Game.noAdsUnlocked != 1)
		{
			TTCommon.Instance.ShowInterstitial("sceneTransitions", false);
		}	
	}
}
