/*
 * Records in a static flag whether this collider is pressed; IcecreamScreen7Manager polls the flag
 * every frame.
 */
using UnityEngine;

public class MachineScript : MonoBehaviour {

	public static bool isMouseDown = false;
	void Start () {
	
	}

	void OnMouseDown ()
	{
		isMouseDown = true;
	}

	void OnMouseUp ()
	{
		isMouseDown = false;
	}
}
