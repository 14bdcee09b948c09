/*
 * Erases bite-shaped holes in a private copy of the object's texture wherever it is clicked,
 * writing transparent white pixels. Start makes the copy once, and OnMouseDown calls it first if
 * it has not run yet.
 */
using UnityEngine;

public class EatingScript : MonoBehaviour {


	Texture2D targetTexture;
	int width;
	int height;
	public int radius = 20;
	bool isStart=true;
	void Start () {
		if(!isStart)
			return;
		isStart = false;
		
		// this is the replicated texture that will be manipulated
		targetTexture = (Texture2D) Instantiate(GetComponent<Renderer>().material.mainTexture); 
		width = targetTexture.width;
		height = targetTexture.height;
		
		GetComponent<Renderer>().material.mainTexture = targetTexture;

	}
	
	void OnMouseDown () {
		if(isStart)
			Start();
		
		isStart = false;
		
		if(SelectionScreenScript.instance.isShown)
			return;
		
		RaycastHit hit;
		Ray myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (GetComponent<Collider>().Raycast (myRay, out hit, Mathf.Infinity)) {
			// Hit UVs are scaled to pixels. For example, uv (0.5, 0.25) on a 256x256 texture gives
			// pixel (128, 64).
			Vector2 tC = hit.textureCoord;
			
			int pX = (int)(tC.x * width);
			int pY = (int)(tC.y * height);
			
			Vector2 thisPos = new Vector2(pX,pY);
			

			// Three overlapping circles form one bite. With radius 20 their centres are offset by
			// (0,0), (24,0) and about (16.7,20).
			MaskACircle(thisPos);
			MaskACircle(thisPos + new Vector2(radius*1.2f,0));
			MaskACircle(thisPos + new Vector2(radius/1.2f,radius));
			

			// Uploads all the SetPixel changes in one call per click.
			targetTexture.Apply();

		}
		
		
		
	} 
	
	void MaskACircle (Vector2 point) {
		
		for(int i=-radius;i<=radius;i++)
		{
			for(int j=-radius;j<=radius;j++)
			{
				// Keeps only the offsets inside the circle, so each call clears a disc of the
				// given radius.
				if(i*i + j*j <= radius*radius)
				{
					targetTexture.SetPixel(i+(int)point.x,j+ (int)point.y,new Color(1,1,1,0));
				}
				
			}
			
		}
		
	}
}
