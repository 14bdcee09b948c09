/*
 * Scrolls the main texture vertically from an offset of -1 while scroll is true;
 * PopsicleScreen5Manager turns scroll on and off.
 */
using UnityEngine;

public class FlavorScrollingScript : MonoBehaviour {


	public Renderer rend;
	public bool scroll;
	private float offset = 0f;
	public float scrollSpeed = 0.05f;

	void Start () {
	
		rend = GetComponent<Renderer>();
		rend.material.SetTextureOffset ("_MainTex", new Vector2(0f, -1));
	}

	
	void Update () {

		if (!scroll) {
			return;
		}

		// The offset grows 0.1 per second; subtracting 1 keeps the first frame aligned with the
		// offset set in Start.
		offset = offset + (Time.deltaTime * 0.1F);
		rend.material.SetTextureOffset ("_MainTex", new Vector2(0f, offset - 1f));
	}
}
