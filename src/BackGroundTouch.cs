/*
 * Lets the player drag this object by touch, with an inertial glide after release, and keeps it
 * inside a box fixed at Start. The box runs from left and down below the starting position to
 * right and up above it. While dragging, the frame-to-frame finger motion in world space is
 * smoothed into delta and subtracted from the position. After release, FixedUpdate keeps applying
 * delta while it decays toward zero.
 */
using UnityEngine;

public class BackGroundTouch : MonoBehaviour {

	public float up;
	public float down;
	public float left;
	public float right;
	public float lerpSpeed = 4;
	public new Camera camera;

	private bool isTouched = false;

	private float minX;
	private float maxX;
	private float minY;
	private float maxY;


	private float velocity = 0;

	Vector2 previousPos;

	Vector2 delta;

	Transform myTransform;

	// Use this for initialization
	void Start () {

		myTransform=transform;
		minX = transform.position.x - left;
		maxX = transform.position.x + right;
		minY = transform.position.y - down;
		maxY = transform.position.y + up;
	}

	void OnMouseDown()
	{
		isTouched=true;
		Vector2 currentPos=camera.ScreenToWorldPoint(Input.mousePosition);
		previousPos=currentPos;
		delta=Vector3.zero;
	}

	void OnMouseUp()
	{
		isTouched=false;
	}

	void OnMouseDrag()
	{
		if(!isTouched)
			return;

		Vector2 currentPos=camera.ScreenToWorldPoint(Input.mousePosition);
		// This is the previous point minus the current one, so subtracting it moves the object
		// with the finger.
		Vector2 motion=previousPos-currentPos;

		// Lerp clamps its factor at 1. When a frame takes 0.02 s or longer, 50 times deltaTime
		// reaches 1 and delta becomes the raw motion with no smoothing.
		delta=Vector3.Lerp(delta,motion,50*Time.deltaTime);


		myTransform.position-=new Vector3(delta.x,delta.y,0);

		myTransform.position=new Vector3(Mathf.Clamp(myTransform.position.x,minX,maxX),
		                                 Mathf.Clamp(myTransform.position.y,minY,maxY),
		                                 myTransform.position.z);

		previousPos=currentPos;
	}

	void FixedUpdate () {

		if(isTouched)
			return;

		// In FixedUpdate, deltaTime is the fixed step. With lerpSpeed 4 and a 0.02 s step the
		// factor is 0.08, so the glide loses 8% of its speed on each step.
		delta=Vector3.Lerp(delta,Vector2.zero,lerpSpeed*Time.deltaTime);

		
		myTransform.position-=new Vector3(delta.x,delta.y,0);
		
		myTransform.position=new Vector3(Mathf.Clamp(myTransform.position.x,minX,maxX),
		                                 Mathf.Clamp(myTransform.position.y,minY,maxY),
		                                 myTransform.position.z);
	}
}
