/*
 * A floating score label that rises 1 unit per second and destroys itself 1.5 s after Start.
 * ShowPopUpText picks the coin or XP colour, sets the text and, if dofade is set, starts fading
 * one second later. The fade moves the colour toward clear by a factor of 1.5 times deltaTime per
 * step. If the label is shown in the frame it is created, about 25 steps of 0.02 s run before it
 * is destroyed, which leaves about 47% of the colour.
 */
using UnityEngine;

public class ScorePopupItem : MonoBehaviour {
	public TextMesh myTextMesh;

	public Color coinTextColor;
	public Color xpTextColor;

	public Renderer textRenderer;

	public bool dofade = true;

	private Color newColor;
	private bool fade;
	private float delay = 0.1f;
	// Use this for initialization
	void Start () {
		// FixedUpdate fades through textRenderer, so this assignment must happen before any fade
		// starts.
		textRenderer = myTextMesh.GetComponent<Renderer>();

		Destroy(this.gameObject,1.5f);
	}

	void Start1()
	{
		ShowPopUpText("+1\nXP", false);
	}

	internal void ShowPopUpText(string textContent, bool isCoin)
	{
		if(isCoin)
		{
			myTextMesh.GetComponent<Renderer>().material.color = coinTextColor;
			newColor = coinTextColor;
		}
		else
		{
			myTextMesh.GetComponent<Renderer>().material.color = xpTextColor;
			newColor = xpTextColor;
		}
		myTextMesh.text = textContent;

		if(dofade)
			Invoke("StartFading", 1);
	}

	void StartFading()
	{
		fade = true;
	}


	void FixedUpdate () 
	{
		transform.position += new Vector3(0, 1 * Time.deltaTime,0);

		if(fade)
		{
			newColor = Color.Lerp(newColor, Color.clear,1.5f * Time.deltaTime);
			textRenderer.material.color = newColor;
		}
	}
}
