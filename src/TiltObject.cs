/*
 * Rolls the object around z to follow the device's sideways tilt, easing toward the target angle
 * each frame while isTiltingOn holds.
 */
using UnityEngine;

public class TiltObject : MonoBehaviour
{
	internal bool isTiltingOn;
	public float minimumAngle;
	public ScreenOrientation screenOrientation=ScreenOrientation.Portrait;
	public float maximumAngle=90f;
	public float speed=2;
	
	float currentAngle;
	float tiltValue;
	float targetAngle;
	Transform myTransform;
	
	void Awake()
	{
		myTransform = transform;
	}
	
	void Start()
	{
		isTiltingOn = true;
	}
	
	void Update()
	{
		if(!isTiltingOn)
			return;
		
		tiltValue = -Input.acceleration.x;

		// Example: acceleration.x of -0.1 with maximum 90 and speed 2 gives 90*0.1*2*3 = 54
		// degrees, inside the clamp.
		targetAngle = maximumAngle*tiltValue*speed*3;
		targetAngle = Mathf.Clamp(targetAngle,minimumAngle,maximumAngle);
		
		// Moves about 2*deltaTime of the remaining gap per frame, roughly 3% at 60 frames per
		// second.
		currentAngle=Mathf.Lerp(currentAngle,targetAngle,2*Time.deltaTime);
		
		myTransform.localEulerAngles = new Vector3(myTransform.localEulerAngles.x,myTransform.localEulerAngles.y,currentAngle);
	}
}
