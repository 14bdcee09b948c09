/*
 * Keeps player values in EncPlayerPrefs and stores an MD5 check string beside each one, so a value
 * whose check no longer matches reads back as the caller's default. Each write picks a random
 * entry from _encryptionKeys, hashes it together with the key, a type tag, the value and two fixed
 * strings, and saves both the digest and the chosen index. Keys beginning with PermanentKeyPrefix
 * are also copied into three in-memory tables. The tables are written to a DES-encrypted,
 * BinaryFormatter file only when Save runs, and they are read back from it in the static
 * constructor. DeleteAllExceptPermanentKeys uses them to rebuild those entries after a wipe.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using BitConverter = System.BitConverter;
using ASCIIEncoding = System.Text.ASCIIEncoding;

public sealed class ValPlayerPrefs
{
	static readonly string LogOutputPrefix = "ValPlayerPrefs - ";
	/// <summary>
	/// PrivateKey and _deviceIdKey are part of every hashed string, so changing either makes every
	/// stored value fail its check and read back as the default.
	/// </summary>
	static readonly string PrivateKey = "PRIVATE_KEY_PLACEHOLDER";
	/// <summary>
	/// DES needs an 8-byte key and IV, and this pair must stay the same between
	/// SavePermanentKeysList and LoadPermanentEntries, or the existing file can no longer be read.
	/// </summary>
	static readonly byte[] _permanentEntryCryptoKey = System.Text.ASCIIEncoding.ASCII.GetBytes("CRYPTKEY");
	static readonly byte[] _permanentEntryCryptoIV = System.Text.ASCIIEncoding.ASCII.GetBytes("CRYPT_IV");
	/// <summary>
	/// The file is written to this temporary path first and moved onto PermanentEntriesFilePath
	/// only after the write has finished.
	/// </summary>
	static string TempPermanentEntriesFilePath = Application.persistentDataPath + "/tempPKeyData.bin";
	static string PermanentEntriesFilePath = Application.persistentDataPath + "/PKeyData.bin";
	
	/// <summary>
	/// Keys that start with this string are considered permanent and saved in the permanent key list.
	/// They are restored when all other keys are deleted.
	/// </summary>
	public static string PermanentKeyPrefix = "Permanent";
	
	/// <summary>
	/// A flag to perform encryption reading and writing from the permanent file.
	/// </summary>
	static readonly bool PerfromPermanentEntryEncryption = true;
	
	/// <summary>
	/// These names key the three inner tables inside the saved outer Hashtable, so renaming one
	/// means that table is not found in existing files.
	/// </summary>
	static readonly string PermanentEntryIntKey = "Int";
	static readonly string PermanentEntryFloatKey = "Float";
	static readonly string PermanentEntryStringKey = "String";
	
	/// <summary>
	/// The type tag is hashed with the value, so a value saved through SetInt does not pass the
	/// check when it is read with GetString.
	/// </summary>
	static readonly string IntEncryptionType = "int";
	static readonly string FloatEncryptionType = "float";
	static readonly string StringEncryptionType = "string";
	
	static string _deviceIdKey = "deIdKeyNilSet";
	static bool _logPermanentEntries = false;
	
	/// <summary>
	/// Only the index into this array is stored with each value, so reordering, removing or editing
	/// entries makes the stored values fail CheckEncryption.
	/// </summary>
	public static string[] _encryptionKeys = new[] {"KEY_PLACEHOLDER_01","KEY_PLACEHOLDER_02","KEY_PLACEHOLDER_03","KEY_PLACEHOLDER_04","KEY_PLACEHOLDER_05","KEY_PLACEHOLDER_06","KEY_PLACEHOLDER_07","KEY_PLACEHOLDER_08","KEY_PLACEHOLDER_09","KEY_PLACEHOLDER_10","KEY_PLACEHOLDER_11","KEY_PLACEHOLDER_12","KEY_PLACEHOLDER_13","KEY_PLACEHOLDER_14","KEY_PLACEHOLDER_15","KEY_PLACEHOLDER_16","KEY_PLACEHOLDER_17","KEY_PLACEHOLDER_18"};
	
	/// <summary>
	/// These map key name to value for permanent keys only, and they live in memory until Save
	/// writes them to disk.
	/// </summary>
	static Hashtable _permanentIntEntries = new Hashtable();
	static Hashtable _permanentFloatEntries = new Hashtable();
	static Hashtable _permanentStringEntries = new Hashtable();
	
	/// <summary>
	/// Only allows the types that make up the permanent entries list to be deserialized.
	/// </summary>
	sealed class PermanentEntriesBinder : SerializationBinder
	{
		/// <summary>
		/// Only these types can appear in the file's object graph, which is an outer Hashtable of
		/// three Hashtables holding int, float and string values.
		/// </summary>
		static readonly Type[] AllowedTypes = { typeof(Hashtable), typeof(object[]), typeof(string), typeof(int), typeof(float) };
		
		/// <summary>
		/// The match uses the type's full name alone and ignores the assembly name; any other type
		/// throws, and the exception ends the load.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName)
		{
			foreach (Type allowedType in AllowedTypes)
			{
				if (allowedType.FullName == typeName)
				{
					return allowedType;
				}
			}
			throw new SerializationException("Unexpected type in permanent entries file: " + typeName);
		}
	}
	
	/// <summary>
	/// Runs before the first use of any member, so the permanent tables are filled before any Set
	/// or Delete call touches them.
	/// </summary>
	static ValPlayerPrefs()
	{
		try
		{
			LoadPermanentEntries();
		}
		catch (Exception e)
		{
			Debug.LogError(LogOutputPrefix + "Permanent entries load failed. Exception: " + e);
		}
	}
	
	/// <summary>
	/// With no file, the tables keep their current contents, which are empty on first run.
	/// </summary>
	public static void LoadPermanentEntries()
	{
		if (File.Exists(PermanentEntriesFilePath) == false)
		{
			Debug.Log("No permanent entries file found. Permanent entry load skipped.");
			return;
		}
		using (Stream fileStream = File.OpenRead(PermanentEntriesFilePath))
		{
		    Hashtable permKeysHash;
			if (PerfromPermanentEntryEncryption)
			{
				using (DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider())
				{
					cryptoProvider.Key = _permanentEntryCryptoKey;
					cryptoProvider.IV = _permanentEntryCryptoIV;
					using (CryptoStream cryptoStream = new CryptoStream(fileStream, cryptoProvider.CreateDecryptor(), CryptoStreamMode.Read))
					{
						using (MemoryStream writtenDataStream = new MemoryStream())
						{
							// The decrypted bytes are first copied into memory until Read returns
							// 0, and only the complete buffer is then deserialized.
							byte[] buffer = new byte[4096];
							int bytesRead;
							while ((bytesRead = cryptoStream.Read(buffer, 0, buffer.Length)) > 0)
							{
								writtenDataStream.Write(buffer, 0, bytesRead);
							}
							writtenDataStream.Position = 0;
							BinaryFormatter binaryFormater = new BinaryFormatter();
							binaryFormater.Binder = new PermanentEntriesBinder();
							permKeysHash = binaryFormater.Deserialize(writtenDataStream) as Hashtable;
						}
					}
				}
			}
			else
			{
				BinaryFormatter binaryFormater = new BinaryFormatter();
				binaryFormater.Binder = new PermanentEntriesBinder();
				permKeysHash = binaryFormater.Deserialize(fileStream) as Hashtable;
			}
			
			// A saved outer table that lacks one of the three names leaves the matching in-memory
			// table unchanged.
			if (permKeysHash.ContainsKey(PermanentEntryIntKey))
			{
				_permanentIntEntries = permKeysHash[PermanentEntryIntKey] as Hashtable;
			}
			if (permKeysHash.ContainsKey(PermanentEntryFloatKey))
			{
				_permanentFloatEntries = permKeysHash[PermanentEntryFloatKey] as Hashtable;
			}
			if (permKeysHash.ContainsKey(PermanentEntryStringKey))
			{
				_permanentStringEntries = permKeysHash[PermanentEntryStringKey] as Hashtable;
			}
		}
		
		if (_logPermanentEntries)
		{
			LogPermanentEntries("LoadPermanentEntries");
		}
	}
	
	/// <summary>
	/// MD5 yields 16 bytes, so the result is always 32 lowercase hex digits once the dashes from
	/// BitConverter.ToString are removed.
	/// </summary>
	public static string ComputeMD5String(string data)
	{
		string returnValue = System.String.Empty;
		using (MD5CryptoServiceProvider md5CryptoService = new MD5CryptoServiceProvider())
	    {
	        byte[] buffer = md5CryptoService.ComputeHash(System.Text.UTF8Encoding.UTF8.GetBytes(data));
			returnValue = System.BitConverter.ToString(buffer).Replace("-", System.String.Empty).PadLeft(32, '0').ToLower();
	    }
		return returnValue;
	}
	
	/// <summary>
	/// For example, SetInt("Coins", 50) hashes "Coins_int_" followed by PrivateKey, _deviceIdKey,
	/// "_", the randomly chosen key and "_50". The digest goes to "Coins_data" and the chosen index
	/// (0 to 17) goes to "Coins_count".
	/// </summary>
	public static void SaveEncryption(string key, string type, string value)
	{
		int randomEncryptionKeyIndex = UnityEngine.Random.Range(0, _encryptionKeys.Length);
		EncPlayerPrefs.SetString(key + "_data", ComputeMD5String(key + "_" + type + "_" + PrivateKey + _deviceIdKey + "_" + _encryptionKeys[randomEncryptionKeyIndex] + "_" + value));
		EncPlayerPrefs.SetInt(key + "_count", randomEncryptionKeyIndex);
	}
	
	/// <summary>
	/// Check encryption for the specified key, type and value.
	/// </summary>
	/// <returns><c>true</c>, if the key value passes encryption check, <c>false</c> otherwise.</returns>
	/// <param name="key">The storage key.</param>
	/// <param name="type">Value type.</param>
	/// <param name="value">Value.</param>
	public static bool CheckEncryption(string key, string type, string value)
	{
		// The result is false when either companion entry is missing, so a value written to
		// EncPlayerPrefs without SaveEncryption always reads back as the default.
		bool returnValue = false;
		if (EncPlayerPrefs.HasKey(key + "_count") && EncPlayerPrefs.HasKey(key + "_data"))
		{
			int tempEncryptionCount = EncPlayerPrefs.GetInt(key + "_count");
			// The stored index is checked against the array bounds before use, so an edited count
			// entry logs an error and fails the check instead of throwing.
			if (tempEncryptionCount >= 0 && tempEncryptionCount < _encryptionKeys.Length)
			{
				returnValue = (EncPlayerPrefs.GetString(key + "_data") ==  ComputeMD5String(key + "_" + type + "_" + PrivateKey + _deviceIdKey + "_" + _encryptionKeys[tempEncryptionCount] + "_" + value));
			}
			else
			{
				Debug.LogError("Invalid count value encountered. Key: " + key + " Index: " + tempEncryptionCount);
			}
		}
		return returnValue;
	}
	
	/// <summary>
	/// The stored type of the key is not known here, so the key is removed from all three tables.
	/// </summary>
	static void DeletePermanentKey(string key)
	{
		_permanentFloatEntries.Remove(key);
		_permanentIntEntries.Remove(key);
		_permanentStringEntries.Remove(key);
	}
	
	/// <summary>
	/// Writes each permanent value back with a new hash and a new random index. If the same name
	/// appears in more than one table, the string table runs last, so its value is the one stored.
	/// The closing Save rewrites the file as well.
	/// </summary>
	static void RestorePermanentKeys()
	{
		string keyName = string.Empty;
		
		foreach (DictionaryEntry entry in _permanentFloatEntries)
		{
			float floatValue = (float)entry.Value;
			keyName = entry.Key.ToString();
			EncPlayerPrefs.SetFloat(keyName, floatValue);
			// Uses the same floor of value times 1000 as SetFloat, so GetFloat can validate the
			// restored value.
			SaveEncryption(keyName, FloatEncryptionType, Mathf.Floor(floatValue * 1000f).ToString());
		}
		
		foreach (DictionaryEntry entry in _permanentIntEntries)
		{
			int intValue = (int)entry.Value;
			keyName = entry.Key.ToString();
			EncPlayerPrefs.SetInt(keyName, intValue);
			SaveEncryption(keyName, IntEncryptionType, intValue.ToString());
		}
		
		foreach (DictionaryEntry entry in _permanentStringEntries)
		{
			string stringValue = entry.Value.ToString();
			keyName = entry.Key.ToString();
			EncPlayerPrefs.SetString(keyName, stringValue);
			SaveEncryption(keyName, StringEncryptionType, stringValue);
		}
		Save();
	}
	
	/// <summary>
	/// Clears memory only; the file keeps the old entries until the next Save rewrites it.
	/// </summary>
	static void DeleteAllPermanentKey()
	{
		_permanentFloatEntries.Clear();
		_permanentIntEntries.Clear();
		_permanentStringEntries.Clear();
	}
	
	/// <summary>
	/// Saves the permanent keys list. 
	/// </summary>
	static void SavePermanentKeysList()
	{
		if (_logPermanentEntries)
		{
			LogPermanentEntries("SavePermanentKeysList");
		}
		
		// The layout must match what LoadPermanentEntries expects: an outer table keyed by the
		// Int, Float and String names.
		Hashtable permKeysHash = new Hashtable();
		permKeysHash.Add(PermanentEntryIntKey, _permanentIntEntries);
		permKeysHash.Add(PermanentEntryFloatKey, _permanentFloatEntries);
		permKeysHash.Add(PermanentEntryStringKey, _permanentStringEntries);
		
		using (Stream fileStream = File.Create(TempPermanentEntriesFilePath))
		{
			if (PerfromPermanentEntryEncryption)
			{
				using(DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider())
				{
					cryptoProvider.Key = _permanentEntryCryptoKey;
					cryptoProvider.IV = _permanentEntryCryptoIV;
				    using (CryptoStream cryptoStream = new CryptoStream(fileStream, cryptoProvider.CreateEncryptor(), CryptoStreamMode.Write))
				    {
						using (MemoryStream memStream = new MemoryStream())
						{
							BinaryFormatter bFormatter = new BinaryFormatter();
							// The table is serialized to memory first and then encrypted in one
							// write. FlushFinalBlock writes the final padded block, without which
							// the file cannot be decrypted.
							bFormatter.Serialize(memStream, permKeysHash);
							byte[] encryptedData = memStream.ToArray();
							cryptoStream.Write(encryptedData, 0, encryptedData.Length);
							cryptoStream.FlushFinalBlock();
						}
					}
				}
			}
			else
			{
				BinaryFormatter bFormatter = new BinaryFormatter();
				bFormatter.Serialize(fileStream, permKeysHash);
			}
		}
		
		//Replace the permanent entries file with the temp file
		if (File.Exists(PermanentEntriesFilePath))
		{
		    File.Delete(PermanentEntriesFilePath);
		}
		File.Move(TempPermanentEntriesFilePath, PermanentEntriesFilePath);
		File.Delete(TempPermanentEntriesFilePath);
	}
	
	/// <summary>
	/// The value and its hash are written at once, but a permanent key reaches the file only on the
	/// next Save.
	/// </summary>
	public static void SetInt(string key, int value)
	{
		EncPlayerPrefs.SetInt(key, value);
		SaveEncryption(key, IntEncryptionType, value.ToString());
		
		if (key.StartsWith(PermanentKeyPrefix, StringComparison.Ordinal))
		{
			_permanentIntEntries[key] = value;
		}
	}
	
	public static void SetFloat(string key, float value)
	{
		EncPlayerPrefs.SetFloat(key, value);
		// Only the first three decimals are hashed; for example, 1.2345f gives 1234.5, which
		// floors to 1234 and is hashed as "1234".
		SaveEncryption(key, FloatEncryptionType, Mathf.Floor(value * 1000f).ToString());
		
		if (key.StartsWith(PermanentKeyPrefix, StringComparison.Ordinal))
		{
			_permanentFloatEntries[key] = value;
		}
	}
	
	public static void SetString(string key, string value)
	{
		EncPlayerPrefs.SetString(key, value);
		SaveEncryption(key, StringEncryptionType, value);
		
		if (key.StartsWith(PermanentKeyPrefix, StringComparison.Ordinal))
		{
			_permanentStringEntries[key] = value;
		}
	}
	
	public static int GetInt(string key)
	{
		return GetInt(key, 0);
	}
	
	public static float GetFloat(string key)
	{
		return GetFloat(key, 0f);
	}
	
	public static string GetString(string key)
	{
		return GetString(key, string.Empty);
	}
	
	/// <summary>
	/// Returns the stored value only when it exists and its recomputed hash matches. A missing key,
	/// a mismatch or a bad index all give defaultValue.
	/// </summary>
	public static int GetInt(string key, int defaultValue)
	{
		int returnValue = defaultValue;
		if (EncPlayerPrefs.HasKey(key))
		{
			returnValue = EncPlayerPrefs.GetInt(key);
			if (CheckEncryption(key, IntEncryptionType, returnValue.ToString()) == false)
			{
				Debug.Log("Int encryption validation failed! Returning default value. Key: " + key);
				returnValue = defaultValue;
			}
		}
		return returnValue;
	}
	
	public static float GetFloat(string key, float defaultValue)
	{
		float returnValue = defaultValue;
		if (EncPlayerPrefs.HasKey(key))
		{
			returnValue = EncPlayerPrefs.GetFloat(key);
			// Applies the same times-1000 floor as SetFloat, so the text compared matches the text
			// that was hashed.
			if (CheckEncryption(key, FloatEncryptionType, Mathf.Floor(returnValue * 1000f).ToString()) == false)
			{
				Debug.Log("Float encryption validation failed! Returning default value. Key: " + key);
				returnValue = defaultValue;
			}
		}
		return returnValue;
	}
	
	public static string GetString(string key, string defaultValue)
	{
		string returnValue = defaultValue;
		if (EncPlayerPrefs.HasKey(key))
		{
			returnValue = EncPlayerPrefs.GetString(key);
			if (!CheckEncryption(key, StringEncryptionType, returnValue))
			{
				Debug.Log("String encryption validation failed! Returning default value. Key: " + key);
				returnValue = defaultValue;
			}
		}
		return returnValue;
	}
	
	/// <summary>
	/// This checks only that the value exists, not its hash, so GetInt can still return the default
	/// for a key reported as present.
	/// </summary>
	public static bool HasKey(string key)
	{
		return EncPlayerPrefs.HasKey(key);
	}
	
	/// <summary>
	/// Removes the value, its two companion entries and any permanent copy; the permanent file
	/// changes only on the next Save.
	/// </summary>
	public static void DeleteKey(string key)
	{
	    EncPlayerPrefs.DeleteKey(key);
		EncPlayerPrefs.DeleteKey(key + "_data");
		EncPlayerPrefs.DeleteKey(key + "_count");

		DeletePermanentKey(key);
	}
	
	public static void DeleteAllExceptPermanentKeys()
	{
		EncPlayerPrefs.DeleteAll();
		RestorePermanentKeys();
	}
	
	/// <summary>
	/// Unlike DeleteAllExceptPermanentKeys, this also clears the permanent tables, though only in
	/// memory until Save runs.
	/// </summary>
	public static void DeleteAll()
	{
		EncPlayerPrefs.DeleteAll();
		DeleteAllPermanentKey();
	}
	
	/// <summary>
	/// Commits EncPlayerPrefs first and then rewrites the permanent file from the current tables.
	/// </summary>
	public static void Save()
	{
		EncPlayerPrefs.Save();
		SavePermanentKeysList();
	}
	
	static void LogPermanentEntries(string location)
	{
		foreach (DictionaryEntry entry in _permanentFloatEntries)
		{
			Debug.Log(location + " Float - Key: " + entry.Key.ToString() + " Value " + (float)entry.Value);
		}
		
		foreach (DictionaryEntry entry in _permanentIntEntries)
		{
			Debug.Log(location + " Int - Key: " + entry.Key.ToString() + " Value " + (int)entry.Value);
		}
		
		foreach (DictionaryEntry entry in _permanentStringEntries)
		{
			Debug.Log(location + " String - Key: " + entry.Key.ToString() + " Value " + entry.Value.ToString());
		}
	}
}
