/*
 * Plays the assigned clip on click, adding an AudioSource the first time; each click restarts the
 * clip, and with no clip nothing plays.
 */
using UnityEngine;

public class SoundOnMouseDown : MonoBehaviour
{
	public AudioClip clip;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	void OnMouseDown()
	{
		if(!clip)
			return;
		if(GetComponent<AudioSource>()==null)
			gameObject.AddComponent<AudioSource>();
		
		GetComponent<AudioSource>().clip = clip;
		GetComponent<AudioSource>().Play();
	}
}
