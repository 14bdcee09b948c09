/*
 * Runs the ingredient step where vanilla, an egg and dry ingredients are added. A counter starts
 * at three and goes down once per ingredient, from the pouring logic in FixedUpdate or from the
 * egg and dry-ingredient callbacks. At zero, OnScreenDone reports completion to GamePlayCommonGUI
 * once.
 */
using UnityEngine;

public class IcecreamScreen1Manager : MonoBehaviour
{
	bool isFinished;

	public GameObject eggCrack1;
	public GameObject eggCrack2;
	public GameObject eggYork;
	public GameObject fullEgg;

	public GameObject vanillaBottle;
	public GameObject vanillaPourImage;
	public float pouringAngle;
	public float fillingSpeed;

	float targetLiquidVanillaMaxHeight;
	public Transform targetLiquidVanilla;

	public AudioSource liquidPourSound;
	public AudioSource eggCrackedSound;

	float currentHeight;
	int totalStuffsToBeAdded=3;

	// Use this for initialization
	void Start ()
	{
		GamePlayCommonGUI.instance.ShowInstruction(Localization.Get("CHScreen2-1"));
		// The liquid's authored Y scale becomes the full level, and the liquid then starts empty.
		targetLiquidVanillaMaxHeight = targetLiquidVanilla.localScale.y;
		targetLiquidVanilla.localScale = new Vector3(targetLiquidVanilla.localScale.x, 0 ,targetLiquidVanilla.localScale.z);
		eggCrack1.SetActive(false);
		eggCrack2.SetActive(false);
		eggYork.SetActive(false);
	}
	
	void FixedUpdate ()
	{
		if(totalStuffsToBeAdded == 0)
		{
			OnScreenDone();
			return;
		}
		
		// Pouring happens only while the bottle is shown and its Z rotation (in Unity's 0–360
		// range) exceeds pouringAngle.
		if(vanillaBottle.transform.localEulerAngles.z > pouringAngle && vanillaBottle.activeSelf)
		{
			vanillaPourImage.SetActive(true);
			
			// The level rises by fillingSpeed per second. For example, a speed of 0.5 fills a full
			// height of 1 in about two seconds of tilting.
			currentHeight += fillingSpeed * Time.deltaTime;
			targetLiquidVanilla.localScale = new Vector3(targetLiquidVanilla.localScale.x, currentHeight, targetLiquidVanilla.localScale.z);
			
			if(liquidPourSound && !liquidPourSound.isPlaying)
			{
				liquidPourSound.Play();
			}
			
			if(targetLiquidVanilla.localScale.y >= targetLiquidVanillaMaxHeight)
			{
				currentHeight = 0;
				vanillaPourImage.SetActive(false);
				// Hiding the bottle stops further pours, so vanilla is counted only once.
				vanillaBottle.SetActive(false);
				totalStuffsToBeAdded--;
				if(liquidPourSound && liquidPourSound.isPlaying)
				{
					liquidPourSound.Stop();
				}
				print("Vanilla added");
			}
		}
		else
		{
			if(liquidPourSound.isPlaying)
			{
				liquidPourSound.Stop();
			}
			vanillaPourImage.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// Plays one-second shell and yolk animations. OnEggAdded is invoked after the same second, so
	/// the counter goes down when the animation ends.
	/// </summary>
	internal void CrackEgg()
	{
		fullEgg.SetActive(false);
		eggCrack1.SetActive(true);
		eggCrack2.SetActive(true);
		eggYork.SetActive(true);
		if(eggCrackedSound)
		{
			eggCrackedSound.Play();
		}
		
		iTween.RotateTo(eggCrack1, new Vector3(0, 0, -30), 1);
		iTween.RotateTo(eggCrack2, new Vector3(0, 0, 30), 1);
		iTween.MoveTo(eggYork, new Vector3(0, -2.3f,0), 1);
		iTween.ScaleFrom(eggYork, Vector3.zero, 1);
		Invoke("OnEggAdded", 1);
	}
	
	public void OnEggAdded()
	{
		totalStuffsToBeAdded--;
		// Only the shells are hidden; the yolk stays in the bowl.
		eggCrack1.SetActive(false);
		eggCrack2.SetActive(false);
		if(totalStuffsToBeAdded==0)
		{
			OnScreenDone();
		}
	}
	
	public void OnDryIngredientsAdded()
	{
		totalStuffsToBeAdded--;
		if(totalStuffsToBeAdded==0)
		{
			OnScreenDone();
		}
	}
	
	internal void OnScreenDone()
	{
		// FixedUpdate keeps calling this once the counter reaches zero, so this guard limits the
		// report to one.
		if(isFinished){			
			return;
		}
		isFinished = true;		
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
}
