// Stand-in for the Android permissions wrapper plug-in: every permission is granted.
using System;

public class AndroidPermissionsWrapper
{
	public static AndroidPermissionsWrapper Instance { get; } = new AndroidPermissionsWrapper();

	public event Action<string[], bool[]> OnRequestPermissionsResultEvent;

	public bool CheckSelfPermission(string permission)
	{
		return true;
	}

	public void RequestPermissions(string[] permissions)
	{
		bool[] granted = new bool[permissions.Length];
		for (int i = 0; i < granted.Length; i++)
		{
			granted[i] = true;
		}
		if (OnRequestPermissionsResultEvent != null)
		{
			// Fires within the call, unlike Android, which answers later.
			OnRequestPermissionsResultEvent(permissions, granted);
		}
	}
}
