/*
 * Holds scene audio sources set in the inspector and exposes them through a static instance
 * assigned in Awake, so the last one to wake is the one used.
 */
using UnityEngine;

public class SoundFxManager : MonoBehaviour {
	public static SoundFxManager instance;
	
	public AudioSource buttonTapSound;
	public AudioSource screenTappedSound;
	public AudioSource ingredientPickedSound;
	public AudioSource gameOverSound;
	public AudioSource gameMusic;
	public AudioSource pointScored;
	public AudioSource eatingSound;
	public AudioSource cameraSound;
	
	void Awake() {
		instance = this;
	}
}
