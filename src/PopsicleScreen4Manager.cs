/*
 * Runs the mould selection step. Start stops the mixer loop and opens the shared mould selection
 * UI, registered to call OnSelectionChanged. It also schedules the mystery button and an
 * interstitial half a second later. Choosing a mould shows the popsicle with that mould's texture
 * after 0.5 seconds and reports the screen done after 1.1 seconds. While the selection UI is
 * shown, LateUpdate keeps the popsicle and the next button hidden.
 */
using UnityEngine;
using System.Collections;

public class PopsicleScreen4Manager : MonoBehaviour {

	public GameObject popsicle;
	private SpringPanel springPanelScript;

	void Start () {
	
		AudioManager.StopLoop ("MixerMachine");

		// The spring on the selection scroll view is cached here for ShowEffectRoutine.
		springPanelScript = SelectionScreenScript.instance.scrollView.gameObject.GetComponent<SpringPanel> ();

		PopsicleMouldSelectionScreenScript.instance.scriptToInvokeWhenItemChanged = this;
		SelectionScreenScript.instance.SetPopsicleMouldScreen ();
		SelectionScreenScript.instance.BringItForward ();

		Invoke ("SetMysteryButton", 0.2f);
		popsicle.SetActive (false);
		StartCoroutine (WaitToShowInterstitial ());
	}

	void SetMysteryButton ()
	{
		GamePlayCommonGUI.instance.mysteryButton.SetActive (true);
		GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = PopsicleMouldSelectionScreenScript.instance;
		StartCoroutine (ShowEffectRoutine ());
	}

	public void OnSelectionChanged ()
	{
		SelectionScreenScript.instance.StopPulsatingTopTab ();
		// This changes iTween's global default ease, so later tweens that set no ease of their own
		// also spring.
		iTween.Defaults.easeType = iTween.EaseType.spring;
		StartCoroutine (ShowBottle());
		// Completion fires 0.6 seconds after ShowBottle reveals the popsicle.
		Invoke ("OnScreenDone", 1.1f);
	}

	IEnumerator ShowBottle ()
	{
		yield return new WaitForSeconds (0.5F);
		if (!popsicle.activeSelf) {
			popsicle.SetActive (true);
		}
		AudioManager.Play ("tempSound");
		// The texture is indexed by the mould's current item, which is the same index
		// PopsicleScreen5Manager reads.
		popsicle.GetComponent<Renderer> ().material.mainTexture = PopsicleMouldSelectionScreenScript.instance.shapeTexture [PopsicleMouldSelectionScreenScript.instance.currentItemIndex];
	}


	void LateUpdate ()
	{
		// This runs every frame while the selection UI is shown, so the popsicle and the next
		// button stay hidden until it closes.
		if (SelectionScreenScript.instance.isShown) {
			popsicle.SetActive (false);
			GamePlayCommonGUI.instance.HideNextButton ();
		}
	}

	/// <summary>
	/// Plays a scroll hint on the selection list. It snaps the list to x = -2300 with a stiff
	/// spring, eases it back to x = 20 with a weak one, and after two more seconds stiffens the
	/// spring to 8.
	/// </summary>
	public IEnumerator ShowEffectRoutine ()
	{
		yield return new WaitForSeconds (0.5f);
		springPanelScript.target = new Vector3 (-2300, 0, 0);
		springPanelScript.strength = 10000;
		springPanelScript.enabled = true;

		yield return new WaitForSeconds (0.5f);
		springPanelScript.target = new Vector3 (20, 0, 0);
		springPanelScript.strength = 2;
		springPanelScript.enabled = true;

		yield return new WaitForSeconds (2);
		springPanelScript.strength = 8;
	}


	void OnScreenDone ()
	{
		GamePlayCommonGUI.instance.OnScreenDone (false);
	}

	IEnumerator WaitToShowInterstitial ()
	{
		yield return new WaitForSeconds (0.5F);
		// The interstitial is skipped when TTCommon is absent or when noAdsUnlocked equals 1.
		if (TTCommon.Instance != null && Game.noAdsUnlocked != 1) {
			TTCommon.Instance.ShowInterstitial ("sceneTransitions", false);
		}
	}
}
