/*
 * Runs the final decoration screen. Start publishes the static instance and sets up the mask
 * camera, then rebuilds mug, fill and cream from the earlier selections. It then hands the
 * selection panel over to background choices. The background selection calls OnScreenDone by its
 * name string; the first call shows the next screen button and later calls are ignored.
 */
using UnityEngine;

/// <summary>
/// for fhc screen 9 final
/// </summary>
public class FHCScreen9Manager : MonoBehaviour
{
    public GameObject mug;
    public GameObject mugFill;
    public GameObject whippedCream;
    public GameObject maskCam;

    private Color flavorColor;
    public static FHCScreen9Manager instance;

    bool isFinished = false;

    void Start ()
    {
        instance = this;
        // The mask camera gets a fixed width-to-height ratio of 0.667 instead of following the
        // screen's shape.
        maskCam.GetComponent<Camera>().aspect = 0.667f;
        // The camera slides to (0, 0, -10) over one second.
        iTween.MoveTo( maskCam, new Vector3( 0f, 0f, -10f ), 1f );
        if( TTCommon.Instance)
        {
            // Camera setup runs only when a TTCommon instance exists.
            TTCommon.Instance.SetupCameras();
        }
        //* Setup mug, flavor, and cream
        flavorColor = FlavorSelectionScreenScript.instance.colors[FlavorSelectionScreenScript.instance.currentItemIndex];
        mug.GetComponent<Renderer>().material.mainTexture = FrozenHotCocoaMugSelectionScript.instance.hotCocoaMugTextures[FrozenHotCocoaMugSelectionScript.instance.currentItemIndex];
        mugFill.GetComponent<Renderer>().material.SetTexture( "_MaskTex", FrozenHotCocoaMugSelectionScript.instance.hotCocoaMugFillTextures[FrozenHotCocoaMugSelectionScript.instance.currentItemIndex] );
        mugFill.GetComponent<Renderer>().material.SetColor( "_Color", flavorColor );
        whippedCream.GetComponent<Renderer>().material.mainTexture = WhippedCreamSelectionScreenScript.instance.whippedCreamTextures[WhippedCreamSelectionScreenScript.instance.currentItemIndex];

        //* SFX
        AudioManager.Play( "maker_finished" );

        InitializeDecorationScreen();
    }

    void InitializeDecorationScreen()
    {
        //* Only enable the decoration screen.
        SelectionScreenScript.instance.currentScreentype = SelectionScreenScript.CurrentScreenType.Decorations;
        SelectionScreenScript.instance.SetBackGroundScreen();
        SelectionScreenScript.instance.BringItForward();
        GamePlayCommonGUI.instance.mysteryButton.SetActive( true );
        GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = BackGroundSelectionScreenScript.instance;
        // The following screen is set to Eating before any background is picked.
        GamePlayCommonGUI.instance.nextScreenType = GamePlayCommonGUI.ScreenType.Eating;
        BackGroundSelectionScreenScript.instance.scriptToCallWhenItemChanged = this;
        // The method is named by string, so it must stay the public OnScreenDone below.
        BackGroundSelectionScreenScript.instance.methodToCall = "OnScreenDone";
    }

    public void OnScreenDone()
    {
        if( isFinished == true )
            return;

        // Latching first keeps repeated background picks from acting again.
        isFinished = true;
        GamePlayCommonGUI.instance.nextScreenButton.SetActive( true );
    }
}
