/*
 * When this egg enters a trigger on an object named "Bowl", it plays the tap sound and ends the
 * drag by calling OnMouseUp on MakeObjectDraggable. It then schedules the crack method after 0.5
 * s.
 */
using UnityEngine;

public class EggCrackingScript : MonoBehaviour {

	public AudioSource eggTapSound;
	public MonoBehaviour scriptToInvoke;
	public string methodToInvoke = "CrackEgg";
	// Use this for initialization
	void Start () {
		
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name == "Bowl")
		{
			if(eggTapSound)
				eggTapSound.Play();

			GetComponent<MakeObjectDraggable>().OnMouseUp();

			// Turning off the collider keeps later contacts with the bowl from repeating the
			// sequence.
			GetComponent<BoxCollider>().enabled = false;

			scriptToInvoke.Invoke(methodToInvoke,0.5f);
			
		}
	}
}
