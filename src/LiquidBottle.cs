/*
 * Fills a target liquid while the bottle holder is tilted past pouringAngle. Each physics tick
 * beyond that angle, the target's Y scale grows from zero toward its authored height, the stream
 * image shows and the pouring sound plays. Once full, the bottle hides itself and invokes the
 * finish method by name.
 */
using UnityEngine;


public class LiquidBottle : MonoBehaviour {


	public AudioSource pouringSound;
	public Transform liquidHolder;
	public GameObject liquidImage;
	public float fillingSpeed = 1.0f;
	public Transform targetLiquid;
	public float pouringAngle = 90;
	internal bool isPouring;
	private float targetLiquidMaxHeight;
	private float currentHeight = 0;
	private bool isCompleted;


	public MonoBehaviour scriptToCallWhenFinished;
	public string methodToCallWhenFinished;

	// Use this for initialization
	void Start () 
    {
		// The authored Y scale is the full level; the liquid then starts empty.
		targetLiquidMaxHeight = targetLiquid.transform.localScale.y;
		targetLiquid.localScale = new Vector3 (targetLiquid.localScale.x, 0, targetLiquid.localScale.z);
		Invoke ("ShowTiltHelp", 1);
	}

	void ShowTiltHelp()
    {
		GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive (true);
	}
	
	void FixedUpdate () 
    {
		if (isCompleted) {
			return;
		}
		// localEulerAngles.z lies in 0 to 360, so a tilt of -30 degrees reads as 330; angles from 180
		// up are such tilts the other way and never pour.
		if (liquidHolder.transform.localEulerAngles.z > pouringAngle && liquidHolder.transform.localEulerAngles.z < 180) 
        {
			if(GamePlayCommonGUI.instance.tiltDeviceHelp.activeSelf)
				GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive (false);			
			liquidImage.SetActive (true);
			isPouring = true;
			// With fillingSpeed 1 and an authored height of 2, about 2 seconds of tilting fills
			// the target.
			currentHeight += fillingSpeed * Time.deltaTime;
			targetLiquid.localScale = new Vector3 (targetLiquid.localScale.x, currentHeight, targetLiquid.localScale.z);
			if (pouringSound) 
            {
				if (!pouringSound.isPlaying)
					pouringSound.Play ();
			}
		} 
        else 
        {
            if (pouringSound)
            {
                pouringSound.Stop();
            }
			liquidImage.SetActive (false);
			isPouring = false;
		}
		// isCompleted makes later ticks return early, so FillingDone runs once.
		if (targetLiquid.localScale.y >= targetLiquidMaxHeight) 
        {
			liquidImage.SetActive (false);
			isCompleted = true;
			FillingDone ();
		}
	}

	void OnMouseUp()
    {
		if (isCompleted) 
        {
			gameObject.SetActive (false);
		}
	}

	void FillingDone()
    {
		if (pouringSound) 
        {
			pouringSound.Stop();
		}
		gameObject.SetActive (false);
		if (scriptToCallWhenFinished != null) 
        {
			scriptToCallWhenFinished.Invoke (methodToCallWhenFinished, 0);
		}
	}
}
