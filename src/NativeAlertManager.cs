/*
 * Shows native Android alerts. For two-button alerts, it also calls a method by name on a given
 * script when a chosen button is pressed. ShowAlertWindowWithButtons stores the button label, the
 * script and the method name in static fields. OnAlertButtonClicked checks the pressed label
 * against them and clears them, so only one callback is pending at a time and a new alert replaces
 * it.
 */
using UnityEngine;

public class NativeAlertManager : MonoBehaviour {

	public static NativeAlertManager instance;
	public static MonoBehaviour _scriptWithFunction;
	public static string actionButtonName = "none";
	public  static string _functionToInvoke = string.Empty;
	
	void Start(){
		instance = this;
		Prime31.EtceteraAndroidManager.alertButtonClickedEvent += OnAlertButtonClicked;
	}
	
	void OnDisable(){
		Prime31.EtceteraAndroidManager.alertButtonClickedEvent -= OnAlertButtonClicked;
	}
	
	
	void OnAlertButtonClicked( string buttonString )
	{
		// The match is on the button text; the method runs 0.25 s later through Invoke, so the
		// stored script must have a method with that name.
		if (_scriptWithFunction != null && buttonString == actionButtonName) {
			_scriptWithFunction.Invoke(_functionToInvoke, 0.25f);
		}
		
		// The state is reset after every click, whether the button matched or not.
		actionButtonName = "none";
		_scriptWithFunction = null;
		_functionToInvoke = string.Empty;
	}
	
	public void ShowAlertWindowWithButtons(string title, string message, string button1, string button2, string actionButton, string funtionToInvoke, MonoBehaviour scriptWithFuntion){

		actionButtonName = actionButton;
		_scriptWithFunction = scriptWithFuntion;
		_functionToInvoke = funtionToInvoke;	
		Prime31.EtceteraAndroid.showAlert(title, message, button1, button2);		
	}
	
	/// <summary>
	/// The single-button alert leaves any stored callback as it was.
	/// </summary>
	public void ShowAlertWindowWithButton(string title, string message, string button1){
		Prime31.EtceteraAndroid.showAlert(title, message, button1);
	}
	
}
