/*
 * Turns this object about z to point from pivotPoint toward the touch while it is dragged. The
 * angle comes from the vector from the touch to the pivot, minus 180 degrees. For example, a touch
 * straight to the right of the pivot gives atan2 = 180 and a rotation of 0.
 */
using UnityEngine;

public class GestureRotationScript : MonoBehaviour {

	public float baseAngle;

	public Transform pivotPoint;

	public float rotationSpeed=10;

	Vector3 lastpos=Vector3.zero;

	void OnMouseDown()
	{
		Vector3 currentPos=Camera.main.ScreenToWorldPoint(Input.mousePosition);

		lastpos=currentPos;

		Vector2 diff=pivotPoint.position - currentPos;
		baseAngle = Mathf.Atan2(diff.y, diff.x) * 180/Mathf.PI;

		isRotating=false;

		transform.localEulerAngles = new Vector3(0, 0, baseAngle - 180);

		previousAngle=transform.localEulerAngles.z;
	}

	public bool isRotating;

	private float previousAngle;

	void OnMouseDrag () {

		Vector3 currentPos=Camera.main.ScreenToWorldPoint(Input.mousePosition);

		float magnitude=(currentPos-lastpos).magnitude;

		lastpos=currentPos;

		// Moves of 0.02 world units or less between frames leave the angle unchanged and clear
		// isRotating. Other code can read isRotating to tell a real turn from a still finger.
		if(magnitude>0.02f)
		{
			Vector2 diff=pivotPoint.position - currentPos;
			baseAngle = Mathf.Atan2(diff.y, diff.x) * 180/Mathf.PI;

			transform.localEulerAngles = new Vector3(0, 0, baseAngle - 180);

			isRotating=true;
			previousAngle=transform.localEulerAngles.z;
		}
		else
		{
			isRotating=false;
		}
	}

	void OnMouseUp()
	{
		isRotating=false;
	}
}
