/*
 * Holds parsed definition entries read-only with their update timestamp and raw JSON text, plus a
 * serializable variable entry whose ID and Value only the class itself can set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

public class DefinitionFileData<T>
{
	public DefinitionFileData(List<T> entries, long updateTimestamp, string rawData)
	{
		this.Entries = new ReadOnlyCollection<T>(entries);
		this.UpdateTimestamp = updateTimestamp;
		this.RawData = rawData;
	}

	public ReadOnlyCollection<T> Entries
	{
		get; private set;
	}

	public long UpdateTimestamp
	{
		get; private set;
	}

	public string RawData
	{
		get; private set;
	}
}

[Serializable]
public class GameVariableEntry
{
	public GameVariableID ID
	{
		get;
		private set;
	}
	
	public object Value
	{
		get;
		private set;
	}
}
