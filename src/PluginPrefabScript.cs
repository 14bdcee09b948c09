/*
 * Keeps this object alive across scene loads, then loads the scene "Main Menu".
 */
using UnityEngine;

public class PluginPrefabScript : MonoBehaviour {
	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}

	// Use this for initialization
	void Start () {
		Application.LoadLevel("Main Menu");
	}
	

}
