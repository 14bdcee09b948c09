/*
 * Registers itself as the static instance and finds the camera tagged MainCamera when it wakes.
 */
using UnityEngine;

public class FaderScript : MonoBehaviour
{
	public static FaderScript instance;
	
	public float fadeOutTime = 0.5f;
	GameObject mainCam;
	
	void Awake() {
		instance = this;
		mainCam = GameObject.FindGameObjectWithTag("MainCamera");
	}

	void Start () {	
		SetUpSceneCameras();
	}

	void SetUpSceneCameras ()
	{
		
	}	
}
