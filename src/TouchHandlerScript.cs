/*
 * Holds a static choice between the main and GUI cameras. BlockCameraEventsFor looks up the camera
 * for the given type, by the object name "GUI Camera" or "Main Camera". It then takes no action on
 * the camera it finds. UnBlockCameraEventsFor has an empty body.
 */
using UnityEngine;

public class TouchHandlerScript : MonoBehaviour {
	/// <summary>
	/// These values select which named camera object BlockCameraEventsFor looks up.
	/// </summary>
	public enum CameraType
	{
		MainCamera,
		GUICamera
	}

	public static CameraType cameraType;

	// Use this for initialization
	void Start () {
	}

	public static void BlockCameraEventsFor(CameraType _camera)
	{
		
		if(_camera == CameraType.GUICamera)
		{
			
			Camera guiCamera = GameObject.Find("GUI Camera").GetComponent<Camera>();
			
			if(guiCamera != null)
			{
			}
			
		}
		else if(_camera == CameraType.MainCamera)
		{
			Camera mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
			
			if(mainCamera != null)
			{
			}
		}
	}


	

	[SerializeField] private BoxCollider PopUpCollider;
	public static void UnBlockCameraEventsFor(CameraType _camera)
	{
	}
}
