/*
 * While the dropper is held, it spawns a copy of the hidden drop template every second, starting
 * after 0.01 s. Each copy is tinted with the flavour colour currently selected in
 * FlavorSelectionScreenScript, slides down 1.5 units in one second, and is then destroyed. Each
 * drop schedules methodToInvoke on scriptToInvoke after one second. Clicks are ignored while
 * SelectionScreenScript shows its screen.
 */
using UnityEngine;

using System;

public class Dropper : MonoBehaviour {

	public int count = 0;
	public MonoBehaviour scriptToInvoke;

	public GameObject drop;
	public string methodToInvoke = "OnDropDestroyed";
	// Use this for initialization
	void Start () {
		// The template stays inactive. Only its copies are shown.
		drop.SetActive(false);
	}
 
	public event EventHandler DropperClicked;
 


	void OnMouseDown()
	{
		if(SelectionScreenScript.instance.isShown)
			return;

		InvokeRepeating("FallDrop",0.01f,1f);
		DropperClicked.Raise(this);
	}

	void OnMouseUp()
	{
		CancelInvoke("FallDrop");
	}

	void FallDrop()
	{
		// After five drops, each further tick while the dropper is held schedules OnScreenDone
		// again instead of spawning a drop.
		if(count==5)
		{
			scriptToInvoke.Invoke("OnScreenDone",0.2f);
			return;
		}

		count++;

		GameObject t=(GameObject)Instantiate(drop,drop.transform.position,Quaternion.identity);

		t.SetActive(true);
		t.GetComponent<Renderer>().material.SetColor("_TintColor",FlavorSelectionScreenScript.instance.colors[FlavorSelectionScreenScript.instance.currentItemIndex]);

		Destroy(t,1);

		scriptToInvoke.Invoke(methodToInvoke,1f);
		// Sets the shared iTween default so the fall is linear. The setting also carries over to
		// other tweens.
		iTween.Defaults.easeType = iTween.EaseType.linear;
		iTween.MoveBy(t,new Vector3(0,-1.5f,0),1);
	}
}
