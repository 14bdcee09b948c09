/*
 * Runs the pour into the mould. Start applies the chosen mould texture and mask and tints the jar
 * flavor, the pour stream and the mask in the chosen flavor. In FixedUpdate, tilting the jar past
 * 80 degrees turns on FlavorScrollingScript scrolling and raises factor, which drains the jar;
 * leveling the jar pauses both. When factor reaches 1, the jar is hidden and completion is
 * reported once.
 */
using UnityEngine;

public class PopsicleScreen5Manager : MonoBehaviour {

	public GameObject popsicle;
	public Renderer flavor;
	public GameObject flavorPour;
	public Transform flavorPivot;
	public Transform jar;
	public FlavorScrollingScript scrollScript;
	public Renderer popsicleMask;
	public AudioSource pourSFX;
	private float factor;
	private bool isFinished;

	void Start () {

		popsicle.GetComponent<Renderer> ().material.mainTexture = PopsicleMouldSelectionScreenScript.instance.shapeTexture [PopsicleMouldSelectionScreenScript.instance.currentItemIndex];
		flavor.material.SetColor ("_TintColor", FlavorSelectionScreenScript.instance.colors[FlavorSelectionScreenScript.instance.currentItemIndex]);
		flavorPour.GetComponent<Renderer> ().material.SetColor ("_TintColor", FlavorSelectionScreenScript.instance.colors[FlavorSelectionScreenScript.instance.currentItemIndex]);
		// The mask material uses _Color and _MaskTex, chosen by the current flavor and mould
		// indices.
		popsicleMask.material.SetColor ("_Color", FlavorSelectionScreenScript.instance.colors[FlavorSelectionScreenScript.instance.currentItemIndex]);
		popsicleMask.material.SetTexture ("_MaskTex", PopsicleMouldSelectionScreenScript.instance.maskTexture[PopsicleMouldSelectionScreenScript.instance.currentItemIndex]);
		flavorPour.SetActive (false);
		GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive (true);
	}

	void FixedUpdate () {
	
		if (isFinished) {
			return;
		}

		if (jar.localEulerAngles.z > 80) {

			GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive (false);
			scrollScript.scroll = true;
			// factor rises 0.1 per second, so ten seconds of tilting empties the jar.
			factor += Time.deltaTime * 0.1f;
			// Height is 1 - factor, while width shrinks by 0.01 per second of pouring.
			flavorPivot.localScale = new Vector3 (flavorPivot.localScale.x - 0.01f * Time.deltaTime, 1 - factor, flavorPivot.localScale.z);
			flavorPour.SetActive (true);

			if (pourSFX && !pourSFX.isPlaying) {
				pourSFX.Play ();
			}
		} else {
			// Leveling the jar stops the scroll and keeps factor, so pouring resumes where it left
			// off.
			scrollScript.scroll = false;
			flavorPour.SetActive (false);
			if (pourSFX && pourSFX.isPlaying) {
				pourSFX.Stop ();
			}
		}
		if (factor >= 1) {
			jar.gameObject.SetActive (false);
			if (pourSFX && pourSFX.isPlaying) {
				pourSFX.Stop ();
			}
			OnScreenDone ();
		}
	}

	void OnScreenDone ()
	{
		if (isFinished) {
			return;
		}
		// Turning off scroll leaves the texture at its last offset.
		scrollScript.scroll = false;
		isFinished = true;
		GamePlayCommonGUI.instance.OnScreenDone (false);
	}
}
