/*
 * Moves a fish back and forth along a direction set by angle, around its starting local position,
 * with a cosine bob in height. It flips direction and turns 180 degrees when the offset reaches
 * distance.
 */
using UnityEngine;

public class RandomFishScript : MonoBehaviour {

	public bool translate;
	public float angle;
	float radius;
	Vector2 initialPoint;
	Transform myTransform;
	public bool startFromBeginning;
	int counter=0;


	public float speed = 3f;
	public float distance = 1f;
	public int direction = -1;
	public bool randomDirection=true;
	
	void Start ()
	{
		myTransform=transform;

		// When randomDirection is set, half of the fish start out moving the other way.
		if(randomDirection && (Random.value < 0.5f))
			direction *=-1;

		initialPoint = transform.localPosition;
		// Converts the inspector angle from degrees to radians and negates it.
		angle = Mathf.Deg2Rad * angle*-1;
		// Starting offset is random, between 0.1 and 90% of distance.
		radius = Random.Range(0.1f,distance*0.9f);
	} 
	
	Vector2 TranslatePoint(Vector2 point) {
		// The point argument is not used; the offset depends only on radius and angle.
		Vector2 result;
		result.x = radius * Mathf.Cos(angle);
		result.y =  radius * Mathf.Sin(angle);
		return result;
	}
	
	void FixedUpdate () {
		if(Game.gameState!=Game.GameState.Playing)
			return;

		if(translate)
		{
			// At the default speed of 3, the offset changes by 0.01 per physics step.
			radius = radius + (direction * speed) / 300;

			if(Mathf.Abs(radius)>=distance)
			{
				transform.localEulerAngles+=new Vector3(0,180,0);
				counter++;
				if(startFromBeginning)
				{
					// Hidden after most turns; a hidden fish reappears only on every sixth turn
					// and stays until the next one.
					if(!GetComponent<Renderer>().enabled && (counter%6)==0)
						GetComponent<Renderer>().enabled=true;
					else
						GetComponent<Renderer>().enabled=false;
				}
				direction = -direction;
			}
		
			Vector2 newPos = initialPoint + TranslatePoint(myTransform.localPosition);
			// Height is the cosine of the new X plus the start height, so the fish bobs as it
			// travels.
			myTransform.localPosition = new Vector3(newPos.x, Mathf.Cos(newPos.x)+initialPoint.y, myTransform.localPosition.z);
		}
	}
}
