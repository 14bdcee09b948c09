/*
 * Loads game-variable definitions when the manager wakes and serves them by ID, with type
 * conversion and a fallback default. The map is static, so every caller reads the same values, and
 * GetManager creates the instance lazily through the SGFManager container. Loading runs as a
 * coroutine. WaitForDefinitionsLoadComplete lets callers yield until it ends, whether it succeeded
 * or not.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameVariablesManager : SGFSingletonBehaviour
{
	private static readonly string GameVariableDefinitionsFileKey = "GameVariableDefinitions";
	
	private static Dictionary<GameVariableID, object> _gameVariableMap;
	private long _currentDefinitionsTimestamp;
	private bool _definitionsLoadFinished;
	private static GameVariablesManager _instance;
	
	#region Interface
	
	private GameVariablesManager()
	{
	}
	
	public bool GameVariablesLoaded
	{
		get; private set;
	}
	
	public static void Initialize()
	{
		// Init singleton.
		//
		GetManager();
	}
	
	public static GameVariablesManager GetManager()
	{
		if (!_shuttingDown)
		{
			if (_instance == null)
			{
				_instance = SGFManager.GetContainer().GetContainerComponent<GameVariablesManager>();
			}
		}
		return _instance;
	}
	
	private void Awake()
	{
		StartCoroutine(this.LoadGameVariableDefinitions());
	}
	
	private IEnumerator LoadGameVariableDefinitions()
	{
		if ((_gameVariableMap == null) || (_gameVariableMap.Count == 0))
		{
			// Set current definitions timestamp to -1 so updated definitions file is downloaded if is new.
			//
			_currentDefinitionsTimestamp = -1L;
		}
		
		SGFCoroutine<DefinitionFileData<GameVariableEntry>> gameVariableLoaderRoutine = GlobalObject.StartSGFCoroutine<DefinitionFileData<GameVariableEntry>>(
			this.LoadDefinitions<GameVariableEntry>(GameVariableDefinitionsFileKey, _currentDefinitionsTimestamp));
		
		yield return gameVariableLoaderRoutine.WaitForCompletion();
		
		try
		{
			DefinitionFileData<GameVariableEntry> gameVariableDefintionsData = gameVariableLoaderRoutine.Result;
			if (gameVariableDefintionsData != null)
			{
				if ((gameVariableDefintionsData.Entries != null) && (gameVariableDefintionsData.Entries.Count > 0))
				{
					// ToDictionary throws on a duplicate ID; the catch below then logs it and the
					// previous map stays in place.
					_gameVariableMap = gameVariableDefintionsData.Entries.ToDictionary(k => k.ID, v => v.Value);
					_currentDefinitionsTimestamp = gameVariableDefintionsData.UpdateTimestamp;
					
					this.GameVariablesLoaded = true;
					
					Debug.Log("GameVariableDefinitions Load Complete! Game Variables: " + _gameVariableMap.Count);
				}
				else
				{
					Debug.LogError("Game variable definitions load failed. JSON parse returned no results. Data: " + gameVariableDefintionsData.RawData);
				}
			}
		}
		catch (Exception e)
		{
			Debug.LogError("Game variable definitions download failed! Exception: " + e);
		}
		// Set outside the try, so waiters are released even when loading failed or returned
		// nothing.
		_definitionsLoadFinished = true;
	}
	
	public Coroutine WaitForDefinitionsLoadComplete()
	{
		return StartCoroutine(this.InternalWaitForDefinitionsLoadComplete());
	}
	
	private IEnumerator InternalWaitForDefinitionsLoadComplete()
	{
		while (!_definitionsLoadFinished)
		{
			yield return null;
		}
	}
	#endregion
	
	#region SGFVariables
	
	public long LastTimeStamp
	{
		get
		{
			return _currentDefinitionsTimestamp;
		}
		private set
		{
			// Do not allow values to be set externally.
		}
	}

	public object GetRawValue(GameVariableID id, object defaultValue)
	{		
		object entry = defaultValue;
		// TryGetValue writes null on a miss, so the default is assigned again here.
		if ((_gameVariableMap == null) || !_gameVariableMap.TryGetValue(id, out entry))
		{
			entry = defaultValue;
		}
		
		return entry;
	}

	public T GetValueOrDefault<T>(GameVariableID id)
	{
		return GetValueOrDefault<T>(id, default(T));
	}
	
	public T GetValueOrDefault<T>(GameVariableID id, T defaultValue)
	{
		T value = defaultValue;
		    
		try 
		{
			object entry = null;
			if ((_gameVariableMap != null) && _gameVariableMap.TryGetValue(id, out entry))
			{
				// Nullable targets convert to their underlying type: for int? with a stored 5L,
				// ChangeType yields 5.
				Type t = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);    
	        	if (t.IsEnum)
				{
	         		// Cannot use Convert.ChangeType() on Enums, so first convert to Enum's underlying type then cast back to Enum.
					//
					value = (T)Convert.ChangeType(entry, Enum.GetUnderlyingType(t));
				}
				else
				{
		    		// IConvertible covers numbers and strings, so a stored "3" read as int becomes
		    		// 3.
		    		if (entry is IConvertible)
					{
						value = (T)Convert.ChangeType(entry, t);
					}
					else
					{
						// If entry cannot be changed to Type T, cross your fingers and cast it!
						//
						value = (T)entry;
					}
				}
			}
		} catch {
			// If entry cannot be changed to Type T, return default value.
			//
			value = defaultValue;
		}
		
		return value;
	}

	/// <summary>
	/// Converts each element of the stored list to T the same way GetValueOrDefault does and writes
	/// the element at index into param. It leaves param untouched when the map is not loaded, the
	/// ID is missing or the index is past the end.
	/// </summary>
	public void SetListValue<T>(GameVariableID id, int index, ref T param)
	{
		if(_gameVariableMap==null)
			return;
		
		List<T> x = new List<T>();
		
		IList entryObject = (IList)GetRawValue(id, null);

		try
		{
			if(entryObject != null )
			{
				foreach(var item in entryObject)
				{
					Type t = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
					if (t.IsEnum)
					{
						x.Add((T)Convert.ChangeType(item, Enum.GetUnderlyingType(t)));
					}
					else {
						if (item is IConvertible)
						{
							x.Add ((T)Convert.ChangeType(item, t));
						}
						else {
							x.Add ((T)item);
						}
					}
				}
			}
		}
		finally
		{
			// Runs even if a conversion throws, so param still gets the element when it was
			// converted before the failure; the exception then propagates.
			if(x.Count>index)
				param = x [index];
		}
	}
	#endregion
}
