/*
 * Runs the popsicle decoration step. Start publishes the static instance, sets up the mask camera,
 * switches the shared selection panel to backgrounds and makes each background pick call
 * OnScreenDone. It then hides the carried-over popsicle, and SetPopsicle grows it in over about
 * 2.7 s before moving the mask and toppings under this screen.
 */
using UnityEngine;
using System.Collections;

public class PopsicleScreen8Manager : MonoBehaviour {
	#region Public Members
	public static PopsicleScreen8Manager instance;
    public GameObject maskCam;
	#endregion
	#region Private Members
	private GameObject popsicleObject;
	private bool isFinished;
	#endregion

	#region Initialization
	private void Start ()
	{
		instance = this;
        maskCam.GetComponent<Camera>().aspect = 0.667f;
        if (TTCommon.Instance)
            TTCommon.Instance.SetupCameras();
        
		InitializeDecorationScreen();
		popsicleObject = GameObject.Find("PopSicleObject");
		popsicleObject.transform.localScale = Vector3.zero;
		popsicleObject.GetComponent<Collider>().enabled = false;
		// Parenting the popsicle to this screen makes it travel with the screen when it is
		// tweened.
		popsicleObject.transform.parent = this.transform;
		StartCoroutine(SetPopsicle());
	}

	private IEnumerator SetPopsicle()
	{
		// Timeline: wait 1.1 s, scale to 1.2 over 0.5 s, wait 0.6 s, reset the child transform,
		// wait 1.0 s, then detach the mask and toppings.
		yield return new WaitForSeconds(1.1f);
		iTween.ScaleTo(popsicleObject,new Vector3(1.2f,1.2f,1.2f),0.5f);
		yield return new WaitForSeconds(0.6f);
		var popsicle = popsicleObject.transform.GetChild(0);
		popsicle.transform.localScale = new Vector3(1,1,1);
		popsicleObject.transform.localPosition = new Vector3(0,0,0);
		popsicle.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		yield return new WaitForSeconds(1.0f);
		UnparentPopsicle();
	}

	private void UnparentPopsicle()
	{
		GameObject mouldMask = GameObject.Find("PopsicleMask");
		mouldMask.transform.parent = this.transform;
		GameObject[] gos = GameObject.FindGameObjectsWithTag("PopsicleTopping");
		for(int i = 0;i<gos.Length;i++)
		{
			gos[i].transform.parent = this.transform;
		}
	}

	
	private void InitializeDecorationScreen()
	{
		SelectionScreenScript.instance.currentScreentype = SelectionScreenScript.CurrentScreenType.Decorations;
		
		SelectionScreenScript.instance.SetBackGroundScreen();
		
		SelectionScreenScript.instance.BringItForward();
		GamePlayCommonGUI.instance.mysteryButton.SetActive(true);
		GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = BackGroundSelectionScreenScript.instance;	
		GamePlayCommonGUI.instance.nextScreenType = GamePlayCommonGUI.ScreenType.Eating;

		BackGroundSelectionScreenScript.instance.scriptToCallWhenItemChanged = this;
		// Stored as a string, so it must match the name of OnScreenDone below.
		BackGroundSelectionScreenScript.instance.methodToCall = "OnScreenDone";
		AudioManager.Play("maker_finished");
	}

	public void OnScreenDone()
	{
		// Repeated background picks show the next-screen button only once.
		if(isFinished)
			return;
		isFinished = true;
		GamePlayCommonGUI.instance.nextScreenButton.SetActive(true);
	}
	#endregion
    
}
