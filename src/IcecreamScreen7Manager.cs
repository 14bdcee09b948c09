/*
 * Drives the ice cream machine step. While MachineScript reports the machine held down, the handle
 * and ice animations play and alpha rises, fading the ice cream renderers in and the mix out in
 * the flavor color. Releasing stops the sound and animations but keeps alpha, so holding again
 * resumes progress. When alpha reaches 1, the screen is reported done once, guarded by isFinished.
 * OnToolClicked swaps the normal machine for the super machine.
 */
using UnityEngine;

public class IcecreamScreen7Manager : MonoBehaviour {

	public PackedSprite icemachineHandle;
	[SerializeField] private PackedSprite iceCubes;
	public Renderer iceCreamMix;
	public Renderer[] icecreamRenderers;
	public float speed;
	/// <summary>
	/// Assigned in Start, so it refers to the most recently started manager.
	/// </summary>
	public static IcecreamScreen7Manager instance;

	public GameObject normalMachine;
	public GameObject supermachine;

	public AudioSource machineSFX;
	private Color icecreamColor;
	private float alpha;
	private bool isFinished;

	void Start () {
		instance = this;
		icecreamColor = IcecreamFlavorSelectionScreenScript.instance.colors [IcecreamFlavorSelectionScreenScript.instance.currentItemIndex];
		iceCreamMix.GetComponent<Renderer> ().material.SetColor ("_TintColor", icecreamColor);
		for (int i = 0; i < icecreamRenderers.Length; i++) {
			// The renderers start fully transparent, so the finished ice cream only appears as
			// alpha climbs.
			icecreamRenderers [i].material.SetColor ("_TintColor", new Color (icecreamColor.r, icecreamColor.g, icecreamColor.b, 0));
		}
		supermachine.SetActive (false);
	}

	void LateUpdate () {

		if (isFinished) {
			return;
		}

		if (MachineScript.isMouseDown) {

			if (alpha >= 1) {

				if (machineSFX && machineSFX.isPlaying) {
					machineSFX.Stop ();
				}
				OnScreenDone ();
				return;
			} else {
				// Finishing takes 1/speed seconds of holding; with speed 0.5, that is two seconds.
				alpha += Time.deltaTime * speed;
				icemachineHandle.DoAnim (0);
				iceCubes.DoAnim (0);

				for (int i = 0; i < icecreamRenderers.Length; i++) {
					icecreamRenderers [i].material.SetColor ("_TintColor", new Color (icecreamColor.r, icecreamColor.g, icecreamColor.b, alpha));
				}

				// The mix alpha is the complement of alpha, so the mix fades out exactly as the
				// ice cream fades in.
				iceCreamMix.GetComponent<Renderer> ().material.SetColor ("_TintColor", new Color (icecreamColor.r, icecreamColor.g, icecreamColor.b, 1 - alpha));

				if (machineSFX && !machineSFX.isPlaying) {
					machineSFX.Play ();
				}
			}
		} else if (!MachineScript.isMouseDown) {

			// Releasing stops the sound and freezes the animations, but leaves alpha where it was.
			if (machineSFX && machineSFX.isPlaying) {
				machineSFX.Stop ();
			}
			icemachineHandle.StopAnim ();
			iceCubes.StopAnim ();
		}
	}

	/// <summary>
	/// Swaps in the super machine and hides the tool; alpha and the finished state are left
	/// unchanged.
	/// </summary>
	public void OnToolClicked ()
	{
		normalMachine.SetActive (false);
		supermachine.SetActive (true);
		ToolsManager.instance.HideTool ();
	}

	void OnScreenDone ()
	{
		if (isFinished) {
			return;
		}

		isFinished = true;
	
		ToolsManager.instance.HideTool ();

		if (machineSFX && machineSFX.isPlaying) {
			machineSFX.Stop ();
		}

		GamePlayCommonGUI.instance.OnScreenDone (false);
	}
}
