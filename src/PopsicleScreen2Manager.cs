/*
 * Handles pouring water and honey into the pot. A bottle pours only while it has focus and is
 * tilted past 85 degrees; focus is set by its mouse-down handler and cleared on mouse-up. Each
 * pour grows its layer in the pot by speed per second, water up to 0.8 and honey up to 0.6. After
 * reaching its target, that bottle is hidden and loses focus. When both targets are met, the
 * screen is reported done once.
 */
using UnityEngine;

public class PopsicleScreen2Manager : MonoBehaviour {


	public Transform potHoneyPivot;
	public Transform potWaterPivot;

	/// <summary>
	/// Progress for each bottle; it is not reset on mouse-up, so grabbing the bottle again resumes
	/// from the same point.
	/// </summary>
	private float honeyScaleFactor;
	private float waterScaleFactor;
	public Transform honeyBottle;
	public Transform waterBottle;
	public float speed;

	public GameObject waterPour;
	public GameObject honeyPour;

	public Renderer flavor;
	public AudioSource honeyPourSFX;
	public AudioSource waterPourSFX;

	void Start () {

		honeyScaleFactor = waterScaleFactor = 0f;

		potWaterPivot.localScale = new Vector3 (0f, 0f, potWaterPivot.localScale.z);
		potHoneyPivot.localScale = new Vector3 (0f, 0f, potHoneyPivot.localScale.z);

		honeyPour.SetActive (false);
		waterPour.SetActive (false);

		flavor.material.SetColor ("_TintColor", FlavorSelectionScreenScript.instance.colors [FlavorSelectionScreenScript.instance.currentItemIndex]);
	}

	private bool waterOnFocus;
	private bool honeyOnFocus;
	private bool isFinished;

	void Update () {

		if (isFinished) {
			return;
		}
			
		if (waterOnFocus) {
			// Reaching 0.8 hides the water bottle and drops focus, so later frames take the else
			// branch and turn the pour off.
			if (waterScaleFactor >= 0.8f) {
				waterBottle.gameObject.SetActive (false);
				waterOnFocus = false;
				if (waterPourSFX && waterPourSFX.isPlaying) {
					waterPourSFX.Stop ();
				}
			}
			if (waterBottle.localEulerAngles.z > 85) {
				if (waterPourSFX && !waterPourSFX.isPlaying) {
					waterPourSFX.Play ();
				}
				waterPour.SetActive (true);
				waterScaleFactor += Time.deltaTime * speed;
				// Width grows 1.3 times as fast as height; at factor 0.8, the scale is 1.04 by
				// 0.8.
				potWaterPivot.localScale = new Vector3 (waterScaleFactor*1.3f, waterScaleFactor, potWaterPivot.localScale.z);
			} 
		} else {
			if (waterPourSFX && waterPourSFX.isPlaying) {
				waterPourSFX.Stop ();
			}
			waterPour.SetActive (false);
		}

		if (honeyOnFocus) {
			if (honeyScaleFactor >= 0.6f) {
				honeyBottle.gameObject.SetActive (false);
				honeyOnFocus = false;
				if (honeyPourSFX && honeyPourSFX.isPlaying) {
					honeyPourSFX.Stop ();
				}
			}
			if (honeyBottle.localEulerAngles.z > 85) {
				if (honeyPourSFX && !honeyPourSFX.isPlaying) {
					honeyPourSFX.Play ();
				}
				honeyPour.SetActive (true);
				honeyScaleFactor += Time.deltaTime * speed;
				// Honey uses 1.73 instead; at factor 0.6, the scale is 1.038 by 0.6, so both
				// layers end near the same width.
				potHoneyPivot.localScale = new Vector3 (honeyScaleFactor * 1.73f, honeyScaleFactor, potHoneyPivot.localScale.z);
			}
		} else {

			honeyPour.SetActive (false);
			if (honeyPourSFX && honeyPourSFX.isPlaying) {
				honeyPourSFX.Stop ();
			}
		}

		// This check runs every frame whatever the focus. It hides both bottles and stops both
		// sounds before reporting.
		if (waterScaleFactor >= 0.8 && honeyScaleFactor >= 0.6f) {
			honeyBottle.gameObject.SetActive (false);
			waterBottle.gameObject.SetActive (false);
			if (waterPourSFX && waterPourSFX.isPlaying) {
				waterPourSFX.Stop ();
			}
			if (honeyPourSFX && honeyPourSFX.isPlaying) {
				honeyPourSFX.Stop ();
			}
			OnScreenDone ();
		}
	}

	/// <summary>
	/// These handlers set and clear the focus flags that Update reads each frame.
	/// </summary>
	void OnHoneyMouseDown ()
	{
		honeyOnFocus = true;
	}

	void OnWaterMouseDown ()
	{
		waterOnFocus = true;
	}

	void OnHoneyMouseUp ()
	{
		honeyOnFocus = false;
	}

	void OnWaterMouseUp ()
	{
		waterOnFocus = false;
	}


	void OnScreenDone ()
	{
		if (isFinished) {
			return;
		}

		isFinished = true;
		GamePlayCommonGUI.instance.OnScreenDone (false);
	}
}
