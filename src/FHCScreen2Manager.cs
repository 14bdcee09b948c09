/*
 * Pours milk and vanilla into the pot. Pressing a bottle sets its focus flag; while it is held and
 * tilted, its pour object shows and its level grows by speed per second. Milk is full at 1 and
 * vanilla at 0.6, and each bottle hides once full. The screen completes when both are full, and
 * the pour sound plays while either bottle is held.
 */
using UnityEngine;

public class FHCScreen2Manager : MonoBehaviour
{

	public Transform potVanillaPivot;
	public Transform potMilkPivot;
	private float vanillaScaleFactor;
	private float milkScaleFactor;
	public Transform vanillaBottle;
	public Transform milkBottle;
	public float speed;
	public GameObject milkPour;
	public GameObject vanillaPour;
	public PackedSprite vanillaFillAnimation;
	public PackedSprite milkFillAnimation;
	public AudioSource pourSFX;
	private bool milkOnFocus;
	private bool vanillaOnFocus;
	private bool isFinished;

	// Use this for initialization
	void Start ()
	{
		vanillaScaleFactor = milkScaleFactor = 0;
		potMilkPivot.localScale = new Vector3 (potMilkPivot.localScale.x, 0, potMilkPivot.localScale.z);
		potVanillaPivot.localScale = new Vector3 (potVanillaPivot.localScale.x, 0, potVanillaPivot.localScale.z);
		vanillaPour.SetActive (false);
		milkPour.SetActive (false);
	}

	void Update ()
	{
		if (milkOnFocus) {
			if (milkScaleFactor >= 1) {
				milkBottle.gameObject.SetActive (false);
				milkOnFocus = false;
				milkFillAnimation.StopAnim ();
			}
			// Pouring starts only once the bottle's z rotation reads above 85 degrees.
			if (milkBottle.localEulerAngles.z > 85) {
				milkPour.SetActive (true);
				milkScaleFactor += Time.deltaTime * speed;
				potMilkPivot.localScale = new Vector3 (potMilkPivot.localScale.x, milkScaleFactor, potMilkPivot.localScale.z);
			}
		} else {
			milkPour.SetActive (false);
		}

		if (vanillaOnFocus) {
			// Vanilla stops at 0.6, so its layer ends lower than milk's.
			if (vanillaScaleFactor >= 0.6f) {
				vanillaBottle.gameObject.SetActive (false);
				vanillaOnFocus = false;
				vanillaFillAnimation.StopAnim ();
			}
			if (vanillaBottle.localEulerAngles.z > 85) {
				vanillaPour.SetActive (true);
				vanillaScaleFactor += Time.deltaTime * speed;
				potVanillaPivot.localScale = new Vector3 (potVanillaPivot.localScale.x, vanillaScaleFactor, potVanillaPivot.localScale.z);
			}
		} else {
			vanillaPour.SetActive (false);
		}
        
		// Completion needs both levels. On later frames, OnScreenDone returns at once because of
		// its isFinished guard.
		if (milkScaleFactor >= 1 && vanillaScaleFactor >= 0.6f) {
			vanillaBottle.gameObject.SetActive (false);
			milkBottle.gameObject.SetActive (false);
			milkFillAnimation.StopAnim ();
			vanillaFillAnimation.StopAnim ();
			OnScreenDone ();
		}
        
		// The sound also stops once the screen is finished, even if a bottle is still held.
		if ((vanillaOnFocus || milkOnFocus) && !isFinished) {

			if (pourSFX && !pourSFX.isPlaying)
				pourSFX.Play ();
		
		} else {
			if (pourSFX && pourSFX.isPlaying)
				pourSFX.Stop ();
		}
	}

	void OnVanillaMouseDown ()
	{
		vanillaOnFocus = true;
	}

	void OnMilkMouseDown ()
	{
		milkOnFocus = true;
	}

	void OnVanillaMouseUp ()
	{
		vanillaOnFocus = false;
	}

	void OnMilkMouseUp ()
	{
		milkOnFocus = false;
	}

	void OnScreenDone ()
	{
		if (isFinished)
			return;
		if (pourSFX && pourSFX.isPlaying)
			pourSFX.Stop ();
		isFinished = true;
		GamePlayCommonGUI.instance.OnScreenDone (false);
	}
}
