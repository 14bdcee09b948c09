/*
 * While enabled, moves its object about the position it had when enabled, by SmoothRandom's
 * smoothly varying vector scaled by range.
 */
using UnityEngine;

public class SmoothRandomPosition : MonoBehaviour
{
	public float speed = 1.0f;
	public Vector3 range = Vector3.one;

	private Vector3 position;

	void OnEnable()
	{
		position = transform.position;
	}

	void Update()
	{
		Vector3 offset = SmoothRandom.GetVector3(speed);
		transform.position = position + new Vector3(offset.x * range.x, offset.y * range.y, offset.z * range.z);
	}
}
