/*
 * Shows one randomly chosen praise object by scaling this object from zero to full size over a
 * second, with an optional sound. HideElation stops the tween and snaps the object back to zero.
 */
using UnityEngine;

public class ElationManager : MonoBehaviour
{
	public static ElationManager instance;

	public GameObject[] elations;
	public AudioSource elationSound;
	private Vector3 initialSize;

	void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		initialSize = Vector3.one;
		transform.localScale = Vector3.zero;
		HideAllTexts ();
	}
	
	void HideAllTexts ()
	{
		for (int i = 0; i < elations.Length; i++) {
			elations [i].SetActive (false);
		}
	}

	internal void ShowElation ()
	{
		HideAllTexts ();
		if (elationSound) {
			elationSound.Play ();
		}
		// The integer Random.Range excludes its upper bound, so the index always falls inside the
		// array.
		int index = Random.Range (0, elations.Length);
		elations [index].SetActive (true);
		iTween.ScaleTo (gameObject, initialSize, 1);
	}

	internal void HideElation ()
	{
		iTween.Stop (gameObject);
		transform.localScale = Vector3.zero;
	}
}
