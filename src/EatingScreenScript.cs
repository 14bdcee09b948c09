/*
 * Runs the final eating screen. On start it marks the current maker as completed, deselects every
 * topping, swaps the common GUI buttons and limits the eating camera to the Eating and BlenderMask
 * layers. It also schedules the celebration: confetti spawns every 0.05 s from 1 s until 2 s, and
 * the collider is enabled at 2 s, so biting starts only after the effect. Each click spawns a bite
 * mask at the pointer, plus a second mask for multilayered makers. Refresh rebuilds the screen by
 * destroying every bite mask and cloning this object.
 */
using UnityEngine;
using System.Collections;


public class EatingScreenScript : MonoBehaviour {

	/// <summary>
	/// Assigned in Start so other code can reach the live eating screen.
	/// </summary>
	public static EatingScreenScript instance;
	
	public Transform myCamera;
	
	public GameObject eatingMask;
	
	public GameObject confettiPrefab ;
	
	public Texture2D[] confetties ;

	public Transform myCamera2;
	
	public GameObject eatingMask2;
	
	void Start () {
		
		instance = this;
		// Runs first so the completion flags are already set when the rate-it check runs 1.5 s
		// later.
		SetMakerCompletion();
		
		ResizableObject[] allToppings = FindObjectsOfType<ResizableObject>();
		for(int i=0;i<allToppings.Length;i++)
		{
			allToppings[i].DeSelectItem();
		}


		// The second camera and eatingMask2 are used only for multilayered makers, matching the
		// branch in OnMouseDown.
		if(!ScreenManager.instance.isMakerMultiLayered)
		{
			myCamera2.gameObject.SetActive(false);
		}

		// Kept off until EnableEating runs at 2 s, so clicks during the intro make no bites.
		GetComponent<BoxCollider>().enabled = false;

		GamePlayCommonGUI.instance.eatAgainButton.SetActive(true);
		GamePlayCommonGUI.instance.captureButton.SetActive(true);
		// The capture button is visible but unclickable until EnableCamerabutton turns its
		// collider back on.
		GamePlayCommonGUI.instance.captureButton.transform.GetComponent<BoxCollider>().enabled = false;
		SelectionScreenScript.instance.myButton.SetActive(false);
		GamePlayCommonGUI.instance.mysteryButton.SetActive(false);
		GamePlayCommonGUI.instance.buyAllButton.SetActive(false);
		GamePlayCommonGUI.instance.homeButton.SetActive(false);
		
		GameObject popsicleMask = GameObject.Find("PopsicleShape");
		
		if(popsicleMask != null)
		{
			popsicleMask.layer = LayerMask.NameToLayer("Eating");
		}
		
		// The bitwise OR combines both layer bits, so this camera renders only objects on those
		// two layers.
		myCamera.GetComponent<Camera>().cullingMask = 1 << LayerMask.NameToLayer("Eating") | 1 << LayerMask.NameToLayer("BlenderMask");
		
		

		GamePlayCommonGUI.instance.ShowInstruction(Localization.Get("Eat"));
		
		ElationManager.instance.ShowElation();
		
		ElationManager.instance.Invoke("HideElation",1.5f);
		
		Invoke("EnableEating",2f);
		
		// Spawns confetti every 0.05 s starting at 1 s. HideDecorations cancels this at 2 s, which
		// gives about 20 pieces.
		InvokeRepeating("ShowDecorations",1f,0.05f);
		Invoke("HideDecorations",2f);
		
		if(Game.gameType == GameType.FrozenHotCocoaMaker || Game.gameType == GameType.SodaSlushieMaker)
		{
			GamePlayCommonGUI.instance.eatScreenInstructionText.text = "Tap Straw to Drink!";
		}

		SetCamResolution();
	}
	
	void EnableEating () {
		
		GetComponent<BoxCollider>().enabled = true;	
		
	}

	void SetCamResolution () {
		myCamera.GetComponent<Camera>().aspect = 0.667f;
		myCamera2.GetComponent<Camera>().aspect = 0.667f;

		// The tagged camera is looked up 0.005 s later, and the step is skipped if no such camera
		// exists.
		Invoke("SetNonEatingCameraAspect",0.005f);

		if(TTCommon.Instance)
		{
			TTCommon.Instance.SetupCameras();
		}
	}

