/*
 * Drifts the object along its local Y axis at speed units per second.
 */
using UnityEngine;

public class Confetti : MonoBehaviour {

	public float speed=1;

	void Start () {
	
	}
	void Update () {
		transform.Translate(new Vector3(0f,speed*Time.deltaTime,0f));
	}

}
