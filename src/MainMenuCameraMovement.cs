/*
 * Moves the main menu camera to a named object, and switches UI mouse and touch input off or on
 * when PsdkEventSystem raises onBlockTouches. MoveCameraTo copies the target's x and y, keeps the
 * camera's own z, and makes the jump after fadeInTime plus the given delay through Invoke.
 */
using UnityEngine;
using TabTale.Plugins.PSDK;

public class MainMenuCameraMovement : MonoBehaviour
{
	internal static MainMenuCameraMovement instance = null;
	internal static float fadeInTime;
	private Vector3 previousCameraPos;
	private Vector3 currentCameraPos;
	private Vector3 targetObjectPos;
	private UICamera _uic;

	void Awake()
	{
		instance = this;
		_uic = GetComponent<UICamera>();
		PsdkEventSystem.Instance.onBlockTouches += BlockTouches;
	}

	void Start()
	{
	}

	void OnDestroy()
	{
		if (PsdkEventSystem.Instance != null)
		{
			PsdkEventSystem.Instance.onBlockTouches -= BlockTouches;
		}
	}

	internal void MoveCameraTo(string _objectName, float delay = 0)
	{
		targetObjectPos = GameObject.Find(_objectName).transform.position;
		targetObjectPos = new Vector3(targetObjectPos.x, targetObjectPos.y, transform.position.z);

		// Invoke finds the method by name, so renaming _MoveCameraTo requires changing this
		// string.
		Invoke("_MoveCameraTo", fadeInTime + delay);
	}

	void _MoveCameraTo()
	{
		previousCameraPos = transform.position;
		transform.position = targetObjectPos;
		currentCameraPos = transform.position;
	}

	void BlockTouches(bool block)
	{
		if (_uic == null)
		{
			return;
		}
		if (block)
		{
			_uic.useMouse = false;
			_uic.useTouch = false;
		}
		else
		{
			_uic.useMouse = true;
			_uic.useTouch = true;
		}
	}
}
