// Stand-in for the NGUI plug-in's scrolling parts: the grid lays out its children and the spring
// panel moves its panel toward its target.
using UnityEngine;

/// <summary>
/// Only holds its setting; NGUI's scroll view also drags its panel.
/// </summary>
public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical
	}

	public Movement movement = Movement.Horizontal;
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	public void Reposition()
	{
		int x = 0;
		int y = 0;
		foreach (Transform t in transform)
		{
			if (!t.gameObject.activeSelf)
			{
				continue;
			}
			float depth = t.localPosition.z;
			t.localPosition = (arrangement == Arrangement.Horizontal) ?
				new Vector3(cellWidth * x, -cellHeight * y, depth) :
				new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}

public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	float mThreshold = 0f;

	void OnEnable()
	{
		mThreshold = 0f;
	}

	void Update()
	{
		if (mThreshold == 0f)
		{
			mThreshold = Mathf.Max((target - transform.localPosition).magnitude * 0.001f, 0.00001f);
		}
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, SpringLerp(strength, Time.deltaTime));
		if (mThreshold >= (after - target).sqrMagnitude)
		{
			after = target;
			// Settling only switches the component off; NGUI's SpringPanel would also call its
			// onFinished delegate.
			enabled = false;
		}
		transform.localPosition = after;

		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.clipOffset -= new Vector2(after.x - before.x, after.y - before.y);
		}
	}

	// The share of the way covered in deltaTime, stepping one millisecond at a time.
	static float SpringLerp(float strength, float deltaTime)
	{
		int ms = Mathf.RoundToInt(Mathf.Min(deltaTime, 1f) * 1000f);
		return 1f - Mathf.Pow(1f - Mathf.Clamp01(0.001f * strength), ms);
	}
}
