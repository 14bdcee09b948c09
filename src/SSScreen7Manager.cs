/*
 * Sets up the decoration step. It applies the chosen soda colours and glass texture, turns the
 * shared selection panel into a vertical background picker, and slides the non-eating camera in
 * from x 0. Choosing a background calls OnScreenDone by name, which shows the next button once.
 * The next screen is set to Eating.
 */
using UnityEngine;

public class SSScreen7Manager : MonoBehaviour {

	/// <summary>
	/// Assigned in Start so other code can reach this screen.
	/// </summary>
	public static SSScreen7Manager instance;
	public Renderer froth;
	public GameObject glassBottle;
	public Renderer sodaFill;
	public GameObject noneatLayerCamera;
	bool isFinished;
	void Start () {

		instance = this;

		// Uses the same 0.667 aspect as the eating screen's cameras.
		noneatLayerCamera.GetComponent<Camera>().aspect = 0.667f;

		if(TTCommon.Instance)
		{
			TTCommon.Instance.SetupCameras();
		}

		// Subtracting a colour with only 0.6 alpha lowers froth opacity, so an opaque soda colour
		// gives alpha 0.4.
		froth.material.SetColor("_TintColor",SodaBottleSelectionScreenScript.instance.sodaColor[SodaBottleSelectionScreenScript.instance.currentItemIndex] - new Color(0f,0f,0f,0.6f));
		sodaFill.material.SetColor("_Color",SodaBottleSelectionScreenScript.instance.sodaColor[SodaBottleSelectionScreenScript.instance.currentItemIndex]);
		glassBottle.GetComponent<Renderer>().material.mainTexture = SodaGlassSelectionScreenScript.instance.bottleTexture[SodaGlassSelectionScreenScript.instance.currentItemIndex];
		InitializeDecorationScreen();

	}

	void InitializeDecorationScreen () {

		SelectionScreenScript.instance.backDrop.SetActive(true);


		SelectionScreenScript.instance.scrollView.movement = UIScrollView.Movement.Vertical;
		// The scroll view and clip offset are reset to zero before the panel is placed at y 200.
		SelectionScreenScript.instance.scrollView.transform.localPosition = (Vector2.zero);
		SelectionScreenScript.instance.scrollView.GetComponent<UIPanel>().clipOffset = Vector2.zero;
		SelectionScreenScript.instance.scrollView.transform.localPosition = new Vector3 (0f, 200f, 0f);
		SelectionScreenScript.instance.itemPopulationScript.startingPos.y = 0f;
		// Items are laid out from y 0 with a 170 unit horizontal gap.
		SelectionScreenScript.instance.itemPopulationScript.xGap = 170f;

		SelectionScreenScript.instance.currentScreentype = SelectionScreenScript.CurrentScreenType.Decorations;
		SelectionScreenScript.instance.SetBackGroundScreen ();
		SelectionScreenScript.instance.BringItForward ();
		GamePlayCommonGUI.instance.mysteryButton.SetActive(true);
		GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = BackGroundSelectionScreenScript.instance;
		GamePlayCommonGUI.instance.nextScreenType = GamePlayCommonGUI.ScreenType.Eating;
		BackGroundSelectionScreenScript.instance.scriptToCallWhenItemChanged = this;
		// The string matches OnScreenDone below, which is called by name when a background is
		// picked.
		BackGroundSelectionScreenScript.instance.methodToCall = "OnScreenDone";

		// Moves the camera over 1 s from x 0 to its current position.
		iTween.MoveFrom(noneatLayerCamera, new Vector3(0f,noneatLayerCamera.transform.position.y,noneatLayerCamera.transform.position.z), 1f);

		AudioManager.Play("maker_finished");
	}

	public void OnScreenDone () {

		if(isFinished)	return;
		// Only the first background pick shows the next button; later picks return early.
		isFinished = true;

		GamePlayCommonGUI.instance.nextScreenButton.SetActive(true);
	}

	
}
