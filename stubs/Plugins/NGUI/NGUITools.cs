// Stand-in for the NGUI plug-in's helpers: NGUITools (adding a prefab's copy under a parent,
// finding the root) and Localization (no localization data is loaded, so a key reads as itself).
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			go.transform.SetParent(parent.transform, false);
			go.layer = parent.layer;
		}
		return go;
	}

	public static GameObject GetRoot(GameObject go)
	{
		return go.transform.root.gameObject;
	}
}

public static class Localization
{
	public static string Get(string key)
	{
		return key;
	}
}
