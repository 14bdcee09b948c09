/*
 * Runs the soda glass selection step. Start registers itself for item-change callbacks, opens the
 * glass panel, and schedules the mystery button, a scroll-panel bounce and an interstitial.
 * Picking a glass closes the panel, reports the screen done, and shows the glass with the chosen
 * texture after 0.5 s. While the panel is shown, LateUpdate hides the glass and the next button
 * every frame.
 */
using UnityEngine;
using System.Collections;

public class SSScreen4Manager : MonoBehaviour {

	public GameObject sodaGlass;

	private SpringPanel springPanelScript;

	void Start () {

		springPanelScript = SelectionScreenScript.instance.scrollView.gameObject.GetComponent<SpringPanel>();

		SodaGlassSelectionScreenScript.instance.scriptToInvokeWhenItemChanged = this;
		SelectionScreenScript.instance.SetSodaGlassScreen ();
		SelectionScreenScript.instance.BringItForward ();
		Invoke("SetMysteryButton",0.2f);
		// The glass stays hidden until a choice is made in OnSelectionChanged.
		sodaGlass.SetActive(false);

		StartCoroutine(WaitToShowInterstitial());

	}

	void SetMysteryButton(){
		GamePlayCommonGUI.instance.mysteryButton.SetActive(true);
		GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = SodaGlassSelectionScreenScript.instance;

		StartCoroutine(ShowEffectRoutine());

	}
	
	public void OnSelectionChanged () {
		if (SelectionScreenScript.instance.isShown)
		{
			SelectionScreenScript.instance.BringItBack ();
		}

		SelectionScreenScript.instance.StopPulsatingTopTab ();

		// ShowBottle waits 0.5 s, so OnScreenDone runs before the glass appears.
		StartCoroutine(ShowBottle());
		
		OnScreenDone();
	}

	IEnumerator ShowBottle(){
		yield return new WaitForSeconds(0.5f);

		if (!sodaGlass.activeSelf)
		{
			sodaGlass.SetActive(true);
		}

		// The glass animates over 1 s from zero scale and a 180 degree turn into its current scale
		// and rotation.
		iTween.ScaleFrom (sodaGlass, Vector3.zero, 1f);
		iTween.RotateFrom (sodaGlass, new Vector3 (0f, 0f, 180f), 1f);

		sodaGlass.GetComponent<Renderer> ().material.mainTexture = SodaGlassSelectionScreenScript.instance.bottleTexture [SodaGlassSelectionScreenScript.instance.currentItemIndex];
	}

	void LateUpdate () {

		if(SelectionScreenScript.instance.isShown)
		{
			GamePlayCommonGUI.instance.HideNextButton();
			sodaGlass.SetActive(false);
		}
		
	}

	public IEnumerator ShowEffectRoutine () {
		yield return new WaitForSeconds(0.5f);
		// First snaps the panel toward x -1700 with a very stiff spring. After 0.5 s it springs
		// softly back to 0, and 2 s later the spring stiffens to 8.
		springPanelScript.target = new Vector3 (-1700f, 0f, 0f);
		springPanelScript.strength = 10000f;
		springPanelScript.enabled = true;

		yield return new WaitForSeconds(0.5f);
		springPanelScript.target = new Vector3 (0f, 0f, 0f);
		springPanelScript.strength = 2f;
		springPanelScript.enabled = true;

		yield return new WaitForSeconds(2f);
		springPanelScript.strength = 8f;


	}

	void OnScreenDone(){
		GamePlayCommonGUI.instance.OnScreenDone (false);
	}

	IEnumerator WaitToShowInterstitial(){
		yield return new WaitForSeconds(0.5f);


		// The interstitial shows only when TTCommon exists and ads have not been unlocked.
		if((TTCommon.Instance!=null) && Game.noAdsUnlocked != 1)
			TTCommon.Instance.ShowInterstitial("sceneTransitions", false);

	}
		

}
