/*
 * Opens decorations. The cup front and yoghurt are styled from the earlier choices, the background
 * panel is shown, and the background selector is pointed at this object's OnScreenDone. The first
 * background change shows the next button, and Eating is set as the following screen.
 */
using UnityEngine;

public class FYScreen3Manager : MonoBehaviour
{

	public Renderer yoghurtCupFront;
	public Renderer yoghurt;

	private bool isFinished;

	// Use this for initialization
	void Start ()
	{
		yoghurtCupFront.material.mainTexture = FrozenYoghurtCupSelectionScreenScript.instance.yoghurtCupsTexture [FrozenYoghurtCupSelectionScreenScript.instance.currentItemIndex];
		yoghurt.material.SetColor ("_TintColor", FlavorSelectionScreenScript.instance.colors [FlavorSelectionScreenScript.instance.currentItemIndex]);

		InitializeDecorationScreen ();
	}

	void InitializeDecorationScreen ()
	{
		SelectionScreenScript.instance.currentScreentype = SelectionScreenScript.CurrentScreenType.Decorations;
		SelectionScreenScript.instance.SetBackGroundScreen ();
		SelectionScreenScript.instance.BringItForward ();
		GamePlayCommonGUI.instance.mysteryButton.SetActive (true);
		GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = BackGroundSelectionScreenScript.instance;
		GamePlayCommonGUI.instance.nextScreenType = GamePlayCommonGUI.ScreenType.Eating;
		BackGroundSelectionScreenScript.instance.scriptToCallWhenItemChanged = this;
		// This string must match the name of OnScreenDone below.
		BackGroundSelectionScreenScript.instance.methodToCall = "OnScreenDone";

		AudioManager.Play ("maker_finished");
	}

	public void OnScreenDone ()
	{
		if (isFinished)
			return;
		isFinished = true;
		// Completing this screen only reveals the next button; it doesn't report to
		// GamePlayCommonGUI.OnScreenDone.
		GamePlayCommonGUI.instance.nextScreenButton.SetActive (true);
	}
}
