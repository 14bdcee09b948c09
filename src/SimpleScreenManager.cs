/*
 * Sets up a plain game step. Start shows the localized instruction and can enable the Next and
 * Skip buttons. It can also show a tool whose selection invokes a named method on an assigned
 * script. OnScreenDone hides the tool and the mystery and selection buttons, then hands completion
 * to the common GUI with the showElation flag.
 */
using UnityEngine;

public class SimpleScreenManager : MonoBehaviour {

	public bool showElation;

	public bool showTool;
	public string toolname = "Mixer_Icon";
	public string instruction = "Mix Ingredients";
	public bool showNextButton;
	public bool showSkipButton;
	public string toolMethodToCall;
	public MonoBehaviour scriptToInvokeOnToolSelect;

	// Use this for initialization
	void Start () {
		GamePlayCommonGUI.instance.ShowInstruction (Localization.Get(instruction));
        if (showNextButton)
        {
            GamePlayCommonGUI.instance.Invoke("EnableNextButton", 0);
        }
        if (showSkipButton)
        {
            GamePlayCommonGUI.instance.Invoke("EnableSkipButton", 0);
        }

        if (showTool)
        {
			ToolsManager.instance.ShowTool (toolname);
			if (scriptToInvokeOnToolSelect != null)
			{
				// The selection callback is set only when a script is assigned; otherwise
				// ToolsManager's fields are left unchanged here.
				ToolsManager.instance.scriptToInvoke = scriptToInvokeOnToolSelect;
				ToolsManager.instance.methodToInvoke = toolMethodToCall;
			}
        }
	}

	public void OnScreenDone ()
    {
		if (showTool) 
        {
			ToolsManager.instance.HideTool ();
		}

		// The active checks mean only buttons that are currently showing get hidden.
		if(GamePlayCommonGUI.instance.mysteryButton.activeSelf)
			GamePlayCommonGUI.instance.mysteryButton.SetActive (false);

		if (SelectionScreenScript.instance.myButton.activeSelf)
			SelectionScreenScript.instance.myButton.SetActive (false);

		GamePlayCommonGUI.instance.OnScreenDone (showElation);
	}

}
