/*
 * On iOS players, swaps each listed NGUI reference atlas for an HD or SD version loaded from
 * Resources, chosen by screen height. One atlas is handled per frame.
 */
using UnityEngine;
using System.Collections;

public class ResolutionSwitchController : MonoBehaviour
{
	/*Specify all the Resolution Dependant Atlases which need to be replaced with HD/SD versions into this array
	 */
	
	public UIAtlas[] ReferenceAtlases;
	public UIAtlas[] ReferenceFonts;
	private GameObject ReplacementAtlasPrefab = null;
	private UIAtlas ReplacementAtlas = null;
	private GameObject ReplacementFont = null;
	
	public bool disableInEditor = true;
	
	public int HDResolutionCutOff = 960;
	
	
	void Awake() {
		if (Application.platform == RuntimePlatform.IPhonePlayer){
			StartCoroutine(SetReplacementAtlases());
		}
	}
	
	IEnumerator SetReplacementAtlases() {
		
		// In the editor, with this flag set, no atlas is replaced.
		if (disableInEditor && Application.isEditor) {
			yield break;
		}
		
		int ScreenHeight = Screen.height;
		int ScreenWidth = Screen.width;
		
		foreach (UIAtlas atlas in ReferenceAtlases)
		{
			ReplacementAtlas = null;
			ReplacementAtlasPrefab = null;	
			// Waits a frame before each load so the loads are spread across frames, then frees
			// assets that nothing references any more.
			yield return null;
			Resources.UnloadUnusedAssets();
			string atlasName = atlas.name;
			Debug.Log("<color=blue>Atlas Name: " + atlasName + "</color>");
			// Heights above the cutoff load HD: with the default of 960, a 1136-pixel-high screen
			// loads TEXTURES/HD/ plus the atlas name, while a height of exactly 960 loads the SD
			// copy.
			if (ScreenHeight > HDResolutionCutOff){
				Debug.Log("HD Atlas Name: TEXTURES/HD/" + atlasName);
				ReplacementAtlasPrefab = Resources.Load("TEXTURES/HD/" + atlasName) as GameObject;	
			}else{
				Debug.Log("SD Atlas Name: TEXTURES/SD/" + atlasName);
				ReplacementAtlasPrefab = Resources.Load("TEXTURES/SD/" + atlasName) as GameObject;	
			}
		
			// A missing prefab or UIAtlas logs an error and leaves that atlas unchanged; the loop
			// goes on to the next atlas.
			if (ReplacementAtlasPrefab != null){
				ReplacementAtlas = ReplacementAtlasPrefab.GetComponent<UIAtlas>();
			}
			else {
				Debug.LogError("Unable to find Prefab for Atlas: " + atlasName);
			}
			if(ReplacementAtlas != null){
				atlas.replacement = ReplacementAtlas.GetComponent<UIAtlas>();			
			}
			else{
				Debug.LogError("Unable to find UIAtlas: " + atlasName);
			}
		}
	}
}
