/*
 * Drives the fishing line. While the mouse button is held, the line's Y scale grows, and after
 * release it shrinks back, with the hand animation and hook sound following it. Input counts only
 * in the Playing state and only half a second after OnStart. Catching a fish or an obstacle blocks
 * input and reels the line back in. A fish then shows the prize popup after two seconds, and an
 * obstacle reloads the scene after one.
 */
using UnityEngine;

public class IceFishingScript : MonoBehaviour {
	
	public static IceFishingScript instance;
	public PackedSprite polarBearHandAnimation;
	public Transform fishingLine;
	public bool isTouched;
	public Transform hook;
	private Vector3 fishingLineInitialScale;
	public Transform hookPoint;
	public float scaleFactor=1;
	public AudioSource hookSFX;

	private bool pullingString;

	bool takeInput;
	
	void Start ()
	{
		instance=this;
		Game.gameState=Game.GameState.Start;
		fishingLineInitialScale=fishingLine.transform.localScale;
	}

	internal void OnStart ()
	{
		Game.gameState=Game.GameState.Playing;
		// The half-second delay keeps the tap that started the game from also dropping the line.
		Invoke("TakeInput",0.5f);
	}

	void TakeInput ()
	{
		takeInput=true;
	}
	
	void Update ()
	{
		if(Game.gameState!=Game.GameState.Playing)
			return;
		
		// Copies hookPoint's position onto the hook every playing frame so the hook moves with it.
		hook.localPosition=hookPoint.position;
		if(Input.GetMouseButtonDown(0) && takeInput)
		{
			isTouched=true;
			pullingString=false;
		}
		
		if(Input.GetMouseButtonUp(0) && takeInput)
		{
			isTouched=false;
			pullingString=true;
		}
		
		if(isTouched)
		{
			// Grows 3 units per second, and the clamp below caps the visible scale at 1 to 12;
			// holding for 2 s from 1 gives 7.
			scaleFactor+=Time.deltaTime*3;

			fishingLine.localScale=new Vector3(fishingLineInitialScale.x,Mathf.Clamp(scaleFactor,1,12),fishingLineInitialScale.z); 

			if(hookSFX && !hookSFX.isPlaying)
			{
					hookSFX.Play();
			}

			if(polarBearHandAnimation && !polarBearHandAnimation.IsAnimating())
				polarBearHandAnimation.PlayAnim(0);
		}
		else if(!isTouched && pullingString)
		{
			// The reverse hand animation plays only while the line is still out, with scaleFactor
			// above 1.
			if(polarBearHandAnimation && !polarBearHandAnimation.IsAnimating() && scaleFactor>1)
				polarBearHandAnimation.PlayAnimInReverse(0);

			if(hookSFX && !hookSFX.isPlaying)
			{
					hookSFX.Play();
			}
			// Restarts from the clamped visible scale, not scaleFactor, so holding past the cap of
			// 12 adds no extra reel-in time.
			scaleFactor=fishingLine.localScale.y-Time.deltaTime*3;
			fishingLine.localScale=new Vector3(fishingLineInitialScale.x,Mathf.Clamp(scaleFactor,1,12),fishingLineInitialScale.z);  
		}

		// Shrinking from 1 drops scaleFactor just below 1, which stops the hook sound once the
		// line is fully in.
		if(scaleFactor <=1)
		{
			if(hookSFX && hookSFX.isPlaying)
			{
				hookSFX.Stop();
			}
		}

	}

	internal void OnFishCaught ()
	{
		if(hookSFX && hookSFX.isPlaying)
		{
			hookSFX.Stop();
		}
		takeInput=false;
		isTouched=false;
		// Setting pullingString reels the line back in without any further input.
		pullingString=true;
	
		AudioManager.Play("tempSound"); 

		if(IceFishingScript.instance)
			IceFishingPrizesScript.instance.Invoke("ShowPrizePopup",2);
	}

	internal void RestartGame ()
	{
		// Leaving the Playing state makes Update return at once until the reloaded scene sets its
		// state again.
		Game.gameState=Game.GameState.GameOver;
		Application.LoadLevel(Application.loadedLevel);
	}

	internal void OnObstacleCaught ()
	{
		takeInput=false;
		isTouched=false;
		pullingString=true;

		AudioManager.Play("hit_fail"); 

		Invoke("RestartGame",1);
	}
}
