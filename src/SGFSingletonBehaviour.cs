/*
 * Base for the lazily created manager singletons: it gives them a shutdown flag and a coroutine
 * that reads one definitions list from the game-level-data service. The flag is static and shared
 * by every subclass, so destroying any one of them stops all of them from creating new instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TabTale.Plugins.PSDK;

public abstract class SGFSingletonBehaviour : MonoBehaviour
{
	protected static bool _shuttingDown;

	protected SGFSingletonBehaviour()
	{
	}

	private void OnDestroy()
	{
		_shuttingDown = true;
	}

	/// <summary>
	/// Finds the entry named by the key in the Legacy data, JSON-decodes its value as a list and
	/// deserializes each element to T; elements that deserialize to null are logged and skipped. It
	/// yields a DefinitionFileData with timestamp 0 and the whole Legacy data as JSON, then null.
	/// When setup fails or loading errors, it yields no data.
	/// </summary>
	protected IEnumerator LoadDefinitions<T>(string definitionFileKey, long currentDefinitionsTimestamp)
		where T : new()
	{
		if (PSDKMgr.Instance.Setup (null, null))
		{
			List<T> definitionEntries = new List<T>();
			string content = string.Empty;
			try
			{
				IPsdkGameLevelData _gldController = PSDKMgr.Instance.GetGameLevelDataService();
				if (_gldController == null)
				{
					Debug.LogError("GLD implementation is null.");
					yield break;
				}

				IDictionary<string,object> plist = _gldController.GetData("Legacy");
				if (plist == null)
				{
					Debug.LogError("GLD plist is null.");
					yield break;
				}
				
				content = Json.Encode(plist);

				foreach (var o in plist)
				{	
					if (o.Key == definitionFileKey)
					{
						List<object> definitions = Json.Decode(o.Value.ToString()) as List<object>;
						if ((definitions != null) && (definitions.Count > 0))
						{
							foreach (object entry in definitions)
							{
								var definitionValue = Json.Deserialize<T>(entry as Dictionary<string, object>);
								if (definitionValue != null)
								{
									definitionEntries.Add(definitionValue);
								}
								else
								{
									Debug.LogError("Definition parse failed.");
								}
							}
						}
					}
					
				}
				
			}
			catch (Exception e)
			{
                Debug.LogException(e);
                yield break;
			}
		
			Debug.Log("Definitions Load Complete! File Key: " + definitionFileKey);
			yield return new DefinitionFileData<T>(definitionEntries, 0L, content);
		}
		yield return null;
	}
}
