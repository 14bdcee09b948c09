/*
 * Runs the popsicle freezing step. Start moves the toppings onto the BlenderMask layer, and after
 * 0.2 s SetPopsicle puts the finished popsicle in the bowl and grows the bowl in. FreezingDone
 * ends freezing, either freezingDuration after the bowl is dropped in the target area or once the
 * dragged freeze gun has moved inside that area for half that time. While freezing, FixedUpdate
 * fades the shape's tint and plays the freeze sound, and OnScreenDone runs 4 s after FreezingDone.
 */
using UnityEngine;

public class PopsicleScreen7Manager : MonoBehaviour {

	public float freezingDuration;
	public Transform topLeft,bottomRight,finalPos;
	public GameObject freezeGun,freezer,bowl,mouldMask;
	public ParticleSystem freezeparticles,freezeSubParticles,vapourParticles;
	public AudioSource freezeSFX;
	private bool isFinished;
	private float currentTime = 0;
	private GameObject PopsicleShapeObject;
	private MakeObjectDraggable freezegunDragScript;
	public Camera maskCamera;

	private Color flavorColor,popsicleColor;

	private bool isFreezing;
	private GameObject frozenShape;
	private bool shouldFreeze;
	private float alpha;
	private float freezeTime;

	private bool PopsicleSet;
	
	private void Start () {
        maskCamera.aspect = 0.667f;
        if (TTCommon.Instance)
            TTCommon.Instance.SetupCameras();
        
		freezegunDragScript = freezeGun.GetComponent<MakeObjectDraggable>();
		freezeGun.SetActive(false);
		flavorColor = FlavorSelectionScreenScript.instance.colors[FlavorSelectionScreenScript.instance.currentItemIndex];
		bowl.transform.localScale = Vector3.zero;
		GamePlayCommonGUI.instance.nextScreenType = GamePlayCommonGUI.ScreenType.Decorations;
		// Swaps in the mask mesh for the mould picked earlier, indexed by the mould screen's
		// currentItemIndex.
		mouldMask.GetComponent<MeshFilter>().mesh = PopsicleMouldSelectionScreenScript.instance.mouldMaskMeshes[PopsicleMouldSelectionScreenScript.instance.currentItemIndex];
		
		GameObject[] gos = GameObject.FindGameObjectsWithTag("PopsicleTopping");
		for(int i = 0; i<gos.Length;i++)
		{
			gos[i].layer = LayerMask.NameToLayer("BlenderMask");
		}
		
		Invoke("SetPopsicle",0.2f);
	}

	private void SetPopsicle()
	{
		var popsicle = GameObject.Find("PopsicleFinal");
		popsicle.transform.parent = bowl.transform;
		mouldMask.transform.parent = popsicle.transform;
		popsicle.transform.localScale = new Vector3(0.6f,0.6f,1);
		popsicle.transform.position = new Vector3(0f,3f,0f);
		mouldMask.transform.localScale = new Vector3(1.1f,1.1f,1.1f);
		mouldMask.transform.localPosition -= new Vector3(0,0,0.12f);
		popsicle.transform.localRotation = Quaternion.Euler(new Vector3(0,0,130));
		PopsicleShapeObject = GameObject.Find("PopsicleShape");
		PopsicleShapeObject.layer = LayerMask.NameToLayer("BlenderMask");
		// The starting _TintColor is cached so FixedUpdate can fade its alpha from this value.
		popsicleColor = PopsicleShapeObject.GetComponent<Renderer>().material.GetColor("_TintColor");
		iTween.ScaleTo(bowl,iTween.Hash("delay",0.5f,"x",1,"y",1,"z",1,"time",1));
	}
	
	/// <summary>
	/// Only a drop inside the topLeft to bottomRight box counts; there the bowl loses its drag
	/// script, snaps to finalPos, and FreezingDone follows after freezingDuration.
	/// </summary>
	public void OnMouseUp()//mouse up
	{
		if(IsInsideDroppableArea(bowl))
		{
			print("inside");
			isFreezing = true;
			shouldFreeze = true;
			Destroy(bowl.GetComponent<MakeObjectDraggable>());
			bowl.transform.position = finalPos.position;
			vapourParticles.enableEmission = true;
			Invoke("FreezingDone",freezingDuration);
		}
	}//end

