/*
 * Slides this object back and forth along a line through its starting local position, at the given
 * angle. On each physics step, radius moves by speed/300. At a speed of 3 that is 0.01 per step,
 * or 0.5 units per second with a 0.02 s step. When the absolute value of radius reaches distance,
 * the object flips 180 degrees about y and reverses, so it sweeps from -distance to +distance.
 * With randomDirection set, the starting direction and a random starting radius vary between
 * copies.
 */
using UnityEngine;

public class TranslationScript : MonoBehaviour
{
	public bool translate;

	public float speed=3;

	public float angle;

	public float distance=1;

	public int direction=-1;

	public bool randomDirection=true;

	private float radius;

	private Vector2 initialPoint;

	private Transform myTransform;

	public bool startFromBeginning;
	// Use this for initialization
	void Start () 
	{
		myTransform=transform;

		if(randomDirection)
		{
			if(Random.value<0.5f)
				direction=-direction;
		}

		initialPoint=transform.localPosition;

		// The angle is converted to radians and negated, so inspector degrees turn clockwise.
		angle=Mathf.Deg2Rad * angle * -1f;

		radius=Random.Range(0.1f,distance*0.9f);
	}

	Vector2 TranslatePoint(Vector2 point)
	{
		
		Vector2 returnPoint;
		returnPoint.x = radius * Mathf.Cos(angle);
		returnPoint.y = radius * Mathf.Sin(angle);
		
		return returnPoint;
	}

	int counter = 0;

	void FixedUpdate () 
	{
		if(!translate)
			return;

		radius = radius + direction * speed/300;
		
		// radius is not clamped, so it can pass distance by up to one step before it reverses.
		if(Mathf.Abs(radius)>=distance)
		{
			transform.localEulerAngles+=new Vector3(0f,180f,0f);
			counter++;
			// Only in this mode, each reversal hides the renderer unless it is already hidden and
			// the count is a multiple of 6. That gives: hidden after turn 1, shown at turn 6,
			// hidden again at turn 7.
			if (startFromBeginning) {
				if(!gameObject.GetComponent<Renderer>().enabled && counter % 6 == 0){
					gameObject.GetComponent<Renderer>().enabled = true;
				}
				else{
					gameObject.GetComponent<Renderer>().enabled = false;
				}
			}
			direction=-direction;
		}
		Vector2 final =initialPoint+TranslatePoint(myTransform.localPosition);

		myTransform.localPosition=new Vector3(final.x,final.y,myTransform.localPosition.z);
		
	}
}
