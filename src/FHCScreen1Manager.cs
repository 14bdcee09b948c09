/*
 * Grates chocolate. While the block is dragged inside the rectangle, scaleFactor rises by
 * grateSpeed per second, shrinking the block and raising the mound, with shavings and sound on.
 * When scaleFactor reaches 1, the block is hidden and the screen reports done once.
 */
using UnityEngine;

public class FHCScreen1Manager : MonoBehaviour
{

	public Transform topLeft;
	public Transform bottomRight;
	public MakeObjectDraggable chocolateBlock;
	public float grateSpeed;
	public Transform chocolateMound;
	public ParticleSystem chocolateShavings;
	public AudioSource gratingGFX;
	private float scaleFactor;
	private bool isFinished;

	// Use this for initialization
	void Start ()
	{
		// scaleFactor is still 0 here, so the mound starts flat.
		chocolateMound.localScale = new Vector3 (chocolateMound.localScale.x, scaleFactor, chocolateMound.localScale.z);
		chocolateShavings.enableEmission = false;
	}

	void FixedUpdate ()
	{
		if (isFinished) {
			return;
		}
		if (IsInsideMixingArea (chocolateBlock.transform) && chocolateBlock.isMoving) {
			chocolateShavings.enableEmission = true;
			scaleFactor += Time.deltaTime * grateSpeed;
			// The block's size is 1.5 minus progress: for example 1.0 at half progress and 0.5 at
			// completion.
			chocolateBlock.transform.localScale = new Vector3 (1.5f - scaleFactor, 1.5f - scaleFactor, 1);
			chocolateMound.localScale = new Vector3 (chocolateMound.localScale.x, scaleFactor, chocolateMound.localScale.z);
			if (gratingGFX && !gratingGFX.isPlaying)
				gratingGFX.Play ();
		} else {
			chocolateShavings.enableEmission = false;
			if (gratingGFX && gratingGFX.isPlaying)
				gratingGFX.Stop ();
		}
        
		// This check runs outside the drag branch, so completion is caught on the step right after
		// the threshold is crossed, even if dragging stops.
		if (scaleFactor >= 1) {
			chocolateShavings.enableEmission = false;
			chocolateBlock.gameObject.SetActive (false);
			if (gratingGFX && gratingGFX.isPlaying)
				gratingGFX.Stop ();
			OnScreenDone ();
		}
	}

	bool IsInsideMixingArea (Transform go)
	{
		if (go.position.x > topLeft.position.x) {
			if (go.position.x < bottomRight.position.x) {
				if (go.position.y < topLeft.position.y) {
					if (go.position.y > bottomRight.position.y) {
						return true;
					}
				}
			}
		}
		
		return false;
	}

	void OnScreenDone ()
	{
		if (isFinished)
			return;
		isFinished = true;
		GamePlayCommonGUI.instance.OnScreenDone (false);
	}
}
