/*
 * Tints the candy rocks with the flavor color chosen earlier. It then puts the shared selection
 * screen into decorations mode and wires it so that changing an item calls OnScreenDone by name.
 * The first such call reveals the next-screen button, and isFinished makes later calls do nothing.
 */
using UnityEngine;

public class CCRScreen10Manager : MonoBehaviour {

	public Renderer candyRocks;
	Color flavorColor;
	bool isFinished;

	// Use this for initialization
	void Start () {
		flavorColor = FlavorSelectionScreenScript.instance.colors [ FlavorSelectionScreenScript.instance.currentItemIndex];
		// Reading .material gives this renderer its own material instance, so the tint stays on
		// this object. The shader must expose a _TintColor property.
		candyRocks.GetComponent<Renderer>().material.SetColor ("_TintColor",flavorColor);
		InitializeDecorationScreen();
	}
	
	void InitializeDecorationScreen()
	{
		SelectionScreenScript.instance.currentScreentype = SelectionScreenScript.CurrentScreenType.Decorations;
		SelectionScreenScript.instance.SetBackGroundScreen ();
		SelectionScreenScript.instance.BringItForward();
		GamePlayCommonGUI.instance.mysteryButton.SetActive(true);
		GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = BackGroundSelectionScreenScript.instance;
		GamePlayCommonGUI.instance.nextScreenType = GamePlayCommonGUI.ScreenType.Eating;
		BackGroundSelectionScreenScript.instance.scriptToCallWhenItemChanged = this;
		// This string must match OnScreenDone's name; renaming the method breaks the callback
		// without a compile error.
		BackGroundSelectionScreenScript.instance.methodToCall = "OnScreenDone";
		AudioManager.Play("maker_finished");
		
	}
	
	public void OnScreenDone()
	{
		if(isFinished)
			return;
		
		isFinished = true;		
		GamePlayCommonGUI.instance.nextScreenButton.SetActive(true);
	}
}
