// Stand-in for the TabTale PSDK (ads and analytics): analytics log to the console, banners and
// interstitial locations are never ready, the rewarded video is ready and rewards when shown, and
// the game-level data is read from StreamingAssets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace TabTale.Plugins.PSDK
{
	public enum AppLifeCycleResumeState
	{
		Resumed
	}

	public interface IPsdkAnalytics
	{
		void LogEvent(string eventName, IDictionary<string, string> eventParams, bool timed);
		void EndLogEvent(string eventName, IDictionary<string, string> eventParams);
		void ReportPurchase(string price, string currency, string productId);
	}

	public interface IPsdkBanners
	{
		float GetAdHeight();
		bool Show();
		void Hide();
		bool IsActive();
	}

	public interface IPsdkRewardedAds
	{
		bool IsAdReady();
		void ShowAd();
	}

	public interface IPsdkLocationManagerService
	{
		void ReportLocation(string location);
		bool IsLocationReady(string location);
		long Show(string location);
	}

	public interface IPsdkAppsFlyer
	{
		void ReportPurchase(string revenue, string currency);
	}

	public interface IPsdkGameLevelData
	{
		IDictionary<string, object> GetData(string name);
	}

	public static class PsdkUtils
	{
		public static void NativeLog(string message)
		{
			Debug.Log(message);
		}
	}

	// One instance per type, made on first use and kept across levels.
	public class PsdkSingleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T _instance;

		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<T>();
				}
				return _instance;
			}
		}
	}

	public class PsdkEventSystem : PsdkSingleton<PsdkEventSystem>
	{
		/// <summary>
		/// Of these events, only onPsdkReady, onRewardedAdWillShowEvent,
		/// onRewardedAdDidClosedWithResultEvent and onBlockTouches are ever raised in this stub;
		/// the others are there for subscribers but never fire.
		/// </summary>
		public event Action onPsdkReady;
		public event Action<AppLifeCycleResumeState> onResumeEvent;
		public event Action<AudioClip> onPlaySoundEvent;
		public event Action onStartAnimationEndedEvent;
		public event Action<string, long> onShownEvent;
		public event Action<string, long> onShownFailedEvent;
		public event Action<string, long> onClosedEvent;
		public event Action onConfigurationLoadedEvent;
		public event Action<string, string> onLocationFailedEvent;
		public event Action<string, long> onLocationLoadedEvent;
		public event Action onRewardedAdWillShowEvent;
		public event Action<bool> onRewardedAdDidClosedWithResultEvent;
		public event Action onRewardedAdIsNotReadyEvent;
		public event Action onRewardedAdIsReadyEvent;
		public event Action onBannerShownEvent;
		public event Action onBannerFailedEvent;
		public event Action onBannerConfigurationUpdateEvent;
		public event Action onBannerHiddenEvent;
		public event Action onBannerCloseEvent;
		public event Action<bool> pauseGameMusicEvent;
		public event Action<bool> onBlockTouches;

		internal void PsdkReady()
		{
			if (onPsdkReady != null)
			{
				onPsdkReady();
			}
		}

		internal void RewardedAdWillShow()
		{
			if (onRewardedAdWillShowEvent != null)
			{
				onRewardedAdWillShowEvent();
			}
		}

		internal void RewardedAdDidClosedWithResult(bool rewarded)
		{
			if (onRewardedAdDidClosedWithResultEvent != null)
			{
				onRewardedAdDidClosedWithResultEvent(rewarded);
			}
		}

		// Sent by the game (SendMessage) when an ad has closed.
		void UnblockTouches()
		{
			if (onBlockTouches != null)
			{
				onBlockTouches(false);
			}
		}
	}

	public class PSDKMgr : PsdkSingleton<PSDKMgr>
	{
		bool _setUp;
		bool _readySent;
		readonly IPsdkAnalytics _analytics = new Analytics();
		readonly IPsdkBanners _banners = new Banners();
		readonly IPsdkRewardedAds _rewardedAds = new RewardedAds();
		readonly IPsdkLocationManagerService _locations = new Locations();
		readonly IPsdkGameLevelData _gameLevelData = new GameLevelData();

		// Succeeds every time; the first time, onPsdkReady follows on the next frame.
		public bool Setup(string configJson, string language)
		{
			// The configuration text and language are ignored; nothing is read or checked.
			_setUp = true;
			return true;
		}

		void Update()
		{
			if (_setUp && !_readySent)
			{
				_readySent = true;
				PsdkEventSystem.Instance.PsdkReady();
			}
		}

		public IPsdkAnalytics GetAnalyticsService()
		{
			return _analytics;
		}

		public IPsdkBanners GetBannersService()
		{
			return _banners;
		}

		public IPsdkRewardedAds GetRewardedAdsService()
		{
			return _rewardedAds;
		}

		public IPsdkLocationManagerService GetLocationManagerService()
		{
			return _locations;
		}

		// No attribution service in the stand-in.
		public IPsdkAppsFlyer GetAppsFlyerService()
		{
			return null;
		}

		public IPsdkGameLevelData GetGameLevelDataService()
		{
			return _gameLevelData;
		}

		// Nothing of the PSDK is open for the back key to close.
		public bool OnBackPressed()
		{
			return false;
		}

		/// <summary>
		/// Only logs; no ad service changes state, so banners and interstitials stay off as before.
		/// </summary>
		public void PurchaseAd()
		{
			Debug.Log("PSDK: ads removal purchased");
		}

		/// <summary>
		/// Does nothing in this stub.
		/// </summary>
		public void AppIsReady()
		{
		}

		class Analytics : IPsdkAnalytics
		{
			public void LogEvent(string eventName, IDictionary<string, string> eventParams, bool timed)
			{
				// Timed events are only marked in the log text; EndLogEvent measures no duration.
				Debug.Log("Analytics: " + eventName + Describe(eventParams) + (timed ? " (timed)" : ""));
			}

			public void EndLogEvent(string eventName, IDictionary<string, string> eventParams)
			{
				Debug.Log("Analytics: end " + eventName + Describe(eventParams));
			}

			public void ReportPurchase(string price, string currency, string productId)
			{
				Debug.Log("Analytics: purchase " + productId + " " + price + " " + currency);
			}

			static string Describe(IDictionary<string, string> eventParams)
			{
				return " {" + string.Join(", ", eventParams.Select(p => p.Key + "=" + p.Value)) + "}";
			}
		}

		class Banners : IPsdkBanners
		{
			public float GetAdHeight()
			{
				return 0f;
			}

			public bool Show()
			{
				return false;
			}

			public void Hide()
			{
			}

			public bool IsActive()
			{
				return false;
			}
		}

		class RewardedAds : IPsdkRewardedAds
		{
			public bool IsAdReady()
			{
				return true;
			}

			// As when the player watches the whole video.
			public void ShowAd()
			{
				// Both events fire inside ShowAd, one after the other, before it returns; no video
				// plays and no time passes.
				PsdkEventSystem.Instance.RewardedAdWillShow();
				PsdkEventSystem.Instance.RewardedAdDidClosedWithResult(true);
			}
		}

		class Locations : IPsdkLocationManagerService
		{
			public void ReportLocation(string location)
			{
			}

			public bool IsLocationReady(string location)
			{
				return false;
			}

			public long Show(string location)
			{
				return 0;
			}
		}

		// Reads <name>.json from StreamingAssets; each top-level entry is handed over as its JSON text.
		class GameLevelData : IPsdkGameLevelData
		{
			public IDictionary<string, object> GetData(string name)
			{
				string path = Path.Combine(Application.streamingAssetsPath, name + ".json");
				if (!File.Exists(path))
				{
					// A missing file gives null rather than an empty dictionary.
					return null;
				}
				Dictionary<string, object> data = new Dictionary<string, object>();
				foreach (KeyValuePair<string, JToken> entry in JObject.Parse(File.ReadAllText(path)))
				{
					data[entry.Key] = entry.Value.ToString(Formatting.None);
				}
				return data;
			}
		}
	}
}
