/*
 * Runs the freezing step, fading the tray from the hot tint to the cold tint. Freezing starts
 * either when the bowl is dropped inside the rectangle or when the freeze gun is dragged there.
 * Both paths end in FreezingDone, which shakes and lifts the bowl and schedules OnScreenDone.
 * isFreezing drives the looping sound and shouldFreeze drives the fade.
 */
using UnityEngine;

public class CCRScreen7Manager : MonoBehaviour
{

	public float freezingDuration;
	public Transform topLeft;
	public Transform bottomRight;
	public Transform finalPos;
	public GameObject freezeGun;
	public GameObject freezer;
	public GameObject bowl;
	public Renderer trayMixHot;
	public Renderer trayMixCold;
	public ParticleSystem freezeparticles;
	public ParticleSystem freezeSubParticles;
	public ParticleSystem vapourParticles;


	private bool isFinished;
	private float currentTime;
	public AudioSource freezeSFX;
	private MakeObjectDraggable freezegunDragScript;
	private bool isFreezing;

	private Color flavorColor;
	bool shouldFreeze = false;
	/// <summary>
	/// Cold-tray alpha rises by 0.2 per second while shouldFreeze is set, so a full fade takes 5
	/// seconds.
	/// </summary>
	float alpha;


	// Use this for initialization
	void Start ()
	{
		freezegunDragScript = freezeGun.GetComponent<MakeObjectDraggable> ();
		freezeGun.SetActive (false);
		flavorColor = FlavorSelectionScreenScript.instance.colors [FlavorSelectionScreenScript.instance.currentItemIndex];
		trayMixHot.GetComponent<Renderer> ().material.SetColor ("_TintColor", flavorColor);
		trayMixCold.GetComponent<Renderer> ().material.SetColor ("_TintColor", new Color (flavorColor.r, flavorColor.g, flavorColor.b, 0));
	}


	public void OnMouseUp ()
	{
		// A bowl dropped inside the rectangle snaps to finalPos and loses its drag component, so
		// it can't be moved again.
		if (IsInsideDroppableArea (bowl)) {
			print ("inside");
			shouldFreeze = true;
			Destroy (bowl.GetComponent<MakeObjectDraggable> ());
			bowl.transform.position = finalPos.position;
			vapourParticles.enableEmission = true;
			isFreezing = true;
			Invoke ("FreezingDone", freezingDuration);
		}

	}

	public void FreezingDone ()
	{
		shouldFreeze = false;
		isFreezing = false;
		// Sets iTween's global default ease, which applies to later tweens that don't name their
		// own ease.
		iTween.Defaults.easeType = iTween.EaseType.linear;
		iTween.ShakeRotation (bowl, new Vector3 (0, 0, 5), 2);
		// The 2.1-second delay lets the 2-second shake finish; the bowl then rises to y 2.2 over
		// one second, ending at 3.1 seconds, just before OnScreenDone at 3.2.
		iTween.MoveTo (bowl, iTween.Hash ("delay", 2.1f, "y", 2.2f, "time", 1));
		Invoke ("OnScreenDone", 3.2f);
	}

	bool IsInsideDroppableArea (GameObject go)
	{
		if (go.transform.position.x > topLeft.position.x) {
			if (go.transform.position.x < bottomRight.position.x) {
				if (go.transform.position.y < topLeft.position.y) {
					if (go.transform.position.y > bottomRight.position.y) {
						return true;
					}
				}
			}
		}
		
		return false;
	}


	void FixedUpdate ()
	{
		if (isFinished) {
			return;
		}
		// With the gun, time accumulates only while it is dragged inside the area, and half of
		// freezingDuration is enough. For example, a 4-second duration needs 2 seconds of
		// dragging.
		if (freezeGun.activeSelf && IsInsideDroppableArea (freezeGun) && freezegunDragScript.isMoving) {
			currentTime += Time.deltaTime;
			// The IsInvoking check keeps FreezingDone from re-running on each frame after it has
			// scheduled OnScreenDone.
			if (currentTime >= freezingDuration / 2 && !IsInvoking ("OnScreenDone")) {
				FreezingDone ();
			}
		}

		if (shouldFreeze) {
			alpha += Time.deltaTime * 0.2f;
			trayMixCold.GetComponent<Renderer> ().material.SetColor ("_TintColor", new Color (flavorColor.r, flavorColor.g, flavorColor.b, alpha));
			trayMixHot.GetComponent<Renderer> ().material.SetColor ("_TintColor", new Color (flavorColor.r, flavorColor.g, flavorColor.b, 1 - alpha));
		}

		if (isFreezing) {
			if (freezeSFX && !freezeSFX.isPlaying)
				freezeSFX.Play ();
		} else {
			if (freezeSFX && freezeSFX.isPlaying)
				freezeSFX.Stop ();
		}
	}

	public void OnToolClicked ()
	{
		// The tray starts fading as soon as the tool is chosen, whether or not the gun is being
		// dragged.
		shouldFreeze = true;
		freezeGun.SetActive (true);
		freezeparticles.enableEmission = false;
		freezeSubParticles.enableEmission = false;
		vapourParticles.enableEmission = false;
		freezer.SetActive (false);
		iTween.MoveTo (bowl, new Vector2 (0, 2), 1);
		ToolsManager.instance.HideTool ();
		isFreezing = false;
	}

	private void OnToolMouseDown ()
	{
		AudioManager.Loop ("freezer");
		freezeparticles.enableEmission = true;
		freezeSubParticles.enableEmission = true;
	}

	private void OnToolMouseUp ()
	{
		AudioManager.StopLoop ("freezer");
		freezeparticles.enableEmission = false;
		freezeSubParticles.enableEmission = false;
	}

	internal void OnScreenDone ()
	{
		if (isFinished)
			return;
		ToolsManager.instance.HideTool ();
		vapourParticles.enableEmission = false;
		isFinished = true;
		GamePlayCommonGUI.instance.OnScreenDone (false);

	}
}
