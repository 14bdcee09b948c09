// Replacement for SpriteManager's PackedSprite: named frame animations that play forward or in
// reverse at their frame rate, loop as many times as set, and stop on request.
using UnityEngine;

[System.Serializable]
public class UVAnimation
{
	public string name;
	public int frameCount = 1;
	public float framerate = 15f;
	// 0 plays once, n repeats n more times, -1 loops until stopped.
	public int loopCycles = 0;
	internal int curFrame;

	// Seconds for one pass through the frames.
	public float GetLength()
	{
		return frameCount / framerate;
	}

	public int GetCurPosition()
	{
		return curFrame;
	}
}

public class PackedSprite : MonoBehaviour
{
	public UVAnimation[] animations = new UVAnimation[0];
	UVAnimation curAnim;
	int stepDir;
	int cyclesLeft;
	float timeSinceLastFrame;
	bool animating;

	public void PlayAnim(int index)
	{
		Play(animations[index], 0, 1);
	}

	// Plays the animation unless it is already playing.
	public void DoAnim(int index)
	{
		if (curAnim != animations[index] || !animating)
		{
			PlayAnim(index);
		}
	}

	public void PlayAnimInReverse(int index)
	{
		Play(animations[index], animations[index].frameCount - 1, -1);
	}

	public void PlayAnimInReverse(string name, int frame)
	{
		foreach (UVAnimation anim in animations)
		{
			if (anim.name == name)
			{
				Play(anim, frame, -1);
				return;
			}
		}
	}

	// Stops on the frame shown.
	public void StopAnim()
	{
		animating = false;
	}

	public bool IsAnimating()
	{
		return animating;
	}

	void Play(UVAnimation anim, int frame, int dir)
	{
		curAnim = anim;
		anim.curFrame = frame;
		stepDir = dir;
		cyclesLeft = anim.loopCycles;
		timeSinceLastFrame = 0f;
		animating = true;
	}

	void Update()
	{
		if (!animating)
		{
			return;
		}
		timeSinceLastFrame += Time.deltaTime;
		float frameTime = 1f / curAnim.framerate;
		while (animating && timeSinceLastFrame >= frameTime)
		{
			timeSinceLastFrame -= frameTime;
			int next = curAnim.curFrame + stepDir;
			if (next >= 0 && next < curAnim.frameCount)
			{
				curAnim.curFrame = next;
			}
			else if (cyclesLeft == 0)
			{
				animating = false;
			}
			else
			{
				if (cyclesLeft > 0)
				{
					cyclesLeft--;
				}
				curAnim.curFrame = (stepDir > 0) ? 0 : curAnim.frameCount - 1;
			}
		}
	}
}
