// Stand-in for the Prime31 Android plug-ins (Etcetera): an alert is printed and remembered and the
// host answers it; an image is saved by copying it into a Gallery folder; coroutines run on a
// kept object.
using System;
using System.IO;
using UnityEngine;

namespace Prime31
{
	public class AbstractManager : MonoBehaviour
	{
		static MonoBehaviour _coroutineSurrogate;

		public static MonoBehaviour coroutineSurrogate
		{
			get
			{
				if (_coroutineSurrogate == null)
				{
					GameObject go = new GameObject("P31CoroutineSurrogate");
					DontDestroyOnLoad(go);
					_coroutineSurrogate = go.AddComponent<AbstractManager>();
				}
				return _coroutineSurrogate;
			}
		}
	}

	public class EtceteraAndroidManager : AbstractManager
	{
		public static event Action<string> alertButtonClickedEvent;

		// The host calls this with the button the user picked on the last alert.
		public static void alertButtonClicked(string button)
		{
			if (alertButtonClickedEvent != null)
			{
				alertButtonClickedEvent(button);
			}
		}
	}

	public class EtceteraAndroid
	{
		// The last alert shown: title, message, then its buttons.
		public static string[] lastAlert { get; private set; }

		public static void showAlert(string title, string message, string positiveButton)
		{
			ShowAlert(title, message, positiveButton);
		}

		public static void showAlert(string title, string message, string positiveButton, string negativeButton)
		{
			ShowAlert(title, message, positiveButton, negativeButton);
		}

		static void ShowAlert(params string[] alert)
		{
			lastAlert = alert;
			Debug.Log("Alert: " + alert[0] + " - " + alert[1] + " [" + string.Join("] [", alert, 2, alert.Length - 2) + "]");
		}

		public static bool saveImageToGallery(string pathToPhoto, string title)
		{
			string gallery = Path.Combine(Application.persistentDataPath, "Gallery");
			Directory.CreateDirectory(gallery);
			File.Copy(pathToPhoto, Path.Combine(gallery, title), true);
			return true;
		}
	}
}
