/*
 * A clickable collider that, when pressed, calls the method named methodToInvoke on scriptToInvoke
 * through Invoke with no delay.
 */
using UnityEngine;

public class SimpleButton : MonoBehaviour {

	public MonoBehaviour scriptToInvoke;
	public string methodToInvoke;

	// Use this for initialization
	void Start () {
	
	}

	void OnMouseDown()
	{
		print("Down");
		scriptToInvoke.Invoke(methodToInvoke,0);
	}
	
	/// <summary>
	/// Unity does not call a method named Update1 itself.
	/// </summary>
	void Update1 () {
		if (Input.GetMouseButtonDown(0) ) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray,out hit)) {
				Debug.Log("Name = "+hit.collider.name);
			}
		}
	}
}
