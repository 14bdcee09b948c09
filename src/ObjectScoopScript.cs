/*
 * Moves ice cream to a target area in three scoops. Touching an object named icecream hides it,
 * shows the loaded scoop, and sets IcecreamScreen8Manager.isScooped. While loaded, FixedUpdate
 * checks whether this object lies inside the rectangle spanned by topLeft and bottomRight. Inside
 * that area, it drops the scoop, re-enables the collider, and reveals the next icecreams entry;
 * the third drop reports the screen done.
 */
using UnityEngine;

public class ObjectScoopScript : MonoBehaviour {


	public Transform topLeft;
	public Transform bottomRight;

	public GameObject icecreamScoop;

	public GameObject[] icecreams;
	private int count;

	void Start () {

		icecreamScoop.GetComponent<Renderer> ().material.SetColor ("_TintColor", IcecreamFlavorSelectionScreenScript.instance.colors [IcecreamFlavorSelectionScreenScript.instance.currentItemIndex]);

		icecreamScoop.SetActive (false);

		for (int i = 0; i < icecreams.Length; i++) {
			icecreams [i].SetActive (false);
		}

	}

	void OnTriggerEnter (Collider other)
	{
		if (IcecreamScreen8Manager.isScooped) {
			return;
		}

		if (other.gameObject.name.Equals ("icecream")) {

			// Turning the collider off blocks further pickups until the scoop is dropped.
			GetComponent<Collider> ().enabled = false;

			IcecreamScreen8Manager.isScooped = true;
			other.gameObject.SetActive (false);
			icecreamScoop.SetActive (true);

			AudioManager.Play ("scoop");

		}
	}



	void FixedUpdate ()
	{

		if (!IcecreamScreen8Manager.isScooped) {
			return;
		}

		if (IsInsideDroppableArea (gameObject)) {

			IcecreamScreen8Manager.isScooped = false;
			icecreamScoop.SetActive (false);
			GetComponent<Collider> ().enabled = true;
			// count indexes icecreams, so the array needs at least three entries; the screen
			// completes on the drop that brings count to 3.
			icecreams [count++].SetActive (true);
			if (count >= 3) {
				GamePlayCommonGUI.instance.OnScreenDone (false);
			}

		}
	}

	/// <summary>
	/// The bounds are strict: x must lie between the two corners and y must be below topLeft and
	/// above bottomRight. A position exactly on an edge counts as outside.
	/// </summary>
	bool IsInsideDroppableArea (GameObject go)
	{

		if (go.transform.position.x > topLeft.position.x) {

			if (go.transform.position.x < bottomRight.position.x) {

				if (go.transform.position.y < topLeft.position.y) {

					if (go.transform.position.y > bottomRight.position.y) {
						return true;
					}
				}
			}
		}
		return false;
	}
}
