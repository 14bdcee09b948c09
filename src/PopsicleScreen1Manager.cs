/*
 * Runs the popsicle flavor step. Start opens the shared flavor selection UI and registers this
 * script, so picking a flavor calls OnSelectionChanged, which tints the bag, flow and mix and
 * resets factor to zero. While the selection UI is hidden, tilting the bag past 85 degrees grows
 * the mix. When factor reaches 1, isDone is set and completion is reported once.
 */
using UnityEngine;

public class PopsicleScreen1Manager : MonoBehaviour {

	public GameObject flavorBag;
	public GameObject flavorFlow;

	public Renderer flavorMix;
	public Transform flavorMixPivot;
	public AudioSource pourSFX;

	void Start () {

		FlavorSelectionScreenScript.instance.scriptToInvokeWhenItemChanged = this;
		SelectionScreenScript.instance.SetFlavorScreen ();
		SelectionScreenScript.instance.BringItForward ();

		flavorBag.SetActive (false);
		flavorFlow.SetActive (false);

		flavorMixPivot.localScale = new Vector3 (0f, 0f, flavorMixPivot.localScale.z);

		// Invoke finds the method by name, so renaming SetMysteryButton also requires updating
		// this string.
		Invoke ("SetMysteryButton", 0.2f);

	}

	void SetMysteryButton ()
	{
		GamePlayCommonGUI.instance.mysteryButton.SetActive (true);
		GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = FlavorSelectionScreenScript.instance;
	}

	/// <summary>
	/// Choosing another flavor before the pour finishes restarts it from an empty mix in the new
	/// color.
	/// </summary>
	public void OnSelectionChanged ()
	{
		SelectionScreenScript.instance.StopPulsatingTopTab ();

		flavorBag.SetActive (true);
		flavorBag.GetComponent<Renderer> ().material.SetColor ("_TintColor", FlavorSelectionScreenScript.instance.colors[FlavorSelectionScreenScript.instance.currentItemIndex]);
		flavorFlow.GetComponent<Renderer> ().material.SetColor ("_TintColor", FlavorSelectionScreenScript.instance.colors[FlavorSelectionScreenScript.instance.currentItemIndex]);
		flavorMix.material.SetColor ("_TintColor", FlavorSelectionScreenScript.instance.colors[FlavorSelectionScreenScript.instance.currentItemIndex]);
		factor = 0;
		flavorMixPivot.localScale = new Vector3 (0f, 0f, flavorMixPivot.localScale.z);

		GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive (true);
	}

	private float factor;
	private bool isDone;
	
	void Update () {

		// No pouring happens while the selection UI is shown.
		if (SelectionScreenScript.instance.isShown) {
			return;
		}
		if (isDone) {
			return;
		}
			
		// localEulerAngles.z is reported in the 0 to 360 range, so this compares the wrapped
		// angle.
		if (flavorBag.transform.localEulerAngles.z > 85) {

			GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive (false);

			if (factor >= 1) {
				flavorFlow.SetActive (false);
				if (pourSFX && pourSFX.isPlaying) {
					pourSFX.Stop ();
				}
				isDone = true;
				OnScreenDone ();
			} else {

				if (pourSFX && !pourSFX.isPlaying) {
					pourSFX.Play ();
				}
				flavorFlow.SetActive (true);
				// At 0.2 per second, the mix fills after five seconds of tilting; x and y scale
				// equally.
				factor += Time.deltaTime * 0.2f;
				flavorMixPivot.localScale = new Vector3 (factor, factor, flavorMixPivot.localScale.z);
			}
		} else {
			if (pourSFX && pourSFX.isPlaying) {
				pourSFX.Stop ();
			}
			flavorFlow.SetActive (false);
		}
	}

	void OnScreenDone ()
	{
		GamePlayCommonGUI.instance.OnScreenDone (false);
	}
}
