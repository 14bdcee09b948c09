/*
 * Freezing step: the tool reveals a freeze gun and moves the bowl up. Dropping the bowl in the
 * marked rectangle starts a timed freeze. Spraying with the gun inside the rectangle for half the
 * duration also finishes it. FreezingDone shakes and lifts the bowl, then OnScreenDone reports
 * completion to GamePlayCommonGUI once.
 */
using UnityEngine;

public class IcecreamScreen5Manager : MonoBehaviour 
{	
	public float freezingDuration;
	public Transform topLeft;
	public Transform bottomRight;
	public Transform finalPos;

	public GameObject freezeGun;
	public GameObject freezer;
	public GameObject bowl;
	public Renderer icecreamMixRenderer;


	public ParticleSystem freezeparticles;	
	public ParticleSystem freezeSubParticles;
	public ParticleSystem vapourParticles;

	bool isFinished;
	
	float currentTime;
	
	MakeObjectDraggable freezegunDragScript;
	public AudioSource freezeSFX;

	bool isFreezing;

	// Use this for initialization
	void Start () 
	{
		freezegunDragScript = freezeGun.GetComponent<MakeObjectDraggable>();
		freezeGun.SetActive(false);
		icecreamMixRenderer.material.SetColor("_TintColor", IcecreamFlavorSelectionScreenScript.instance.colors[IcecreamFlavorSelectionScreenScript.instance.currentItemIndex]);
	}
	
	/// <summary>
	/// On release, the bowl is locked in place by removing its drag script and snapping it to
	/// finalPos. FreezingDone follows after freezingDuration seconds.
	/// </summary>
	public void OnMouseUp()
	{
		if(IsInsideDroppableArea(bowl))
		{
			print("inside");			
			isFreezing = true;
			Destroy(bowl.GetComponent<MakeObjectDraggable>());
			bowl.transform.position = finalPos.position;
			vapourParticles.enableEmission = true;
			Invoke("FreezingDone", freezingDuration);
		}
	}
	
	public void FreezingDone()
	{
		isFreezing = false;
		
		// This changes iTween's global default ease, which also applies to later tweens elsewhere
		// that don't set one.
		iTween.Defaults.easeType = iTween.EaseType.linear;
		
		iTween.ShakeRotation(bowl, new Vector3(0,0,5), 1.5f);		
		// The lift starts after the 1.6-second shake; OnScreenDone runs at 3.5 seconds, after both
		// finish.
		iTween.MoveTo(bowl, iTween.Hash("delay", 1.6f,"y", 2.5f,"time", 0.5f));
		Invoke("OnScreenDone", 3.5f);
	}
	
	/// <summary>
	/// The rectangle runs from topLeft to bottomRight with Y growing upward, so topLeft's Y is the
	/// upper bound. Points on an edge count as outside.
	/// </summary>
	bool IsInsideDroppableArea(GameObject go)
	{
		if(go.transform.position.x > topLeft.position.x)
		{
			if(go.transform.position.x < bottomRight.position.x)
			{
				if(go.transform.position.y < topLeft.position.y)
				{
					if(go.transform.position.y > bottomRight.position.y)
					{
						return true;
					}
				}
			}
		}
		return false;
	}
	
	void FixedUpdate ()
	{
		if(isFinished){
			return;
		}
		
		// Time only builds up while the gun is shown, inside the rectangle and being dragged.
		if(freezeGun.activeSelf && IsInsideDroppableArea(freezeGun) && freezegunDragScript.isMoving)
		{
			currentTime +=Time.deltaTime;
			
			// With a freezingDuration of 4, two seconds of spraying trigger FreezingDone. The
			// IsInvoking check stops it from firing again on later ticks once OnScreenDone is
			// pending.
			if(currentTime >= freezingDuration/2 && !IsInvoking("OnScreenDone"))
			{
				FreezingDone();
			}
		}
		
		
		// The freeze sound follows isFreezing. It starts when the bowl drop begins freezing and
		// stops once FreezingDone clears it.
		if(isFreezing)
		{
			if(freezeSFX && !freezeSFX.isPlaying)
			{
				freezeSFX.Play();
			}
		}
		else
		{
			if(freezeSFX && freezeSFX.isPlaying)
			{
				freezeSFX.Stop();
			}
		}

	}
	
	/// <summary>
	/// Emission on all three particle systems starts off until the tool is pressed.
	/// </summary>
	public void OnToolClicked()
	{
		freezeGun.SetActive(true);
		freezeparticles.enableEmission = false;
		freezeSubParticles.enableEmission = false;
		vapourParticles.enableEmission = false;
		
		freezer.SetActive(false);
		iTween.MoveTo(bowl, new Vector2(0,2), 1);
		ToolsManager.instance.HideTool();		
		isFreezing = false;	
	}
	
	/// <summary>
	/// The freezer loop sound and spray particles run only while the tool is held down.
	/// </summary>
	void OnToolMouseDown()
	{
		AudioManager.Loop("freezer");
		freezeparticles.enableEmission = true;
		freezeSubParticles.enableEmission = true;
	}
	
	void OnToolMouseUp()
	{
		AudioManager.StopLoop("freezer");
		freezeparticles.enableEmission = false;
		freezeSubParticles.enableEmission = false;
	}
	
	internal void OnScreenDone()
	{
		// Both the drop timer and the spray path can lead here, so this guard keeps completion to
		// a single report.
		if(isFinished){			
			return;
		}
		ToolsManager.instance.HideTool();
		vapourParticles.enableEmission = false;
		isFinished = true;		
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
}
