// Stand-in for the NGUI plug-in's tweens: while enabled they animate from 'from' to 'to' over
// their duration, forward or in reverse, then switch themselves off.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float mFactor = 0f;
	float mAmountPerDelta = 1f;
	float mDuration = 0f;

	float amountPerDelta
	{
		get
		{
			if (mDuration != duration)
			{
				mDuration = duration;
				mAmountPerDelta = Mathf.Abs((duration > 0f) ? 1f / duration : 1000f) * Mathf.Sign(mAmountPerDelta);
			}
			return mAmountPerDelta;
		}
	}

	void Start()
	{
		Update();
	}

	/// <summary>
	/// The raw linear factor goes to OnUpdate: this stub has no animation curve, delay, loop or
	/// ping-pong style, or finish callback, all of which NGUI's UITweener offers.
	/// </summary>
	void Update()
	{
		mFactor += amountPerDelta * Time.deltaTime;
		if (duration == 0f || mFactor > 1f || mFactor < 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			OnUpdate(mFactor);
			enabled = false;
		}
		else
		{
			OnUpdate(mFactor);
		}
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward)
		{
			mAmountPerDelta = -mAmountPerDelta;
		}
		enabled = true;
		Update();
	}

	protected abstract void OnUpdate(float factor);

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
		{
			comp = go.AddComponent<T>();
		}
		comp.mFactor = 0f;
		comp.duration = duration;
		comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
		comp.enabled = true;
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = from * (1f - factor) + to * factor;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.from = comp.transform.localPosition;
		comp.to = pos;
		return comp;
	}
}
