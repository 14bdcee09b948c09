/*
 * Runs the popsicle topping step. Start resets the shared selection panel's scroll view, then
 * InitParams, after a short delay, paints the popsicle from the flavor and mould screens' current
 * picks and registers for topping picks. Each pick spawns a textured topping on the popsicle and
 * marks the screen done once; after the next-screen button is hidden, Update detaches the popsicle
 * and shrinks it to zero.
 */
using UnityEngine;

public class PopsicleScreen6Manager : MonoBehaviour {

	public GameObject toppingPrefab;
	public Transform popsicle;
	public Renderer popsicleMask;
	
	private GameObject popsicleShape;

	private Texture2D toppingTex;
	/// <summary>
	/// Starts at -0.5 and drops by 0.001 per topping, so each later topping gets a smaller z than
	/// the one before; the third sits at -0.503.
	/// </summary>
	private float zDepth = -0.5f;

	private bool PopsicleSet;

	private bool isFinished;

	private void Start () {
        popsicleShape = GameObject.Find("PopsicleShape");
		SelectionScreenScript.instance.backDrop.SetActive(true);
		SelectionScreenScript.instance.scrollView.movement = UIScrollView.Movement.Vertical;
		SelectionScreenScript.instance.scrollView.transform.localPosition = Vector2.zero;
		SelectionScreenScript.instance.scrollView.GetComponent<UIPanel>().clipOffset = Vector2.zero;
		
		Invoke("InitParams",0.05f);
	}

	private void InitParams()
	{
		SelectionScreenScript.instance.scrollView.transform.localPosition = new Vector3(0,200,0);
		SelectionScreenScript.instance.itemPopulationScript.startingPos.y = 0;
		SelectionScreenScript.instance.itemPopulationScript.xGap = 170;
		
		// Reads currentItemIndex of the flavor and mould screens, so both must still hold the
		// earlier picks when this runs.
		popsicleMask.material.SetColor("_Color",FlavorSelectionScreenScript.instance.colors[FlavorSelectionScreenScript.instance.currentItemIndex]);
		popsicleMask.material.SetTexture("_MaskTex",PopsicleMouldSelectionScreenScript.instance.maskTexture[PopsicleMouldSelectionScreenScript.instance.currentItemIndex]);
		popsicleShape.GetComponent<Renderer>().material.mainTexture = PopsicleMouldSelectionScreenScript.instance.shapeTexture[PopsicleMouldSelectionScreenScript.instance.currentItemIndex];
		popsicleShape.transform.localRotation = Quaternion.Euler(new Vector3(0,180,0));
		
		// Registers this object with the topping screen; OnSelectionChanged below reads that
		// screen's current pick.
		PopsicleToppingSelectionScreenScript.instance.scriptToInvokeWhenItemChanged = this;
	
		SelectionScreenScript.instance.SetPopsicleToppingScreen();
		SelectionScreenScript.instance.BringItForward();
		
		Invoke("SetMysteryButton",0.2f);
	}

	private void SetMysteryButton()
	{
		GamePlayCommonGUI.instance.mysteryButton.SetActive(true);
		GamePlayCommonGUI.instance.scriptToCallOnMysteryButtonClicked = PopsicleToppingSelectionScreenScript.instance;
	}
	
	public void OnSelectionChanged()
	{
		toppingTex = PopsicleToppingSelectionScreenScript.instance.toppingTextures[PopsicleToppingSelectionScreenScript.instance.currentItemIndex];
		
		// Scale is pixel size divided by 100: a 200 by 150 texture gives a quad scaled 2 by 1.5.
		float X = toppingTex.width;
		float Y = toppingTex.height;
		
		zDepth -= 0.001f;
		GameObject topping = (GameObject)Instantiate(toppingPrefab,Vector3.zero,Quaternion.identity);
		topping.transform.parent = popsicle;
		topping.transform.localScale = new Vector3((X/100),(Y/100),1);
		topping.GetComponent<Renderer>().material.mainTexture = toppingTex;
		// Placed at a random spot within 0.5 either side horizontally and 1 either side vertically
		// of the popsicle's local origin.
		topping.transform.localPosition = new Vector3(Random.Range(-0.5f,0.5f),Random.Range(-1f,1f),zDepth);

		OnScreenDone();
	}

	private void Update()
	{
		// Runs once: needs OnScreenDone to have fired and the next-screen button to be inactive,
		// and PopsicleSet stops repeats.
		if(!GamePlayCommonGUI.instance.nextScreenButton.activeSelf && isFinished && !PopsicleSet)
		{
			PopsicleSet = true;
			popsicle.parent = null;
			GameObject[] gos = GameObject.FindGameObjectsWithTag("PopsicleTopping");
			for(int i = 0;i<gos.Length;i++)
			{
				gos[i].GetComponent<Collider>().enabled = false;
				
			}
			popsicle.localScale = Vector3.zero;

		}
	}

	private void OnScreenDone()
	{
		if(isFinished)
			return;
		
		isFinished = true;
		GamePlayCommonGUI.instance.OnScreenDone(false);
	}
}
