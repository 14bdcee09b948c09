/*
 * Destroys its own game object as soon as it wakes.
 */
using UnityEngine;

public class DestroyOnStart : MonoBehaviour {
	// Use this for initialization
	void Awake () {
		Destroy(gameObject);
	}
}
