/*
 * Keeps the GameObject it is attached to alive across scene loads by calling DontDestroyOnLoad
 * once at start.
 */
using UnityEngine;

public class DoNotDistroy : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
