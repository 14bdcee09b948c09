/*
 * A placed item that a tap selects, showing its selection frame; DeSelectItem hides the frame again.
 */
using UnityEngine;

public class ResizableObject : MonoBehaviour
{
	public GameObject selectionFrame;
	public bool isSelected;

	void OnMouseDown()
	{
		isSelected = true;
		selectionFrame.SetActive(true);
	}

	public void DeSelectItem()
	{
		isSelected = false;
		selectionFrame.SetActive(false);
	}
}
