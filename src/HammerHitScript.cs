/*
 * When an object named HammerTip enters this trigger, the collider disables itself, so each target
 * counts once, and reports its position to the crushing screen.
 */
using UnityEngine;

public class HammerHitScript : MonoBehaviour
{

	void Start ()
	{
	
	}
	

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "HammerTip") {
			GetComponent<Collider> ().enabled = false;
			if (CCRScreen8Manager.instance != null) {
				CCRScreen8Manager.instance.OnHammerTapped (transform.position);
			}
		}
	}
}
