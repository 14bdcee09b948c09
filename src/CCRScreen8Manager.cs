/*
 * Crushes the frozen tray. Taps inside the rectangle add cracks tinted with the flavor color; once
 * the hammer tool is chosen, hits arrive through hammer colliders instead. Every tap or hit
 * increments one shared count, and the sixth reports the screen done once.
 */
using UnityEngine;
using System.Collections;

public class CCRScreen8Manager : MonoBehaviour
{

	public Renderer trayMixCold;
	public GameObject crackTexturePrefab;
	public Transform topLeft;
	public Transform bottomRight;
	public GameObject hammer;
	public GameObject hammerparticles;
	/// <summary>
	/// Set in Start, so it stays null until this screen has started; HammerHitScript checks for
	/// that.
	/// </summary>
	public static CCRScreen8Manager instance;
	private Color flavorColor;
	private bool isAnimating;


	private int count;
	private bool isFinished;

	// Use this for initialization
	void Start ()
	{
		instance = this;
		flavorColor = FlavorSelectionScreenScript.instance.colors [FlavorSelectionScreenScript.instance.currentItemIndex];
		trayMixCold.GetComponent<Renderer> ().material.SetColor ("_TintColor", flavorColor);
		hammer.SetActive (false);

		// Gives later tweens, including the hammer swing, an easeInOutBack curve unless they set
		// their own ease.
		iTween.Defaults.easeType = iTween.EaseType.easeInOutBack;
	}

	void OnMouseDown ()
	{
		// Depth 10 projects the mouse onto a plane ten units in front of the camera.
		Vector3 pos = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
		if (IsInsideDroppableArea (pos)) {
			// While the hammer is out, a plain tap adds no crack but still counts toward the six.
			if (!hammer.activeSelf) {
				GameObject crack = (GameObject)Instantiate (crackTexturePrefab, Vector3.zero, Quaternion.identity);
				crack.transform.parent = transform;
				crack.transform.localPosition = pos;
				crack.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, Random.Range (0, 360)));
				crack.transform.localScale = new Vector3 (Random.Range (0.9f, 1.1f), Random.Range (0.9f, 1.1f), 1);
				crack.GetComponent<Renderer> ().material.SetColor ("_TintColor", flavorColor);
				
				AudioManager.Play ("crush");
			}
			count++;
		}
		if (count >= 6) {
			OnScreenDone ();
		}
	}

	internal void OnHammerTapped (Vector3 pos)
	{
		// The count is checked before the coroutine starts, so the final hit still plays its
		// animation after completion is reported.
		count++;
		if (count >= 6) {
			OnScreenDone ();
		}
		StartCoroutine (PlayHammerAnimation (pos));
	}

	IEnumerator PlayHammerAnimation (Vector3 pos)
	{

		print ("hammering");
		// The hammer is placed one unit left and half a unit below the hit, then swings back from
		// -45 degrees over 0.4 seconds. The crack appears at 0.2 seconds, mid-swing.
		hammer.transform.position = pos - new Vector3 (1, 0.5f, 0);
		iTween.RotateFrom (hammer, new Vector3 (0, 0, -45), 0.4f);
		yield return new WaitForSeconds (0.2f);
		GameObject crack = (GameObject)Instantiate (crackTexturePrefab, Vector3.zero, Quaternion.identity);
		crack.transform.parent = transform;
		crack.transform.localPosition = pos;
		crack.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, Random.Range (0, 360)));
		// Hammer cracks are larger than tap cracks: scale 1.3 to 1.8 against 0.9 to 1.1.
		crack.transform.localScale = new Vector3 (Random.Range (1.3f, 1.8f), Random.Range (1.3f, 1.8f), 1);
		crack.GetComponent<Renderer> ().material.SetColor ("_TintColor", flavorColor);
		Instantiate (hammerparticles, new Vector3 (pos.x, pos.y, -0.5f), Quaternion.identity);
		AudioManager.Play ("crush");
	}

	bool IsInsideDroppableArea (Vector3 pos)
	{
		if (pos.x > topLeft.position.x) {
			if (pos.x < bottomRight.position.x) {
				if (pos.y < topLeft.position.y) {
					if (pos.y > bottomRight.position.y) {
						return true;
					}
				}
			}
		}

		return false;
	}

	void OnToolClicked ()
	{
		ToolsManager.instance.HideTool ();
		hammer.SetActive (true);
		// Colliders tagged HammerCollider become hittable only now, and each one disables itself
		// after its first hit.
		GameObject[] hammerColliders = GameObject.FindGameObjectsWithTag ("HammerCollider");
		print (hammerColliders.Length);
		for (int i = 0; i < hammerColliders.Length; i++) {
			hammerColliders [i].GetComponent<Collider> ().enabled = true;
		}
	}

	internal void OnScreenDone ()
	{


		if (isFinished) {
			return;
		}
		ToolsManager.instance.HideTool ();
		isFinished = true;
		GamePlayCommonGUI.instance.OnScreenDone (false);
	}
}
