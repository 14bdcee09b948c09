/*
 * Starts the frozen yoghurt cup choice. It registers itself for item-change callbacks and opens
 * the cup selection panel, then after 0.2 seconds shows the mystery button wired to the cup
 * selector. A selection reveals the cup with the chosen texture and completes the screen.
 */
using UnityEngine;

public class FYScreen1Manager : MonoBehaviour
{

	public GameObject yoghurtCup;
	private bool isFinished;

	// Use this for initialization
	void Start ()
	{
		FrozenYoghurtCupSelectionScreenScript.instance.scriptToInvokeWhenItemChanged = this;
		SelectionScreenScript.instance.SetYoghurtCupScreen ();
		SelectionScreenScript.instance.BringItForward ();
		Invoke ("SetMysteryButton", 0.2f);

		yoghurtCup.SetActive (false);
	}

	void SetMysteryButton ()
	{
		GamePlayCommonGUI.instance.mysteryButton.SetActive (true);
		GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = FrozenYoghurtCupSelectionScreenScript.instance;
	}

	public void OnSelectionChanged ()
	{
		SelectionScreenScript.instance.StopPulsatingTopTab ();
		if (!yoghurtCup.activeSelf)
			yoghurtCup.SetActive (true);
		yoghurtCup.GetComponent<Renderer> ().material.mainTexture = FrozenYoghurtCupSelectionScreenScript.instance.yoghurtCupsTexture [FrozenYoghurtCupSelectionScreenScript.instance.currentItemIndex];
		// Later selections still update the texture; isFinished only stops a repeated completion
		// report.
		OnScreenDone ();
	}

	void OnScreenDone ()
	{
		if (isFinished)
			return;
		isFinished = true;
		GamePlayCommonGUI.instance.OnScreenDone (false);
	}

}
