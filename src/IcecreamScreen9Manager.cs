/*
 * Prepares the decoration screen. It tints the ice creams with the chosen flavor, sets the camera
 * aspect, switches the shared selection UI into decorations mode, and slides the camera in. The
 * background selector is given this script and the method name OnScreenDone, which shows the next
 * button once. Eating is set as the screen after this one.
 */
using UnityEngine;

public class IcecreamScreen9Manager : MonoBehaviour {

	public Renderer[] icecreams;

	private Color icecreamColor;
	public GameObject noneatLayerCamera;
	public static IcecreamScreen9Manager instance;
	private bool isFinished;

	void Start () {

		instance = this;
		// The aspect is set to about 2:3 before the camera setup runs.
		noneatLayerCamera.GetComponent<Camera> ().aspect = 0.667f;

		if (TTCommon.Instance)
			TTCommon.Instance.SetupCameras ();
		
		icecreamColor = IcecreamFlavorSelectionScreenScript.instance.colors [IcecreamFlavorSelectionScreenScript.instance.currentItemIndex];
		for (int i = 0; i < icecreams.Length; i++) {
			icecreams [i].material.SetColor ("_TintColor", icecreamColor);
		}
		InitializeDecorationScreen ();
	}

	void InitializeDecorationScreen ()
	{
		SelectionScreenScript.instance.currentScreentype = SelectionScreenScript.CurrentScreenType.Decorations;
		SelectionScreenScript.instance.SetBackGroundScreen ();
		SelectionScreenScript.instance.BringItForward ();
		GamePlayCommonGUI.instance.mysteryButton.SetActive (true);
		// The mystery button is routed to the background selector for this screen.
		GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = BackGroundSelectionScreenScript.instance;
		GamePlayCommonGUI.instance.nextScreenType = GamePlayCommonGUI.ScreenType.Eating;
		BackGroundSelectionScreenScript.instance.scriptToCallWhenItemChanged = this;
		// The method is stored as a string, so renaming OnScreenDone also requires updating this
		// value.
		BackGroundSelectionScreenScript.instance.methodToCall = "OnScreenDone";
		// MoveFrom places the camera at x = 0 and animates it back to its current position over
		// one second.
		iTween.MoveFrom (noneatLayerCamera, new Vector3 (0, noneatLayerCamera.transform.position.y, noneatLayerCamera.transform.position.z), 1F);
		AudioManager.Play ("maker_finished");
	}

	/// <summary>
	/// Later calls do nothing once isFinished is set.
	/// </summary>
	public void OnScreenDone ()
	{
		if (isFinished) {
			return;
		}
	
		isFinished = true;
		GamePlayCommonGUI.instance.nextScreenButton.SetActive (true);
	}
}