	public void FreezingDone()
	{
		shouldFreeze = false;
		isFreezing = false;

		iTween.Defaults.easeType = iTween.EaseType.linear;
		iTween.ShakeRotation(bowl,new Vector3(0,0,5),2);
		iTween.MoveTo(bowl,iTween.Hash("delay",2.1f,"y",2.2f,"time",1));
		Invoke("OnScreenDone",4f);
	}

	/// <summary>
	/// Strict bounds: x between topLeft and bottomRight, y below topLeft and above bottomRight, so
	/// a point exactly on an edge counts as outside.
	/// </summary>
	private bool IsInsideDroppableArea(GameObject go)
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

	private void FixedUpdate()
	{
		if(isFinished)
		{
			if(GamePlayCommonGUI.instance.nextScreenButton.activeSelf && !PopsicleSet)
			{
				PopsicleSet = true;
				bowl.transform.parent = null;
			}
			return;
		}
		if(freezeGun.activeSelf && IsInsideDroppableArea(freezeGun) && freezegunDragScript.isMoving)
		{		
			currentTime += Time.deltaTime;
			// Half of freezingDuration of gun motion in the area is enough, for example 3 s when
			// it is 6; the IsInvoking check stops FreezingDone from rerunning once OnScreenDone is
			// scheduled.
			if(currentTime >= freezingDuration/2 && !IsInvoking("OnScreenDone"))
			{
				FreezingDone();
			}
		}
		
		if(shouldFreeze)
		{
			alpha += Time.deltaTime*0.2f;
		}
		
		if(isFreezing)
		{
			if(freezeSFX && !freezeSFX.isPlaying)
			{
				freezeSFX.Play();
			}
			// freezeTime grows 0.05 per second and is subtracted from the starting alpha, clamped
			// to at least 0.3, so an alpha of 1.0 bottoms out after 14 s of freezing.
			freezeTime += Time.deltaTime * 0.05f;
			if(PopsicleShapeObject)
			{
				PopsicleShapeObject.GetComponent<Renderer>().material.SetColor("_TintColor",new Color(popsicleColor.r, popsicleColor.g, popsicleColor.b, Mathf.Clamp(popsicleColor.a - freezeTime,0.3f, popsicleColor.a)));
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
	/// Switching to the freeze gun turns off every particle emitter and the freezer and moves the
	/// bowl to (0,2); freezing then waits for the gun's mouse-down.
	/// </summary>
	public void OnToolClicked()
    {
		shouldFreeze = true;
		freezeGun.SetActive(true);
		freezeparticles.enableEmission = false;
		freezeSubParticles.enableEmission = false;
		vapourParticles.enableEmission = false;
		freezer.SetActive(false);
		iTween.MoveTo(bowl,new Vector2(0,2),1);
		ToolsManager.instance.HideTool();
		isFreezing = false;
		
	}
	
	/// <summary>
	/// Pressing the gun starts the looped sound, the emitters and the isFreezing flag that drives
	/// the tint fade; release undoes all three.
	/// </summary>
	private void OnToolMouseDown()
	{
		AudioManager.Loop("freezer");
		freezeparticles.enableEmission = true;
		freezeSubParticles.enableEmission = true;
		isFreezing = true;
	}

	private void OnToolMouseUp()
	{
		AudioManager.StopLoop("freezer");
		freezeparticles.enableEmission = false;
		freezeSubParticles.enableEmission = false;
		isFreezing = false;
	}

	/// <summary>
	/// The isFinished guard stops the drop path and the gun path from finishing twice.
	/// </summary>
	internal void OnScreenDone()
	{
		if(isFinished)
			return;
		ToolsManager.instance.HideTool();
		vapourParticles.enableEmission = false;

		isFinished = true;
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}

	
}
