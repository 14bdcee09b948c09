/*
 * Runs the soda bottle picking step. On start it registers itself with
 * SodaBottleSelectionScreenScript, so each pick calls back OnSelectionChanged. It also sets up the
 * shared selection panel for bottles and slides the panel in. After a short delay it shows the
 * mystery button and swings the scroll view as a hint. While the panel is out, LateUpdate keeps
 * the bottle and the next button hidden. After a pick, the panel is pulled back, the chosen
 * texture goes on the bottle half a second later, and the screen is reported done.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// this class sets the initial screen of soda flavor screen 
/// </summary>
public class SSScreen1Manager : MonoBehaviour
{
    public GameObject sodaBottle;
    private SpringPanel springPanelScript;
    private bool isFinished;

    void Start()
    {
        // SelectionScreenScript.instance is assigned in that script's Awake, so this Start relies
        // on that Awake having already run.
        springPanelScript = SelectionScreenScript.instance.scrollView.gameObject.GetComponent<SpringPanel>();

        // ItemClicked in SodaBottleSelectionScreenScript invokes its method by name on this
        // object, so OnSelectionChanged runs after every pick.
        SodaBottleSelectionScreenScript.instance.scriptToInvokeWhenItemChanged = this;
        SelectionScreenScript.instance.SetSodaBottleScreen();
        // SetSodaBottleScreen also schedules BringItForward 0.5 s later. BringItForward stops any
        // running tween on the panel before starting its own, so the two calls do not stack moves.
        SelectionScreenScript.instance.BringItForward();
        Invoke("SetMysteryButton", .2f);
        sodaBottle.SetActive(false);
    }

    private void SetMysteryButton()
    {
        GamePlayCommonGUI.instance.mysteryButton.SetActive(true);
        GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = SodaBottleSelectionScreenScript.instance;
        StartCoroutine(ShowEffectRoutine());
    }

    public void OnSelectionChanged()
    {
        if (SelectionScreenScript.instance.isShown)
        {
            SelectionScreenScript.instance.BringItBack();
        }
        SelectionScreenScript.instance.StopPulsatingTopTab();
        StartCoroutine(ShowBottle());
        OnScreenDone();
    }

    IEnumerator ShowBottle()
    {
        yield return new WaitForSeconds(0.5f);
        if (!sodaBottle.activeSelf)
        {
            sodaBottle.SetActive(true);
        }
        // Uses the index stored by ItemClicked. Any slot whose resource did not load holds null.
        sodaBottle.GetComponent<Renderer>().material.mainTexture = SodaBottleSelectionScreenScript.instance.bottleTexture[SodaBottleSelectionScreenScript.instance.currentItemIndex];
    }

    void LateUpdate()
    {
        // This check runs every frame, so reopening the panel from its tab hides the bottle again
        // until the next pick.
        if ( SelectionScreenScript.instance.isShown )
        {
            GamePlayCommonGUI.instance.HideNextButton();
            sodaBottle.SetActive(false);
        }
    }

    public IEnumerator ShowEffectRoutine()
    {
        yield return new WaitForSeconds(.5f);
        // Strength 10000 makes the scroll view jump almost at once to x -1700. Strength 2 then
        // eases it slowly back to 0, and strength 8 is left as the setting for later springs.
        springPanelScript.target = new Vector3(-1700, 0, 0);
        springPanelScript.strength = 10000;
        springPanelScript.enabled = true;
        yield return new WaitForSeconds(.5f);
        springPanelScript.target = new Vector3(0, 0, 0);
        springPanelScript.strength = 2;
        springPanelScript.enabled = true;
        yield return new WaitForSeconds(2f);
        springPanelScript.strength = 8f;

    }

    void OnScreenDone()
    {
        GamePlayCommonGUI.instance.OnScreenDone(false);
    }
}
