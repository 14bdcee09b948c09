/*
 * Counts app launches in PlayerPrefs and opens the rate popup 1.5 seconds after the tenth launch,
 * unless the player chose never to see it. Showing the popup resets the count to 0, so it returns
 * after another ten launches. A second instance destroys itself in Awake.
 */
using UnityEngine;

public class RateItHandler : MonoBehaviour
{
	public static RateItHandler instance = null;
	public static int neverShowPopup;
	public static int bootupCount;
	public static bool isShown;

	void Awake()
	{
		if (instance != null)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
	}
    void Start()
    {
		// loading
		neverShowPopup = PlayerPrefs.GetInt("Never Show Popup", neverShowPopup);
		bootupCount = PlayerPrefs.GetInt("Bootup Count", bootupCount);

		// update
		bootupCount++;

		// saving
		PlayerPrefs.SetInt("Bootup Count", bootupCount);

		// With a stored count of 9, this launch makes it 10 and schedules the popup.
		if (bootupCount >= 10)
		{
			Invoke("ShowRateIT", 1.5f);
		}
	}

	void ShowRateIT()
	{
		// call Rate It popup
		ShowRateItPopup();
	}

	public static void ShowRateItPopup()
	{
		if (neverShowPopup == 1)
			return;

		isShown = true;
		bootupCount = 0;
		PlayerPrefs.SetInt("Bootup Count", bootupCount);
		GameObject rateItPopup = (GameObject) Resources.Load("Panel - Rate"); // getting prefab
		NGUITools.AddChild(GameObject.FindGameObjectWithTag("Root"), rateItPopup); // instantiate prefab to root
		rateItPopup.SetActive(true); // turn on visibility
	}

	public static void NeverShowPopupClicked()
	{
		neverShowPopup = 1;
		PlayerPrefs.SetInt("Never Show Popup", neverShowPopup);
	}
    
    public static void CloseRateItPopup()
    {
		if (isShown)
		{
			GameObject rateItPopup = GameObject.Find("Panel - Rate(Clone)");
			Destroy(rateItPopup);
			isShown = false;
		}
    }

	void OnApplicationFocus(bool focus)
	{
	}
}
