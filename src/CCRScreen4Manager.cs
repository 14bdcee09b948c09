/*
 * Tints the flavor-mix and final-mix renderers with the flavor selector's current color, once at
 * start.
 */
using UnityEngine;

public class CCRScreen4Manager : MonoBehaviour
{
	public Renderer flavorMix;
	public Renderer finalMix;
	// Use this for initialization
	void Start ()
	{
		flavorMix.GetComponent<Renderer>().material.SetColor("_TintColor",FlavorSelectionScreenScript.instance.colors[ FlavorSelectionScreenScript.instance.currentItemIndex]);
		finalMix.GetComponent<Renderer>().material.SetColor("_TintColor",FlavorSelectionScreenScript.instance.colors [ FlavorSelectionScreenScript.instance.currentItemIndex]);
	}
}
