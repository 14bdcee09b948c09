using UnityEngine;

/// <summary>
/// for fhc screen 6 cocoa mugs
/// </summary>
public class FHCScreen6Manager : MonoBehaviour
{
    public GameObject mug;

    void Start()
    {
        mug.SetActive( false );
        FrozenHotCocoaMugSelectionScript.instance.scriptToInvokeWhenItemChanged = this;
        SelectionScreenScript.instance.SetCocoaMugsScreen();
        SelectionScreenScript.instance.BringItForward();
        iTween.Defaults.easeType = iTween.EaseType.easeOutBack;
        Invoke( "SetMysteryButton", 0.2f );
    }

    void SetMysteryButton()
    {
        GamePlayCommonGUI.instance.mysteryButton.SetActive( true );
        GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = FrozenHotCocoaMugSelectionScript.instance;
    }

    /// <summary>
    /// For selection script
    /// </summary>
    public void OnSelectionChanged()
    {
        //* For screen help.
        SelectionScreenScript.instance.StopPulsatingTopTab();

        //* One time thing.
        mug.SetActive( true );
        mug.GetComponent<Renderer>().material.mainTexture = FrozenHotCocoaMugSelectionScript.instance.hotCocoaMugTextures[FrozenHotCocoaMugSelectionScript.instance.currentItemIndex];
        OnScreenDone();
    }

    /// <summary>
    /// When this screen is done perform the actions necessary
    /// </summary>
    void OnScreenDone()
    {
        GamePlayCommonGUI.instance.OnScreenDone( false );
    }
}
