using UnityEngine;

/// <summary>
/// Since we don't want to scroll the mug fill in all directions just this code.
/// </summary>
public class MugFillScript : MonoBehaviour
{
    public Renderer rend;
    public bool scroll = false;

    public float scrollSpeed = 0.05f;

    private float offset = 0;

	void Start ()
    {
        rend = GetComponent<Renderer>();
        rend.material.SetTextureOffset("_MainTex", new Vector2( 0, 1 ));
	}

	void Update ()
    {
        if( scroll == false )
            return;

        offset += ( Time.deltaTime * 0.1f );
        rend.material.SetTextureOffset( "_MainTex", new Vector2( 0, 1 - offset ) );
    }
}
