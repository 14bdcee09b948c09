/*
 * Runs the ice cream pouring step, where tilting the bowl past pouringAngle drains its mixture
 * into the machine. Start tints the pour stream and both mixtures with the flavor chosen earlier,
 * and it empties the machine mixture. While the tilt holds, FixedUpdate advances one shared factor
 * from 0 to 1, shrinking the bowl and filling the machine at the same time. When factor reaches 1,
 * the screen is reported done, and isFinished makes sure that happens only once.
 */
using UnityEngine;

public class IcecreamScreen6Manager : MonoBehaviour {

	[SerializeField] private GameObject bowl;
	public Renderer iceCreamMix;
	public Renderer machineMix;

	public float pouringAngle;

	public Transform bowlMixturePivot;
	public Transform machineMixture;

	public GameObject milkPour;

	public AudioSource pourSFX;
	private float factor;
	private bool isFinished;

	void Start () {

		// All three renderers take the selected flavor's color, indexed by the selection screen's
		// current item.
		milkPour.GetComponent<Renderer> ().material.SetColor ("_TintColor", IcecreamFlavorSelectionScreenScript.instance.colors [IcecreamFlavorSelectionScreenScript.instance.currentItemIndex]);
		iceCreamMix.GetComponent<Renderer> ().material.SetColor ("_TintColor", IcecreamFlavorSelectionScreenScript.instance.colors [IcecreamFlavorSelectionScreenScript.instance.currentItemIndex]);
		machineMix.GetComponent<Renderer> ().material.SetColor ("_TintColor", IcecreamFlavorSelectionScreenScript.instance.colors [IcecreamFlavorSelectionScreenScript.instance.currentItemIndex]);
		machineMixture.localScale = new Vector3 (1, 0, 1);
		GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive (true);
	}

	void FixedUpdate () {

		if (isFinished) {
			return;
		}

		if (bowl.transform.eulerAngles.z > pouringAngle) {

			if (GamePlayCommonGUI.instance.tiltDeviceHelp.activeSelf) {
				GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive (false);
			}

			// The check comes before the increment, so completion fires on the first tilted frame
			// after factor has reached 1.
			if (factor >= 1) {
				if (pourSFX && pourSFX.isPlaying) {
					pourSFX.Stop ();
				}
				OnScreenDone ();
				return;
			} else {

				if (!milkPour.activeSelf) {
					milkPour.SetActive (true);
				}

				// At 0.5 per second, a full pour takes about two seconds of tilting; after one
				// second, factor is 0.5 and both mixtures are at half height.
				factor += Time.deltaTime * 0.5f;
				bowlMixturePivot.localScale = new Vector3 (1, 1 - factor, 1);
				machineMixture.localScale = new Vector3 (1, factor, 1);

				if (pourSFX && !pourSFX.isPlaying) {
					pourSFX.Play ();
				}
			}

		} else {
			// Leveling the bowl pauses the pour without resetting factor, so progress resumes on
			// the next tilt.
			milkPour.SetActive (false);

			if (pourSFX && pourSFX.isPlaying) {
				pourSFX.Stop ();
			}
		}
	}

	void OnScreenDone ()
	{
		if (isFinished) {
			return;
		}

		isFinished = true;

		milkPour.SetActive (false);
		GamePlayCommonGUI.instance.OnScreenDone (false);
	}
}
