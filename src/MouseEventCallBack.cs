/*
 * Forwards mouse-down and mouse-up on this object's collider to a method named on an assigned
 * script, invoked with zero delay; either side is skipped when its script is unassigned.
 */
using UnityEngine;

public class MouseEventCallBack : MonoBehaviour {

	public MonoBehaviour scriptToInvokeOnMouseDown;
	public MonoBehaviour scriptToInvokeOnMouseUp;
	public string methodToInvokeOnMouseDown;
	public string methodToInvokeOnMouseUp;

	void OnMouseDown()
	{
		if (scriptToInvokeOnMouseDown) {
			scriptToInvokeOnMouseDown.Invoke (methodToInvokeOnMouseDown, 0);
		}
	}

	void OnMouseUp()
	{
		if (scriptToInvokeOnMouseUp) {
			scriptToInvokeOnMouseUp.Invoke (methodToInvokeOnMouseUp, 0);
		}
	}
}
