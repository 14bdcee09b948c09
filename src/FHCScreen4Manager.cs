/*
 * Runs the flavor pouring step. Start hooks this script to the flavor selection screen, hides the
 * bag and the flow, and shrinks the mix to nothing. It also queues the mystery button after 0.2 s
 * and a possible interstitial after 0.5 s. OnSelectionChanged shows the bag, tints the bag, flow
 * and mix with the chosen flavor color, and restarts the fill. Update then fills the mix only
 * while the selection panel is hidden and the bag is tilted. Once the fill is complete it latches
 * isDonePouring and reports the screen done.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// for fhc screen4 pouring flavors
/// </summary>
public class FHCScreen4Manager : MonoBehaviour
{
    public GameObject flavorBag;
    public GameObject flavorFlow;
    public Transform flavorMix;
    public AudioSource pourSFX;
    private float factor;
    /// <summary>
    /// Once true, Update returns at the top, so OnScreenDone is reached a single time and no
    /// further pouring happens.
    /// </summary>
    private bool isDonePouring = false;

    void Start ()
    {
        FlavorSelectionScreenScript.instance.scriptToInvokeWhenItemChanged = this;
        SelectionScreenScript.instance.SetFlavorScreen();
        SelectionScreenScript.instance.BringItForward();
        flavorBag.SetActive( false );
        flavorFlow.SetActive( false );
        flavorMix.localScale = Vector3.zero;
        // Invoke looks the method up by its name string, so renaming SetMysteryButton silently
        // breaks this call.
        Invoke( "SetMysteryButton", 0.2f );
        StartCoroutine( WaitToShowInterstitial() );
    }

    void SetMysteryButton()
    {
        GamePlayCommonGUI.instance.mysteryButton.SetActive( true );
        GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = FlavorSelectionScreenScript.instance;
    }

    public void OnSelectionChanged()
    {
        //* For screen help.
        SelectionScreenScript.instance.StopPulsatingTopTab();

        //* One time thing.
        flavorBag.SetActive( true );
        // Bag, flow and mix all index the same colors entry, so the three always share one tint.
        flavorBag.GetComponent<Renderer>().material.SetColor( "_TintColor", FlavorSelectionScreenScript.instance.colors[FlavorSelectionScreenScript.instance.currentItemIndex] );
        flavorFlow.GetComponent<Renderer>().material.SetColor( "_TintColor", FlavorSelectionScreenScript.instance.colors[FlavorSelectionScreenScript.instance.currentItemIndex] );
        flavorMix.GetComponent<Renderer>().material.SetColor( "_TintColor", FlavorSelectionScreenScript.instance.colors[FlavorSelectionScreenScript.instance.currentItemIndex] );
        // The fill restarts from zero and the mix shrinks again, so each new flavor starts from an
        // empty tank.
        factor = 0;
        flavorMix.localScale = Vector3.zero;
        GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive( true );
    }
	
	void Update ()
    {
        if( isDonePouring == true )
            return;

        // Pouring is paused while the selection panel is on screen, so tilting behind it does
        // nothing.
        if( SelectionScreenScript.instance.isShown == true )
            return;

        //* Only pour flavors if the tank is tilted.
        if( flavorBag.transform.localEulerAngles.z > 85 )
        {
            GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive( false );

            //* Done pouring.
            if( factor >= 1 )
            {
                isDonePouring = true;
                flavorFlow.SetActive( false );
                OnScreenDone();

                if( pourSFX && pourSFX.isPlaying )
                    pourSFX.Stop();

                return;
            }

            //* Keep pouring.
            flavorFlow.SetActive( true );
            // At 0.2 per second a continuous tilt takes 5 seconds to reach 1. Untilted frames
            // pause the fill but keep its progress.
            factor += Time.deltaTime * 0.2f;
            // The mix grows twice as fast along x; at factor 0.5 its scale is (1, 0.5, 0.5).
            flavorMix.localScale = new Vector3( factor * 2.0f, factor, factor );

            if( pourSFX && !pourSFX.isPlaying )
                pourSFX.Play();
        }
        else //* Stop pouring.
        {
            if( pourSFX && pourSFX.isPlaying )
                pourSFX.Stop();

            flavorFlow.SetActive( false );
        }
    }  

    void OnScreenDone()
    {
        GamePlayCommonGUI.instance.OnScreenDone( false );
    }

	IEnumerator WaitToShowInterstitial ()
    {
		yield return new WaitForSeconds( 0.5f );

		//* Not pro yet.
		if( TTCommon.Instance != null && Game.noAdsUnlocked != 1 )
		{
		    TTCommon.Instance.ShowInterstitial( "sceneTransitions", false );
		}
	}
}
