/*
 * Runs the wet-ingredient step. The water and corn syrup levels start at zero height and grow
 * while their bottle is tilted past pouringAngle. The public OnDryIngredientsAdded counts the
 * third ingredient. totalStuffsToBeAdded counts down from three, and whichever path takes it to
 * zero finishes the screen, once only, through isFinished. The pouring sound follows a per-step
 * flag that is true while either bottle pours.
 */
using UnityEngine;

public class CCRScreen1Manager : MonoBehaviour {

	public GameObject waterBottle, waterPourImage, cornSyrupBottle, syrupPourImage;
	public float pouringAngle, fillingSpeed;
	private float targetLiquidWaterMaxHeight;
	public Transform targetLiquidWater;
	private float targetLiquidCornSyrupMaxHeight;
	public Transform targetLiquidCornSyrup;
	bool isFinished;
	
	private PackedSprite waterFillAnimation;
	private PackedSprite syrupFillAnimation;
	
	/// <summary>
	/// Filling the water, filling the syrup and each OnDryIngredientsAdded call each subtract one.
	/// </summary>
	private int totalStuffsToBeAdded = 3;
	
	public AudioSource liquidPourSound;
	
	private float currentHeight;
	private bool isLiquidPouring;
	
	// Use this for initialization
	void Start () 
	{
		GamePlayCommonGUI.instance.ShowInstruction(Localization.Get("CHScreen2-1"));
		// The editor-set height is kept as the full level, then the liquid is collapsed to zero so
		// pouring grows it back.
		targetLiquidWaterMaxHeight = targetLiquidWater.localScale.y;
		targetLiquidWater.localScale = new Vector3(targetLiquidWater.localScale.x,0.0f,targetLiquidWater.localScale.z);
		
		targetLiquidCornSyrupMaxHeight = targetLiquidCornSyrup.localScale.y;
		targetLiquidCornSyrup.localScale = new Vector3(targetLiquidCornSyrup.localScale.x,0.0f,targetLiquidCornSyrup.localScale.z);
		
		waterFillAnimation = targetLiquidWater.GetChild(0).GetComponent<PackedSprite>();
		syrupFillAnimation = targetLiquidCornSyrup.GetChild(0).GetComponent<PackedSprite>();
	}
	
	void FixedUpdate()
	{
		// Once everything is in, this runs on every physics step, but the isFinished guard in
		// OnScreenDone tells the GUI only once.
		if(totalStuffsToBeAdded == 0)
		{
			if(liquidPourSound && liquidPourSound.isPlaying)
			{
				liquidPourSound.Stop();
			}
			OnScreenDone();
			return;
		}
		
		if(waterBottle.transform.localEulerAngles.z > pouringAngle && waterBottle.activeSelf)
		{
			waterPourImage.SetActive(true);
			isLiquidPouring = true;
			
			// Inside FixedUpdate, Time.deltaTime is the fixed step. With fillingSpeed 0.5, a full
			// height of 1 and a 0.02 s step, each step adds 0.01, so the glass fills after 100
			// steps, about 2 s of tilting.
			currentHeight = targetLiquidWater.localScale.y + fillingSpeed * Time.deltaTime;
			targetLiquidWater.localScale = new Vector3(targetLiquidWater.localScale.x,currentHeight,targetLiquidWater.localScale.z);
			
			if(targetLiquidWater.localScale.y >= targetLiquidWaterMaxHeight)
			{
				currentHeight = 0.0f;
				waterPourImage.SetActive(false);
				// Hiding the bottle sends later steps into the else branch, so this source can't
				// be counted twice.
				waterBottle.SetActive(false);
				totalStuffsToBeAdded--;
				waterFillAnimation.StopAnim();
				print("water added");
			}
		}
		else if (waterBottle.transform.localEulerAngles.z < pouringAngle || !waterBottle.activeSelf)
		{
			isLiquidPouring = false;
			waterPourImage.SetActive(false);
		}
		
		if(cornSyrupBottle.transform.localEulerAngles.z > pouringAngle && cornSyrupBottle.activeSelf)
		{
			syrupPourImage.SetActive(true);
			isLiquidPouring = true;
			currentHeight = targetLiquidCornSyrup.localScale.y + fillingSpeed * Time.deltaTime;
			targetLiquidCornSyrup.localScale = new Vector3(targetLiquidCornSyrup.localScale.x,currentHeight,targetLiquidCornSyrup.localScale.z);
			if(targetLiquidCornSyrup.localScale.y >= targetLiquidCornSyrupMaxHeight)
			{
				currentHeight = 0.0f;
				syrupPourImage.SetActive(false);
				cornSyrupBottle.SetActive(false);
				totalStuffsToBeAdded--;
				syrupFillAnimation.StopAnim();
				print("corn syrup added");
			}
		}
		else if (cornSyrupBottle.transform.localEulerAngles.z < pouringAngle || !cornSyrupBottle.activeSelf)
		{
			syrupPourImage.SetActive(false);
		}
		
		// The syrup branch only ever sets the flag to true, so it stays true when either bottle
		// poured this step.
		if(isLiquidPouring)
		{
			if(liquidPourSound && !liquidPourSound.isPlaying)
			{
				liquidPourSound.Play();
			}
		}
		else
		{
			if(liquidPourSound && liquidPourSound.isPlaying)
			{
				liquidPourSound.Stop();
			}
		}
	}

	public void OnDryIngredientsAdded()
	{
		// The dry ingredients can be the last of the three, so this path may also finish the
		// screen.
		totalStuffsToBeAdded--;
		if(totalStuffsToBeAdded == 0)
		{
			OnScreenDone();
		}
	}
	
	internal void OnScreenDone()
	{
		if(isFinished)
			return;
		isFinished = true;
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
}
