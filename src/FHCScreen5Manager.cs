using UnityEngine;

/// <summary>
/// For fhc screen5 base mix tank set flavor color.
/// </summary>
public class FHCScreen5Manager : MonoBehaviour
{
    public Renderer flavorMix;
    public Renderer finalMix;

	void Start()
    {
        flavorMix.GetComponent<Renderer>().material.SetColor( "_TintColor", FlavorSelectionScreenScript.instance.colors[FlavorSelectionScreenScript.instance.currentItemIndex] );
        finalMix.GetComponent<Renderer>().material.SetColor( "_TintColor", FlavorSelectionScreenScript.instance.colors[FlavorSelectionScreenScript.instance.currentItemIndex] );
	}
}
