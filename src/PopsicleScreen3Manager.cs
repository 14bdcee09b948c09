/*
 * Runs the blender step. Start hides the super mixer and the blend animation and captures the
 * flavor and blend colors. InitializeColors then prepares a darker, transparent final mix.
 * OnMachineStart disables the button and starts the shaking, the animation and the looping sound.
 * Update then raises alpha, fading the final mix in while the flavor, water, honey and blend
 * animation fade out. At alpha 1, OnScreenDone stops the effects and reports completion once.
 */
using UnityEngine;

public class PopsicleScreen3Manager : MonoBehaviour {

	public Renderer flavor;
	public Renderer water;
	public Renderer honey;
	public Renderer finalMix;

	private Color flavorColor;
	private Color finalMixColor;
	private Color waterColor;
	private Color honeyColor;

	public GameObject button;
	public GameObject normalMixer;
	public GameObject superMixer;

	public PackedSprite blendAnim;
	private Color blendAnimColor;

	public Animation blenderShakeAnimation;

	private bool startMixing;
	private float alpha;
	private bool isFinished;

	public float speed = 0.1f;

	void Start () {

		superMixer.SetActive (false);
		blendAnim.gameObject.SetActive (false);
		blenderShakeAnimation.Stop ();

		flavorColor = FlavorSelectionScreenScript.instance.colors [FlavorSelectionScreenScript.instance.currentItemIndex];
		// The blend animation's original tint is kept, so only its alpha changes during mixing.
		blendAnimColor = blendAnim.GetComponent<Renderer> ().material.GetColor ("_TintColor");
		// The colors are set 0.1 seconds later through Invoke, which finds InitializeColors by
		// name.
		Invoke ("InitializeColors", 0.1f);
	}

	void InitializeColors ()
	{
		// Subtracting 0.2 from each RGB channel darkens the flavor; for example, (1, 0.5, 0.3)
		// becomes (0.8, 0.3, 0.1). The mix is then shown with alpha 0.
		finalMixColor = flavorColor - new Color (0.2f, 0.2f, 0.2f, 0f);
		finalMix.material.SetColor ("_TintColor", new Color (finalMixColor.r, finalMixColor.g, finalMixColor.b, 0));
		flavor.material.SetColor ("_TintColor", flavorColor);
		// Water and honey keep the tints already on their materials; only their alpha changes
		// later.
		waterColor = water.material.GetColor ("_TintColor");
		honeyColor = honey.material.GetColor ("_TintColor");
	}

	void OnMachineStart ()
	{
		AudioManager.Play ("buttons");
		// With the collider off, another press cannot restart the machine.
		button.GetComponent<Collider>().enabled = false;
		blendAnim.gameObject.SetActive (true);
		button.GetComponent<TweenScale> ().enabled = false;
		iTween.ScaleFrom (button, new Vector3 (0.8f, 0.8f, 0.8f), 0.3f);
		startMixing = true;
		blenderShakeAnimation.wrapMode = WrapMode.Loop;
		blenderShakeAnimation.Play ();
		AudioManager.Loop ("MixerMachine");
	}

	void Update () {

		if (isFinished) {
			return;
		}

		if (startMixing) {

			// OnScreenDone is guarded, so reaching 1 triggers it only once.
			if (alpha >= 1) {
				OnScreenDone ();
			}
		
			// With the default speed of 0.1, the blend takes ten seconds after the button press.
			alpha += Time.deltaTime * speed;
			finalMix.material.SetColor ("_TintColor", new Color (finalMixColor.r, finalMixColor.g, finalMixColor.b, alpha));
			flavor.material.SetColor ("_TintColor", new Color (flavorColor.r, flavorColor.g, flavorColor.b, 1 - alpha));
			water.material.SetColor ("_TintColor", new Color (waterColor.r, waterColor.g, waterColor.b, 1 - alpha));
			honey.material.SetColor ("_TintColor", new Color (honeyColor.r, honeyColor.g, honeyColor.b, 1 - alpha));
			blendAnim.GetComponent<Renderer> ().material.SetColor ("_TintColor", new Color (blendAnimColor.r, blendAnimColor.g, blendAnimColor.b, 1 - alpha));
		}

	}

	/// <summary>
	/// Swaps the normal mixer for the super mixer and hides the tool; mixing progress is
	/// unaffected.
	/// </summary>
	void OnToolClicked ()
	{
		ToolsManager.instance.HideTool ();
		superMixer.SetActive (true);
		normalMixer.SetActive (false);
	}

	/// <summary>
	/// isFinished is set last, after the effects stop and completion is reported.
	/// </summary>
	void OnScreenDone ()
	{
		if (isFinished) {
			return;
		}

		ToolsManager.instance.HideTool ();
		blendAnim.gameObject.SetActive (false);
		blenderShakeAnimation.Stop ();
		AudioManager.StopLoop ("MixerMachine");
		GamePlayCommonGUI.instance.OnScreenDone (false);
		isFinished = true;
	}
}
