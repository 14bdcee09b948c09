// Replacement for the FractalNoise script: Musgrave's hybrid multifractal summed over octaves of
// Perlin noise.
using UnityEngine;

/// <summary>
/// Weights octave i by lacunarity^(-i·H); HybridMultifractal adds offset Perlin octaves scaled by
/// the clamped running weight, then a fractional one.
/// </summary>
public class FractalNoise
{
	float m_Lacunarity;
	float m_Octaves;
	int m_IntOctaves;
	float[] m_Exponent;

	public FractalNoise(float inH, float inLacunarity, float inOctaves)
	{
		m_Lacunarity = inLacunarity;
		m_Octaves = inOctaves;
		m_IntOctaves = (int)inOctaves;
		m_Exponent = new float[m_IntOctaves + 1];
		float frequency = 1f;
		for (int i = 0; i <= m_IntOctaves; i++)
		{
			m_Exponent[i] = Mathf.Pow(frequency, -inH);
			frequency *= m_Lacunarity;
		}
	}

	public float HybridMultifractal(float x, float y, float offset)
	{
		float result = (Noise(x, y) + offset) * m_Exponent[0];
		float weight = result;
		x *= m_Lacunarity;
		y *= m_Lacunarity;
		int i;
		for (i = 1; i < m_IntOctaves; i++)
		{
			if (weight > 1f)
			{
				weight = 1f;
			}
			float signal = (Noise(x, y) + offset) * m_Exponent[i];
			result += weight * signal;
			weight *= signal;
			x *= m_Lacunarity;
			y *= m_Lacunarity;
		}
		result += (m_Octaves - m_IntOctaves) * Noise(x, y) * m_Exponent[i];
		return result;
	}

	// Perlin noise centred on zero.
	static float Noise(float x, float y)
	{
		return Mathf.PerlinNoise(x, y) * 2f - 1f;
	}
}
