/*
 * Counts down bottles as each one reports it has finished pouring, and invokes the finish method
 * by name when the count reaches exactly zero.
 */
using UnityEngine;

public class PouringScreen : MonoBehaviour {

    public enum PouringType
    {
        Tilt,
        Touch,
    }

	public int numberOfBottlesLeft;
	public string methodToCallWhenFinished;
	public MonoBehaviour scriptToCallWhenFinished;

	internal void OnPouringDone () 
    {
		numberOfBottlesLeft--;

		// The check is an equality, so it fires only once; later calls drive the count negative.
		if (numberOfBottlesLeft == 0 && scriptToCallWhenFinished != null) 
        {
			scriptToCallWhenFinished.Invoke (methodToCallWhenFinished, 0);
		}
	}
}
