/*
 * Lets the player spread the flavored mixture with a spatula. On each frame that the spatula is
 * dragged inside the rectangle between topLeft and bottomRight, a progress factor rises: the final
 * mixture fades in, the blob fades and shrinks, and the spread sound loops. Start must tint both
 * materials from the selected flavor before Update uses flavorColor. Once factor reaches 1, the
 * screen reports completion once.
 */
using UnityEngine;

public class CCRScreen6Manager : MonoBehaviour
{

	public Transform topLeft;
	public Transform bottomRight;
	public MakeObjectDraggable spatula;
	public Transform mixtureBlob;
	public Transform finalMixture;
	public float speed = 0.1f;
	public GameObject normalSpatula;
	public GameObject superSpatula;
	private Transform mixtureBlobPivot;
	public AudioSource spreadSound;

	private Color flavorColor;

	/// <summary>
	/// Spread progress from 0 to 1. It grows by speed per second of dragging, so at the default 0.1
	/// a full spread takes about 10 seconds.
	/// </summary>
	private float factor;
	private bool isFinished;

	// Use this for initialization
	void Start ()
	{
		flavorColor = FlavorSelectionScreenScript.instance.colors [FlavorSelectionScreenScript.instance.currentItemIndex];
		mixtureBlob.GetComponent<Renderer> ().material.SetColor ("_TintColor", flavorColor);

		// Alpha 0 keeps the finished mixture invisible until spreading starts.
		finalMixture.GetComponent<Renderer> ().material.SetColor ("_TintColor", new Color (flavorColor.r, flavorColor.g, flavorColor.b, 0));

		superSpatula.SetActive (false);
		// The blob's parent is scaled rather than the blob, so the blob shrinks around the pivot.
		mixtureBlobPivot = mixtureBlob.parent;
	}
	

	// Update is called once per frame
	void Update ()
	{
		if (isFinished) {
			return;
		}

		if (IsInsideDraggableArea (spatula.gameObject) && spatula.isMoving) {
			// The check runs before the increment, so completion happens on the first dragging
			// frame after factor has passed 1.
			if (factor >= 1) {
				if (spreadSound && spreadSound.isPlaying)
					spreadSound.Stop ();
				OnScreenDone ();
				return;
			}


			if (spreadSound && !spreadSound.isPlaying)
				spreadSound.Play ();


			factor += Time.deltaTime * speed;
			finalMixture.GetComponent<Renderer> ().material.SetColor ("_TintColor", new Color (flavorColor.r, flavorColor.g, flavorColor.b, factor));
			mixtureBlob.GetComponent<Renderer> ().material.SetColor ("_TintColor", new Color (flavorColor.r, flavorColor.g, flavorColor.b, 1 - factor));
			// Example: at factor 0.25 the pivot is 0.75 wide and tall, and the blob's alpha is
			// 0.75.
			mixtureBlobPivot.localScale = new Vector3 (1 - factor, 1 - factor, 1);

		} else if (spreadSound && spreadSound.isPlaying) {
			spreadSound.Stop ();
		}
	}

	bool IsInsideDraggableArea (GameObject go)
	{
		// Bounds are strict: topLeft gives the minimum x and maximum y, and bottomRight gives the
		// maximum x and minimum y. A point on an edge counts as outside.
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

	public void SetTool ()
	{
		// Doubling speed halves the drag time to about 5 seconds.
		speed = 0.2f;
		superSpatula.SetActive (true);
		normalSpatula.SetActive (false);
		ToolsManager.instance.HideTool ();
	}

	private void OnScreenDone ()
	{
		if (isFinished)
			return;

		isFinished = true;
		GamePlayCommonGUI.instance.OnScreenDone (false);
	}
}
