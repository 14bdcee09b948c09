/*
 * Lets the player sip by holding the mouse on the straw, but only once the next screen type is
 * End. Holding loops the drink sound and scrolls the straw texture; releasing stops both.
 */
using UnityEngine;

/// <summary>
/// Since we don't want to scroll the straw in all directions just this code.
/// </summary>
public class StrawScript : MonoBehaviour
{
    /// <summary>
    /// Must be assigned beforehand, since Start uses it without fetching the component.
    /// </summary>
    public Renderer rend;

    bool shouldSip = false;

    public float scrollSpeed = 0.05f;

    /// <summary>
    /// Never reset, so a new hold resumes the scroll where the last one stopped.
    /// </summary>
    private float offset = 0;

	void Start()
    {
        rend.material.SetTextureOffset( "_MainTex", new Vector2( 0, 0 ) );
	}

    void OnMouseDown()
    {
        if( GamePlayCommonGUI.instance.nextScreenType == GamePlayCommonGUI.ScreenType.End )
        {
            shouldSip = true;
            AudioManager.Loop( "drink" );
        }
    }

    void OnMouseUp()
    {
        if( GamePlayCommonGUI.instance.nextScreenType == GamePlayCommonGUI.ScreenType.End )
        {
            shouldSip = false;
            AudioManager.StopLoop( "drink" );
        }
    }

	void Update ()
    {
        if( shouldSip == false )
            return;

        // The offset grows 0.2 per second held, so 5 seconds of sipping scrolls one full texture
        // height.
        offset += ( Time.deltaTime * 0.2f );
        rend.material.SetTextureOffset( "_MainTex", new Vector2( 0, offset ) );
    }
}
