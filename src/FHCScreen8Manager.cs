/*
 * Sets up the whipped cream step. Start paints the mug and its flavor-tinted fill from the earlier
 * choices, hides the cream and registers with the whipped cream selection. It also sets the next
 * screen to Decorations and shows the mystery button after 1 s. Every selection change shows the
 * cream with the chosen texture and reports the screen done.
 */
using UnityEngine;

/// <summary>
/// for fhc screen 8 whipped cream selection.
/// </summary>
public class FHCScreen8Manager : MonoBehaviour
{
    public GameObject mug;
    public GameObject mugFill;
    public GameObject whippedCream;
    /// <summary>
    /// Static, so the stored position is shared by all instances and is not tied to this screen
    /// object. OnWhippedCreamMouseUp is its only writer here.
    /// </summary>
    public static Vector3 whippedCreamPosition;

    private Color flavorColor;

    void Start ()
    {
        //* One time setup.
        whippedCream.SetActive( false );
        flavorColor = FlavorSelectionScreenScript.instance.colors[FlavorSelectionScreenScript.instance.currentItemIndex];
        mug.GetComponent<Renderer>().material.mainTexture = FrozenHotCocoaMugSelectionScript.instance.hotCocoaMugTextures[FrozenHotCocoaMugSelectionScript.instance.currentItemIndex];
        mugFill.GetComponent<Renderer>().material.SetTexture( "_MaskTex", FrozenHotCocoaMugSelectionScript.instance.hotCocoaMugFillTextures[FrozenHotCocoaMugSelectionScript.instance.currentItemIndex] );
        // The fill takes its shape from the mug's mask texture and its tint from the chosen
        // flavor.
        mugFill.GetComponent<Renderer>().material.SetColor( "_Color", flavorColor );
        WhippedCreamSelectionScreenScript.instance.scriptToInvokeWhenItemChanged = this;
        SelectionScreenScript.instance.SetWhippedCreamScreen();
        SelectionScreenScript.instance.BringItForward();

        // Set up front, so the done report below already points at the decorations screen.
        GamePlayCommonGUI.instance.nextScreenType = GamePlayCommonGUI.ScreenType.Decorations;
        // Invoked by name, so the string must match SetMysteryButton.
        Invoke( "SetMysteryButton", 1.0f );
    }

    void SetMysteryButton()
    {
        GamePlayCommonGUI.instance.mysteryButton.SetActive( true );
        GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = WhippedCreamSelectionScreenScript.instance;
    }

    /// <summary>
    /// For selection script
    /// </summary>
    public void OnSelectionChanged()
    {
        //* For screen help.
        SelectionScreenScript.instance.StopPulsatingTopTab();

        //* One time thing.
        iTween.Defaults.easeType = iTween.EaseType.spring;
        whippedCream.SetActive( true );
        // The texture index comes from the selection script's current item, so each reselection
        // swaps the cream look.
        whippedCream.GetComponent<Renderer>().material.mainTexture = WhippedCreamSelectionScreenScript.instance.whippedCreamTextures[WhippedCreamSelectionScreenScript.instance.currentItemIndex];

        // This has no guard, so each reselection calls GamePlayCommonGUI.OnScreenDone again.
        OnScreenDone();
    }

    /// <summary>
    /// For whipped cream
    /// </summary>
    internal void OnWhippedCreamMouseUp()
    {
        FHCScreen8Manager.whippedCreamPosition = whippedCream.transform.position;
    }

    /// <summary>
    /// When this screen is done perform the actions necessary
    /// </summary>
    void OnScreenDone()
    {
        GamePlayCommonGUI.instance.OnScreenDone( false );
    }
}
