/*
 * Provides a lazily created singleton: the getter builds a "Data Logging" GameObject when none is
 * assigned, and the setter lets an existing instance register itself.
 */
using UnityEngine;
using System;

public class Datalogging : MonoBehaviour
{
	private static Datalogging _instance;
	public static Datalogging instance
	{
		get 
		{
			if (_instance == null)
			{
				GameObject singleton = new GameObject("Data Logging");
				_instance = singleton.AddComponent<Datalogging>();
			}
			return _instance;
		}
		
		set 
		{
			_instance = value;
		}
	}
	
	private DateTime timeAppBackgrounded;
}
