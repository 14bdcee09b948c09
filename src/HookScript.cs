/*
 * Handles the hook catching something in the ice fishing game. When an object tagged as an
 * obstacle, or the object named Fish Pivot, enters the trigger, that object's own movement script
 * is stopped. It is then parented to the hook at the hook's position, and the catch is reported to
 * the IceFishingScript singleton.
 */
using UnityEngine;

public class HookScript : MonoBehaviour {	
	// Use this for initialization
	void Start () {		
	}
	
	void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "IF_Obstacles"){
			// Turning off the hook's collider stops further trigger hits, so nothing else is
			// caught while it stays off.
			GetComponent<Collider>().enabled = false;
			other.transform.GetComponent<RandomSpaceMovement>().enabled = false;
			
			other.transform.parent = this.transform;
			other.transform.position = this.transform.position;
			
			other.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ
			                                                                                     | RigidbodyConstraints.FreezePositionX
			                                                                                     | RigidbodyConstraints.FreezePositionY;
			
			IceFishingScript.instance.OnObstacleCaught();
		}
		
		if(other.gameObject.name == "Fish Pivot"){
			GetComponent<Collider>().enabled = false;
			other.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
			other.transform.GetComponent<RandomFishScript>().enabled = false;
			
			other.transform.parent = this.transform;
			other.transform.position = this.transform.position;
			
			other.transform.GetChild(0).transform.GetComponent<PackedSprite>().PlayAnim(1);
			
			IceFishingScript.instance.OnFishCaught();
		}
	}
}
