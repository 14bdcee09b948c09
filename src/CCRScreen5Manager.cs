/*
 * Runs the bowl-pouring step in the flavor color. Tilting the bowl past 75 degrees shows the flow,
 * shrinks the bowl contents and grows the mixture blob. When factor is full, the bowl is hidden
 * and the screen is reported done once. Half a second after start, an interstitial may be shown.
 */
using UnityEngine;
using System.Collections;

public class CCRScreen5Manager : MonoBehaviour {

	public Transform bowl;
	public Transform bowlMix;
	Transform bowlMixPivot;
	
	public GameObject  bowlMixFlow;
	public Transform mixtureBlob;
	
	Color flavorColor;
	float factor;
	
	bool isFinished;
	public AudioSource pourSound;
	
	// Use this for initialization
	void Start () 
	{
		flavorColor = FlavorSelectionScreenScript.instance.colors[ FlavorSelectionScreenScript.instance.currentItemIndex];
		bowlMix.GetComponent<Renderer>().material.SetColor("_TintColor",flavorColor);
		
		bowlMixFlow.SetActive(false);
		
		// The parent is scaled rather than the mix itself, so the mix shrinks relative to the
		// parent's origin.
		bowlMixPivot = bowlMix.parent;
		
		bowlMixFlow.GetComponent<Renderer>().material.SetColor("_TintColor",flavorColor);
		mixtureBlob.GetComponent<Renderer>().material.SetColor("_TintColor",flavorColor);
		mixtureBlob.localScale = Vector3.zero;
		GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive(true);
		StartCoroutine(WaitToShowInterstitial());
	}
	
	void Update()
	{
		if(isFinished) {
			return;
		}
	
		if(bowl.localEulerAngles.z > 75.0f)
		{
			if(GamePlayCommonGUI.instance.tiltDeviceHelp.activeSelf) { 
				GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive(false);
			}
			if(factor >= 1.0f)
			{
				bowl.gameObject.SetActive(false);
				OnScreenDone();
				return;
			}
			bowlMixFlow.SetActive(true);
			// At 0.4 per second, about 2.5 s of tilt fills it. At factor 0.5 the contents scale to
			// (0.75, 0.5) and the blob to (0.5, 0.5), with z kept.
			factor += Time.deltaTime * 0.4f;
			
			bowlMixPivot.localScale = new Vector3(1.0f - (factor * 0.5f),1.0f - factor,bowlMixPivot.localScale.z);
			mixtureBlob.localScale = new Vector3(factor,factor,mixtureBlob.localScale.z);
			if(pourSound && !pourSound.isPlaying)
			{
				pourSound.Play();
			}
		}
		else
		{
			if(pourSound && pourSound.isPlaying)
			{
				pourSound.Stop();
			}
			bowlMixFlow.SetActive(false);
		}
	}
	
	void OnScreenDone()
	{
		// Both the full-factor path and any repeat call land here; the flag makes the report
		// happen once.
		if(isFinished)
			return;
		if(pourSound && pourSound.isPlaying)
		{
			pourSound.Stop();
		}
		isFinished = true;
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
	
	IEnumerator WaitToShowInterstitial(){
		yield return new WaitForSeconds(0.5f);
		// Skipped when the no-ads unlock equals 1 or the ad helper has no instance.
		if(TTCommon.Instance != null && Game.noAdsUnlocked != 1)
		{
			TTCommon.Instance.ShowInterstitial("sceneTransitions" , false);	
		}
	}
}
