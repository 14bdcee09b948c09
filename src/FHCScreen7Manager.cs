using UnityEngine;

/// <summary>
/// for fhc screen 7 mix flavor and frozen cocoa.
/// </summary>
public class FHCScreen7Manager : MonoBehaviour
{
    public GameObject mug;
    public Transform bowl;
    public Transform bowlMix;
    public GameObject bowlMixFlow;
    public MugFillScript scrollScript;

    // Updated mug fill
    public Renderer mugFill; // the texture that has the mask
    Transform bowlMixPivot;

    public AudioSource pourSFX;

    private Color flavorColor;

    internal float factor;

    bool isFinished = false;

    void Start ()
    {
        //* One time stuff.
        bowlMixFlow.SetActive( false );
        flavorColor = FlavorSelectionScreenScript.instance.colors[FlavorSelectionScreenScript.instance.currentItemIndex];
        bowlMix.GetComponent<Renderer>().material.SetColor( "_TintColor", flavorColor );
        bowlMixFlow.GetComponent<Renderer>().material.SetColor( "_TintColor", flavorColor );
        mug.GetComponent<Renderer>().material.mainTexture = FrozenHotCocoaMugSelectionScript.instance.hotCocoaMugTextures[FrozenHotCocoaMugSelectionScript.instance.currentItemIndex];
        mugFill.material.SetTexture( "_MaskTex", FrozenHotCocoaMugSelectionScript.instance.hotCocoaMugFillTextures[FrozenHotCocoaMugSelectionScript.instance.currentItemIndex] );
        mugFill.material.SetColor( "_Color", flavorColor );
        GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive( true );
        bowlMixPivot = bowlMix.parent;
    }

    void Update ()
    {
        if( isFinished == true )
            return;

        //* Only pour flavors if the bowl is tilted.
        if( bowl.localEulerAngles.z > 75 )
        {
            if( GamePlayCommonGUI.instance.tiltDeviceHelp.activeSelf == true )
                GamePlayCommonGUI.instance.tiltDeviceHelp.SetActive( false );

            //* For mug scroll.
            scrollScript.scroll = true;

            //* Done pouring.
            if( factor >= 1.5f )
            {
                bowl.gameObject.SetActive( false );
                OnScreenDone();

                if( pourSFX && pourSFX.isPlaying )
                    pourSFX.Stop();

                return;
            }

            //* Keep pouring.
            bowlMixFlow.SetActive( true );
            factor += Time.deltaTime * 0.2f;
            bowlMixPivot.localScale = new Vector3( 1 - factor * 0.25f, 1 - factor * 0.6f, 1 );

            if( pourSFX && !pourSFX.isPlaying )
                pourSFX.Play();
        }
        else //* Stop pouring, don't want the mix to solidify.
        {
            scrollScript.scroll = false;
            bowlMixFlow.SetActive( false);

            if( pourSFX && pourSFX.isPlaying )
                pourSFX.Stop();
        }
    }

    /// <summary>
    /// When this screen is done perform the actions necessary
    /// </summary>
    void OnScreenDone()
    {
        if( isFinished == true )
            return;

        isFinished = true;
        scrollScript.scroll = false;
        GamePlayCommonGUI.instance.OnScreenDone( false );
    }
}
