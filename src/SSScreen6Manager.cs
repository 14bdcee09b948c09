/*
 * Runs the slushie mixing step. Whenever the spoon, or the machine after SetTool, is moving inside
 * the topLeft/bottomRight rectangle, each physics step raises factor by speed per second. That
 * growth drives the slushie and froth heights, the froth opacity and the mixing sound. At factor 1
 * the sound stops and the screen reports done once. SetParameters runs 0.1 s after Start to apply
 * the glass texture, hide the froth and set the next screen to Decorations.
 */
using UnityEngine;

public class SSScreen6Manager : MonoBehaviour {

	public Transform spoon;
	public Transform topLeft;
	public Transform bottomRight;
	public AudioSource mixingSound;
	public AudioSource toolMixingSound;
	public GameObject glassBottle;
	public MakeObjectDraggable spoonDraggableScript;
	public Transform slushiePivot;
	public Renderer slushie;
	public float speed=1;
	public Transform frothPivot;
	public Renderer froth;

	Color slushieBaseColor ;
	Color frothbaseColor ;

	public GameObject normalSpoon;
	public GameObject mixingMachine;
	public PackedSprite toolAnimation;
	public Renderer sodaFill;

	/// <summary>
	/// Mixing progress from 0 to 1. It is kept between drags and never decreases.
	/// </summary>
	float factor;
	bool isMixingFinished;


	void Start () {
		mixingMachine.SetActive(false);
		slushiePivot.localScale = new Vector3 (slushiePivot.localScale.x, 0f, slushiePivot.localScale.z);
		frothPivot.localScale = new Vector3 (frothPivot.localScale.x, 0f, frothPivot.localScale.z);
		sodaFill.material.SetColor("_TintColor",SodaBottleSelectionScreenScript.instance.sodaColor[SodaBottleSelectionScreenScript.instance.currentItemIndex]);
		// The base colour is stored so only its alpha changes during mixing while r, g and b stay
		// fixed.
		frothbaseColor = SodaBottleSelectionScreenScript.instance.sodaColor[SodaBottleSelectionScreenScript.instance.currentItemIndex];

		Invoke("SetParameters",0.1f);

	}

	void SetParameters () {
		glassBottle.GetComponent<Renderer>().material.mainTexture = SodaGlassSelectionScreenScript.instance.bottleTexture[SodaGlassSelectionScreenScript.instance.currentItemIndex];
		// Froth starts fully transparent in the soda colour.
		froth.material.SetColor("_TintColor", new Color(frothbaseColor.r,frothbaseColor.g,frothbaseColor.b,0f));
		GamePlayCommonGUI.instance.nextScreenType = GamePlayCommonGUI.ScreenType.Decorations;

	}

	void FixedUpdate () {

		if(IsInsideMixingArea(spoon) && spoonDraggableScript.isMoving )
		{
			if(factor>=1f)
			{
				if(mixingSound && mixingSound.isPlaying)
				{
					mixingSound.Stop();
				}

				OnScreenDone();
				return;
			}
			
			factor+=Time.deltaTime*speed;

			// Froth alpha reaches 0.3 at full mix; for example, factor 0.5 gives alpha 0.15.
			froth.material.SetColor("_TintColor", new Color(frothbaseColor.r,frothbaseColor.g,frothbaseColor.b,factor*0.3f));
			slushiePivot.localScale = new Vector3 (slushiePivot.localScale.x, factor, slushiePivot.localScale.z);
			frothPivot.localScale = new Vector3 (frothPivot.localScale.x, factor, frothPivot.localScale.z);
			if(mixingSound && !mixingSound.isPlaying)
			{
				mixingSound.Play();
			}
		}
		else
		{
			if(mixingSound && mixingSound.isPlaying)
			{
				mixingSound.Stop();
			}
		}

	}

	/// <summary>
	/// Uses the same strict rectangle test as the drop area, so a point on an edge is outside.
	/// </summary>
	bool IsInsideMixingArea(Transform go){

		if(go.position.x > topLeft.position.x)
		{
			if(go.position.x < bottomRight.position.x)
			{
				if(go.position.y < topLeft.position.y)
				{
					if(go.position.y > bottomRight.position.y)
					{
						return true;
					}
					
					return false;
				}
				
				return false;
			}
			
			return false;
		}
		
		return false;

	}

	/// <summary>
	/// Swaps the spoon visual for the machine and points mixingSound at the tool's source, so
	/// FixedUpdate now plays the machine sound. The spoon transform and spoonDraggableScript are
	/// left unchanged.
	/// </summary>
	internal void SetTool () {
		ToolsManager.instance.HideTool();
		normalSpoon.SetActive(false);
		mixingMachine.SetActive(true);
		mixingSound = toolMixingSound;
	}

	public void PlayToolAnimation () {
		toolAnimation.PlayAnim(0);
	}

	public void StopToolAnimation () {
		toolAnimation.StopAnim();
	}

	public void OnScreenDone () {
		if(isMixingFinished)
			return;
		// Guards against repeated calls, since FixedUpdate keeps calling this while mixing at full
		// progress.
		isMixingFinished = true;
		ToolsManager.instance.HideTool();
		GamePlayCommonGUI.instance.OnScreenDone (false);

	}



}
