/*
 * Runs the soda pouring step. Start applies the chosen bottle and glass textures and the soda
 * tint, and sets the glass liquid to zero height. On each physics step where the bottle's z
 * rotation exceeds pouringAngle, the stream and sound play and the liquid's y scale grows by speed
 * per second. When it reaches 1, pouring stops and the screen is reported done.
 */
using UnityEngine;

public class SSScreen5Manager : MonoBehaviour {

	public GameObject sodaBottle;
	public GameObject glassBottle;
	public float pouringAngle;
	public GameObject sodaPour;
	public float speed;
	public Transform glassLiquid;
	public Renderer sodaFill;
	public AudioSource pourSFX;



	float factor;
	bool isFinished;
	void Start () {
		sodaBottle.GetComponent<Renderer>().material.mainTexture = SodaBottleSelectionScreenScript.instance.bottleTexture[SodaBottleSelectionScreenScript.instance.currentItemIndex];
		glassBottle.GetComponent<Renderer>().material.mainTexture = SodaGlassSelectionScreenScript.instance.bottleTexture[SodaGlassSelectionScreenScript.instance.currentItemIndex];
		glassLiquid.localScale = new Vector3(glassLiquid.localScale.x,0f,glassLiquid.localScale.z);

		sodaPour.GetComponent<Renderer>().material.SetColor("_TintColor",SodaBottleSelectionScreenScript.instance.sodaColor[SodaBottleSelectionScreenScript.instance.currentItemIndex]);

		sodaFill.material.SetColor("_TintColor",SodaBottleSelectionScreenScript.instance.sodaColor[SodaBottleSelectionScreenScript.instance.currentItemIndex]);

		GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive(true);

	}
	void FixedUpdate () {

		// Compares the bottle's local z rotation with the threshold on every physics step.
		if(sodaBottle.transform.localEulerAngles.z > pouringAngle)
		{
			GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive(false);

			// Once full, this branch runs on every tilted step, and isFinished keeps OnScreenDone
			// from reporting more than once.
			if(factor>=1f)
			{
				sodaPour.SetActive(false);
				
				if(pourSFX && pourSFX.isPlaying)
				{
					pourSFX.Stop();
				}
				OnScreenDone();
				return;
			}

			sodaPour.SetActive(true);
			
			// With speed 0.5, filling takes 2 s of tilting. Progress is kept if the bottle is
			// lifted back mid-pour.
			factor+=Time.deltaTime*speed;
			
			glassLiquid.localScale = new Vector3(glassLiquid.localScale.x,factor,glassLiquid.localScale.z);

			if(pourSFX && !pourSFX.isPlaying)
			{
				pourSFX.Play();
			}
		}
		else
		{
			if(pourSFX && pourSFX.isPlaying)
			{
				pourSFX.Stop();
			}

			// Below the threshold the stream hides and the sound stops, but factor is kept.
			sodaPour.SetActive(false);
		}

	}

	void OnScreenDone () {

		if(isFinished)	return;
		isFinished = true;
		GamePlayCommonGUI.instance.OnScreenDone (false);

	}
		


}
