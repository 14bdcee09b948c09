/*
 * Gives smoothly varying random values by sampling one shared, lazily created FractalNoise at a
 * time-based position. The three vector components differ only in the second argument passed.
 */
using UnityEngine;

/**
 * The base time-based random number generator.
 * The GetVector3 and Get functions return random values
 * varying smoothly over time.
 */
public class SmoothRandom
{
	private static FractalNoise s_Noise;

	public static Vector3 GetVector3 (float speed)
	{
		float t = Time.time * 0.01f * speed;
		return new Vector3(Get().HybridMultifractal(t,  15.73f,  0.58f),
		            Get().HybridMultifractal(t,  63.94f,  0.58f),
		            Get().HybridMultifractal(t,  0.2f,  0.58f));
	}

	public static float Get (float speed)
	{
		float t = Time.time * 0.01f * speed;
		// Time is scaled by 0.01 twice, so at speed 1 the input advances 0.0001 per second.
		return Get().HybridMultifractal(t * 0.01f,  15.7f,  0.65f);
	}

	private static FractalNoise Get ()
	{
		// Created once with fixed parameters and shared by every caller.
		if (s_Noise == null)
			s_Noise = new FractalNoise(1.27f, 2.04f, 8.36f);
		return s_Noise;
	}
}
