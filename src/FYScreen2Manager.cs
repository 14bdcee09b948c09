/*
 * Dispenses yoghurt. Start applies the chosen cup texture, opens the flavor panel with itself as
 * listener, and sets Decorations as the next screen. Choosing a flavor hides the next button,
 * tints the flow animation and enables the machine collider. Tapping the machine plays the flow
 * and reports completion when the first animation ends.
 */
using UnityEngine;
using System.Collections;

public class FYScreen2Manager : MonoBehaviour
{

	public Renderer yoghurtCup;
	public PackedSprite flowAnimation;
	public Collider machineCollider;
	public GameObject normalMachine;
	public GameObject advanceMachine;

	// Use this for initialization
	void Start ()
	{
		advanceMachine.SetActive (false);
		flowAnimation.gameObject.SetActive (false);
		yoghurtCup.material.mainTexture = FrozenYoghurtCupSelectionScreenScript.instance.yoghurtCupsTexture [FrozenYoghurtCupSelectionScreenScript.instance.currentItemIndex];
		FlavorSelectionScreenScript.instance.scriptToInvokeWhenItemChanged = this;
		SelectionScreenScript.instance.SetYoghurtFlavorScreen ();
		SelectionScreenScript.instance.BringItForward ();
		GamePlayCommonGUI.instance.nextScreenType = GamePlayCommonGUI.ScreenType.Decorations;
		Invoke ("SetMysteryButton", 0.2f);
		StartCoroutine (WaitToShowInterstitial ());
	}

	void SetMysteryButton ()
	{
		GamePlayCommonGUI.instance.mysteryButton.SetActive (true);
		GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = FlavorSelectionScreenScript.instance;
	}

	public void OnSelectionChanged ()
	{
		GamePlayCommonGUI.instance.HideNextButton ();
		GamePlayCommonGUI.instance.ShowInstruction ("Tap machine for yogurt");
		SelectionScreenScript.instance.StopPulsatingTopTab ();
		// The machine accepts a tap only after a flavor is chosen, and OnMachineStart disables it
		// again.
		machineCollider.enabled = true;
		flowAnimation.gameObject.SetActive (false);
		flowAnimation.GetComponent<Renderer> ().material.SetColor ("_TintColor", FlavorSelectionScreenScript.instance.colors [FlavorSelectionScreenScript.instance.currentItemIndex]);

		GamePlayCommonGUI.instance.instructionText.text = "Tap machine for yogurt.";
	}

	public void OnMachineStart ()
	{
		AudioManager.Play ("dispense_yogurt");
		machineCollider.enabled = false;
		flowAnimation.gameObject.SetActive (true);
		flowAnimation.PlayAnim (0);
		// The delay equals the length of animation 0, so completion lands as the flow finishes.
		Invoke ("OnScreenDone", flowAnimation.animations [0].GetLength ());
	}

	void OnToolClicked ()
	{
		// The tool swaps the normal machine for the advanced one.
		advanceMachine.SetActive (true);
		normalMachine.SetActive (false);
		ToolsManager.instance.HideTool ();
	}


	void OnScreenDone ()
	{
		GamePlayCommonGUI.instance.EnableNextButton ();
		GamePlayCommonGUI.instance.OnScreenDone (false);
	}

	IEnumerator WaitToShowInterstitial ()
	{
		yield return new WaitForSeconds (0.5f);
		// The interstitial is skipped when there is no ad instance or when noAdsUnlocked equals 1.
		if (TTCommon.Instance != null && Game.noAdsUnlocked != 1) {
			TTCommon.Instance.ShowInterstitial ("sceneTransitions", false);
		}
	}
}
