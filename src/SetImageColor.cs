/*
 * On Awake, sets the renderer material's _TintColor to the inspector color, alpha included.
 */
using UnityEngine;

public class SetImageColor : MonoBehaviour {

	public Color color;
	
	void Awake()
    {
		GetComponent<Renderer>().material.SetColor("_TintColor", color);
	}
}
