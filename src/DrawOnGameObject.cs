/*
 * Stamps copies of the selected draw-on prefab onto the current screen while the pointer is
 * pressed and dragged over this object's collider. A press starts a looping sound and places one
 * stamp. Dragging adds another stamp each time the pointer is more than 0.5 world units from the
 * last one. Release stops the sound.
 */
using UnityEngine;

public class DrawOnGameObject : MonoBehaviour {
	
	Vector2 lastPos;
	bool isTouched = false;
	float zDepth = -1.05f;
	
	void Start () {

	
	}
	

void OnMouseDown () {


		// Presses are ignored unless the draw-on screen is active and an item is chosen. The item
		// index is used to read drawOnTextures, so -1 is rejected here.
		if(SelectionScreenScript.instance.currentScreentype != SelectionScreenScript.CurrentScreenType.DrawOn || DrawOnSelectionScreenScript.instance.currentItemIndex == -1)
			return;

		if(DrawOnSelectionScreenScript.instance.actAsTopping)
			return;

			
			isTouched = true;

		if(!SelectionScreenScript.instance.isShown)
		{
			AudioManager.Loop("draw_ons");
			AddDrawOn();
		}
		

	}
	
	void OnMouseDrag () {
		

		if(!isTouched)
			return;
		

			if(DrawOnSelectionScreenScript.instance.actAsTopping)
				return;
		Vector2 currentPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		
		if(Vector2.Distance(lastPos,currentPos)>0.5f && !SelectionScreenScript.instance.isShown)
		{
			AddDrawOn();
		}
	}
	
	void OnMouseUp () {

		if(DrawOnSelectionScreenScript.instance.actAsTopping)
				return;

		AudioManager.StopLoop("draw_ons");
		isTouched = false;
	}
	
	void AddDrawOn () {


		
		Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		
		// Each stamp steps z down by 0.001 from -1.05, so the 50th stamp sits at -1.1 and no two
		// stamps share a depth.
		zDepth -= 0.001f;
		pos = new Vector3 (pos.x, pos.y, zDepth); 
		
		GameObject thisPic = (GameObject) Instantiate(DrawOnSelectionScreenScript.instance.drawOnObjectPrefab,pos,Quaternion.identity); 


			thisPic.transform.parent = ScreenManager.instance.currentScreenObject.transform;


		
		thisPic.GetComponent<Renderer>().material.mainTexture = DrawOnSelectionScreenScript.instance.drawOnTextures[DrawOnSelectionScreenScript.instance.currentItemIndex];
		
		thisPic.transform.localEulerAngles = new Vector3 (0f, 0f, Random.Range(0f, 360f));
		
		// The shared Game offset is post-incremented, so each new stamp's render queue is one step
		// higher than the stamp placed before it.
		thisPic.GetComponent<Renderer>().material.renderQueue = thisPic.GetComponent<Renderer>().material.renderQueue+ Game.currentRenderQueueIndexOffset++ ;
		
		
		// Remembers this stamp's position so OnMouseDrag can space the next one.
		lastPos = pos;
		
	
	}
	
	
	
}
