/*
 * Runs the flavor-pouring step. Start registers this script with the flavor selector and opens the
 * shared selection screen. Each pick tints the bag, stream and mix in the chosen color and
 * restarts the mix from zero. Update grows the mix while the bag is tilted past 85 degrees and the
 * selector is hidden, and stops for good once the mix is full.
 */
using UnityEngine;

public class CCRScreen3Manager : MonoBehaviour {
	
	public GameObject flavorBag, flavorFlow;
	public Transform flavorMix;
	public AudioSource pourSound;
	float factor;
	bool isDonePouring;
	
	// Use this for initialization
	void Start () 
	{
		FlavorSelectionScreenScript.instance.scriptToInvokeWhenItemChanged = this;
		SelectionScreenScript.instance.SetFlavorScreen();
		SelectionScreenScript.instance.BringItForward();
		flavorBag.SetActive(false);
		flavorFlow.SetActive(false);
		flavorMix.localScale = Vector3.zero;
		// Called by name 0.2 s after Start; renaming SetMysteryButton breaks this without a
		// compile error.
		Invoke("SetMysteryButton",0.2f);
	}
	
	void SetMysteryButton()
	{
		GamePlayCommonGUI.instance.mysteryButton.SetActive(true);
		GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = FlavorSelectionScreenScript.instance;
	}
	
	public void OnSelectionChanged()
	{
		SelectionScreenScript.instance.StopPulsatingTopTab();
		
		flavorBag.SetActive(true);
		flavorBag.GetComponent<Renderer>().material.SetColor("_TintColor",FlavorSelectionScreenScript.instance.colors [ FlavorSelectionScreenScript.instance.currentItemIndex]);
		flavorFlow.GetComponent<Renderer>().material.SetColor("_TintColor",FlavorSelectionScreenScript.instance.colors[ FlavorSelectionScreenScript.instance.currentItemIndex]);
		flavorMix.GetComponent<Renderer>().material.SetColor("_TintColor",FlavorSelectionScreenScript.instance.colors[ FlavorSelectionScreenScript.instance.currentItemIndex]);
		// A new pick restarts the fill, so switching flavors mid-pour empties the mix.
		factor = 0.0f;
		flavorMix.localScale = Vector3.zero;
		GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive(true);
	}
	
	void Update()
	{
		if(isDonePouring)
			return;

		// Pouring pauses while the selection screen is up.
		if(SelectionScreenScript.instance.isShown) {
			return;
		}
	
		if(flavorBag.transform.localEulerAngles.z > 85.0f)
		{
			GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive(false);
			if(factor >= 1.0f)
			{
				isDonePouring = true;
				flavorFlow.SetActive(false);
				if(pourSound && pourSound.isPlaying)
				{
					pourSound.Stop();
				}
				OnScreenDone();
				return;
			}
			flavorFlow.SetActive(true);
			// At 0.2 per second, about 5 s of tilt fills the mix. The check above ends pouring on
			// the first frame that factor has reached 1, when the mix is roughly (2, 1, 1).
			factor += Time.deltaTime * 0.2f;
			
			flavorMix.localScale = new Vector3(factor * 2.0f,factor,factor);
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
			flavorFlow.SetActive(false);
		}
	}
	
	void OnScreenDone()
	{
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
}
