/*
 * Swaps an item for its crushed image when it is tapped or when a collider named toolColliderName
 * hits it. Its own box collider is disabled, so it is crushed once until Reset. With
 * shouldUpdateCrushCount set, it reports to the assigned script by method name after delay, and
 * the hammer path also spawns a particle and swings the tool's parent.
 */
using UnityEngine;

public class ObjectCrushScript : MonoBehaviour {

	public GameObject crushedImage;
	public GameObject objectToHide;
	public GameObject hammerParticle;
	public bool shouldUpdateCrushCount;
	public float delay;
	public string toolColliderName;
	public MonoBehaviour scriptToCallOnMouseDown;
	public string methodToCallOnMouseDown;


	// Use this for initialization
	void Start () 
    {
		crushedImage.SetActive (false);
	}
	
	void OnMouseDown () 
    {
		AudioManager.Play ("crush");
		// Disabling the collider blocks further clicks and collisions on this item.
		GetComponent<BoxCollider> ().enabled = false;
		objectToHide.GetComponent<Renderer> ().enabled = false;
		crushedImage.SetActive (true);
		if (shouldUpdateCrushCount) 
        {
			scriptToCallOnMouseDown.Invoke (methodToCallOnMouseDown, delay);
		}
	}

	void OnCollisionEnter(Collision other)
    {
		// The tool is recognized by GameObject name alone.
		if (other.gameObject.name == toolColliderName) 
        {
			GetComponent<BoxCollider> ().enabled = false;
			crushedImage.SetActive (true);
			objectToHide.GetComponent<Renderer> ().enabled = false;
			if (shouldUpdateCrushCount) 
            {
				GetComponent<BoxCollider> ().enabled = false;
				objectToHide.GetComponent<Renderer> ().enabled = false;
				crushedImage.SetActive (true);
                AudioManager.Play("crush");
                scriptToCallOnMouseDown.Invoke(methodToCallOnMouseDown, delay);
                Instantiate(hammerParticle, transform.position, Quaternion.identity);
                // Starts the tool's parent at 60 degrees around z and animates it back to its
                // current rotation over 0.5 s.
                iTween.RotateFrom(other.transform.parent.gameObject, new Vector3 (0, 0, 60), 0.5f);			
			}
		}
	}

		/// <summary>
		/// Restores the whole and clickable state so the item can be crushed again.
		/// </summary>
		internal void Reset ()
    {
		crushedImage.SetActive (false);
		objectToHide.GetComponent<Renderer> ().enabled = true;
		GetComponent<BoxCollider> ().enabled = true;
	}
}