	void SetNonEatingCameraAspect () {
		GameObject nonEatCam = GameObject.FindGameObjectWithTag("NonEatingLayerCamera");

		if(nonEatCam)
		{
		print("set aspect of non eat cam");
			nonEatCam.GetComponent<Camera>().aspect = 0.667f;

		}
	}

	
	public void Refresh () {
		
		GameObject[] eatingMasks = GameObject.FindGameObjectsWithTag("Eating Mask");
		
		foreach(GameObject go in eatingMasks)
		{
			Destroy(go);
		}
		
		// The clone runs Start again, which resets the timers, the collider and the buttons.
		// Destroy on the old object takes effect at the end of the frame.
		Instantiate(this.gameObject,transform.position,Quaternion.identity);
		Destroy(this.gameObject);
		
	}
	
	void ShowDecorations () {
		
		GameObject confetti = (GameObject) Instantiate(confettiPrefab,new Vector3(Random.Range(99.5f,100.5f),Random.Range(101,101)),Quaternion.identity);
		
		confetti.GetComponent<Renderer>().material.mainTexture = confetties[Random.Range(0,confetties.Length)];
		
		// Each confetti piece is removed 3 s after it spawns.
		Destroy(confetti,3f);
		
		// Every spawn starts its own coroutine, so the capture collider is enabled 3.1 s after
		// each spawn. The last one runs at about 5.1 s.
		StartCoroutine(EnableCamerabutton());
		
	}
	
	void HideDecorations () {
		
		CancelInvoke("ShowDecorations");
		
	}

	IEnumerator EnableCamerabutton () {
		yield return new WaitForSeconds(3.1f);
		GamePlayCommonGUI.instance.captureButton.transform.GetComponent<BoxCollider>().enabled = true;
	}
	
	void OnMouseDown () {
		
		if(GoalPopup.isCurrentlyShowing)
			return;

		Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// Bites use a fixed z of -2.2, whatever the pointer's depth.
		pos = new Vector3 (pos.x, pos.y, -2.2f);
		
		AudioManager.Play("eat");
		
		// Both masks share one random rotation so their shapes line up.
		Vector3 rot = new Vector3 (Random.Range(0f,360f), -90f, 90f);
		GameObject thisBite = (GameObject) Instantiate(eatingMask,pos,Quaternion.identity);
		
		thisBite.transform.localEulerAngles = rot;
		
		
		if(ScreenManager.instance.isMakerMultiLayered)
		{
			GameObject thisBite2 = Instantiate(eatingMask2,pos,Quaternion.identity) as GameObject;
			
			thisBite2.transform.localEulerAngles = rot;
			
		}
	}
	
	void SetMakerCompletion () {
		// Flags are ints where 1 marks a maker as completed. Only the flag for the current game
		// type is set.
		if(Game.gameType == GameType.IcecreamMaker)Game.isIcecreamCompleted = 1;
		
		if(Game.gameType == GameType.ColdCandyRocksMaker)Game.isColdCandyRocksCompleted = 1;
		
		if(Game.gameType == GameType.SodaSlushieMaker)Game.isSodaSlushieCompleted =1;
		
		if(Game.gameType == GameType.FrozenYoghurtMaker)Game.isFrozenYogurtCompleted =1;
		
		if(Game.gameType == GameType.FrozenHotCocoaMaker)Game.isHotCocoaCompleted =1;
		
		if(Game.gameType == GameType.PopsiclesMaker)Game.isPopsicleCompleted =1;
		
		
		Invoke("ShowGoalMetPopup",1.5f);
		
	}
	
	void ShowGoalMetPopup () {
		
		// Shows the rate-it popup once ice cream, soda slushie and cold candy rocks are all
		// completed.
		if((Game.isIcecreamCompleted == 1 && Game.isSodaSlushieCompleted == 1 && Game.isColdCandyRocksCompleted == 1) || 
		   (Game.isIcecreamCompleted == 1 && Game.isSodaSlushieCompleted == 1 && Game.isColdCandyRocksCompleted == 1 && Game.isFrozenYogurtCompleted == 1 && Game.isHotCocoaCompleted == 1 && Game.isPopsicleCompleted == 1))
		{
			RateItHandler.ShowRateItPopup();
			
		}
		
		
	}
	
	
	
}
