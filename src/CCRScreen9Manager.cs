/*
 * Coats the stick candy. While the stick is dragged inside the rectangle, the crushed texture
 * fades out and the candy fades in at 0.2 alpha per second, with the drag sound looping.
 * Completion is reported once alpha has reached 1, after about 5 seconds of dragging. Start also
 * picks Decorations as the next screen.
 */
using UnityEngine;

public class CCRScreen9Manager : MonoBehaviour
{
	public Renderer crushedTexture;
	public Renderer stickCandy;
	public Transform topLeft;
	public Transform bottomRight;

	private Color candyColor;
	private Color flavorColor;
	public AudioSource dragSFX;
	public MakeObjectDraggable stickDragScript;
	private float alpha;
	private bool isFinished;

	// Use this for initialization
	void Start ()
	{
		flavorColor = FlavorSelectionScreenScript.instance.colors [FlavorSelectionScreenScript.instance.currentItemIndex];
		crushedTexture.material.SetColor ("_TintColor", flavorColor);
		stickCandy.material.SetColor ("_TintColor", new Color (flavorColor.r, flavorColor.g, flavorColor.b, 0));
		GamePlayCommonGUI.instance.nextScreenType = GamePlayCommonGUI.ScreenType.Decorations;
	}
	

	// Update is called once per frame
	void Update ()
	{
		// After completion, every frame makes sure the drag sound is stopped.
		if (isFinished) {
			if (dragSFX && dragSFX.isPlaying)
				dragSFX.Stop ();
			return;
		}
		if (stickDragScript.isMoving && IsInsideDroppableArea (stickDragScript.transform.position)) {
			// The check runs before the increment, so completion comes on the first dragging frame
			// after alpha has passed 1.
			if (alpha >= 1) {
				OnScreenDone ();
				if (dragSFX && dragSFX.isPlaying)
					dragSFX.Stop ();
			}
			alpha += Time.deltaTime * 0.2f;
			crushedTexture.material.SetColor ("_TintColor", new Color (flavorColor.r, flavorColor.g, flavorColor.b, 1 - alpha));
			stickCandy.material.SetColor ("_TintColor", new Color (flavorColor.r, flavorColor.g, flavorColor.b, alpha));


			if (dragSFX && !dragSFX.isPlaying)
				dragSFX.Play ();
		
		}
	}

	/// <summary>
	/// Bounds are strict: topLeft gives the minimum x and maximum y, and bottomRight gives the
	/// maximum x and minimum y.
	/// </summary>
	bool IsInsideDroppableArea (Vector3 pos)
	{
		if (pos.x > topLeft.position.x) {
			if (pos.x < bottomRight.position.x) {
				if (pos.y < topLeft.position.y) {
					if (pos.y > bottomRight.position.y) {
						return true;
					}
				}
			}
		}
		
		return false;
	}


	internal void OnScreenDone ()
	{
		if (isFinished)
			return;

		ToolsManager.instance.HideTool ();
		isFinished = true;
		if (dragSFX && dragSFX.isPlaying)
			dragSFX.Stop ();
		GamePlayCommonGUI.instance.OnScreenDone (false);

	}
}
