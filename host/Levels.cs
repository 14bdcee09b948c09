// The level table: the first scene, a builder for each level name that the game loads and a
// prefab for each Resources path. Each holds its root scripts (see Scene), and the least more
// only where a job cannot run on blanks.
using System;
using System.Linq;
using UnityEngine;

public static partial class Levels
{
	public static Type FindType(string name)
	{
		foreach (System.Reflection.Assembly a in new[] { typeof(Game).Assembly, typeof(UILabel).Assembly, typeof(GameObject).Assembly })
		{
			Type t = a.GetTypes().FirstOrDefault(x => x.Name == name || x.FullName == name);
			if (t != null) return t;
		}
		return null;
	}

	/// <summary>The first scene: the object carrying GlobalObject, TTCommon, InAppBridge, NativeAlertManager and AndroidEscapeButton.</summary>
	public static void BuildFirstScene()
	{
		GameObject global = Scene.Root("GlobalObject", typeof(GlobalObject), typeof(TTCommon), typeof(InAppBridge), typeof(NativeAlertManager), typeof(AndroidEscapeButton));
		GlobalObject g = global.GetComponent<GlobalObject>();
		g.loadingGroup = Scene.Child(global, "Loading");
		g.loadingBar = Scene.Child(g.loadingGroup, "Loading Bar", typeof(UISlider)).GetComponent<UISlider>();
		Scene.Compose(global);
	}

	public static GameObject Camera(string name)
	{
		GameObject cam = Scene.Root(name, typeof(Camera), typeof(UICamera), typeof(AudioListener));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		return cam;
	}

	public static void Register()
	{
		UnityPlayer.RegisterLevel("First Scene", BuildFirstScene);
		RegisterMainMenu();
		RegisterMakers();
		RegisterMiniGames();
	}

	static GameObject[] Roots(params Type[] scripts) { return scripts.Select(s => Scene.Root(s.Name, s)).ToArray(); }
}
