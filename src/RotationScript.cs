/*
 * While rotate is set, adds speed degrees about z on every physics step. With a 0.02 s step, a
 * speed of 1 is 50 degrees per second.
 */
using UnityEngine;

public class RotationScript : MonoBehaviour 
{
	public bool rotate;
	public float speed=1;

	Transform myTransform;

	// Use this for initialization
	void Start () {
	
		myTransform=transform;
	}
	
	void FixedUpdate () 
	{
		if(!rotate)
			return;

		myTransform.localEulerAngles+=new Vector3(0f,0f,speed);
	}
}
