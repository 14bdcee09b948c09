/*
 * Drives the rate popup: it logs its opening and plays its scale tween, and the check sign toggles
 * a "don't show again" choice. Later sets the never-show flag only when the sign is visible; Rate
 * always sets it and opens Variables.appStoreLink. Both clear RateItHandler.isShown and destroy
 * the popup.
 */
using UnityEngine;

public class RatePopupScript : MonoBehaviour
{
	private TweenScale tweenScaleComponent;
	public GameObject checkSign;

	void Start()
	{
		TTCommon.LogEvent("Rate_Us_PopUp_Opened", false, new string[] { "Opened", string.Empty });
		tweenScaleComponent = gameObject.GetComponent<TweenScale>();
		tweenScaleComponent.PlayForward();
	}

	public void DontShowMeAgainClicked()
	{
		TTCommon.LogEvent("Rate_Us_Do_Not_Show_Again_Button_Click", false, new string[] { "Clicked", string.Empty });

		checkSign.SetActive(!checkSign.activeSelf);
	}

	public void LaterButtonClicked()
	{
		TTCommon.LogEvent("Rate_Us_Later_Button_Click", false, new string[] { "Clicked", string.Empty });

		if (checkSign.activeSelf)
		{
			RateItHandler.NeverShowPopupClicked();
		}
		RateItHandler.isShown = false;
		Destroy(gameObject);
	}

	public void RateButtonClicked()
	{
		TTCommon.LogEvent("Rate_Us_Now_Button_Click", false, new string[] { "Clicked", string.Empty });
		
		RateItHandler.NeverShowPopupClicked();
		Application.OpenURL(Variables.appStoreLink);
		RateItHandler.isShown = false;
		Destroy(gameObject);
	}
}
