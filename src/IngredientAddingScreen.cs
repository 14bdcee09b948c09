/*
 * Counts ingredients dragged into a drop rectangle, and when all are in it invokes a named method
 * on a chosen script. Start wires each source's MakeObjectDraggable to call an indexed method such
 * as OnMouseUp2 on release. That wrapper forwards to OnMouseUp(2), which checks the drop area,
 * swaps the source for its hidden target and decrements the counter.
 */
using UnityEngine;
using NormerixUtilityNetwork;

[System.Serializable]
public class DraggableIngredients
{
	public GameObject source;
	public GameObject target;
};

public class IngredientAddingScreen : MonoBehaviour {

	public string methodToCallWhenFinished;

	public Transform topLeft;
	public Transform bottomRight;
	public AudioSource dryIngredientAddingSound;
	public MonoBehaviour scriptToCallWhenFinished;

	public DraggableIngredients[] ingredients;
	/// <summary>
	/// Starts at 1 and is replaced with the ingredient count in Start.
	/// </summary>
	internal int numberOfIngredientLeft = 1;

	void Start () {
		numberOfIngredientLeft = ingredients.Length;
		for (int i = 0; i < ingredients.Length; i++)
		{
			ingredients [i].source.GetComponent<MakeObjectDraggable>().scriptToCallWhenMouseUp = this;
			// The name is built from the index and matches one of the wrappers below, which exist
			// for indices 0 to 6.
			ingredients [i].source.GetComponent<MakeObjectDraggable>().methodToInvokeWhenMouseUp = "OnMouseUp" + i.ToString ();

			// Targets stay hidden until their source is dropped inside the area.
			ingredients[i].target.SetActive(false);
		}
	}
	
	void OnIngredientAdded () {
		numberOfIngredientLeft --;
		// The finish callback fires when the count reaches exactly zero, and only if a script is
		// assigned.
		if(numberOfIngredientLeft ==0 && scriptToCallWhenFinished!=null)
		{
			scriptToCallWhenFinished.Invoke(methodToCallWhenFinished,0f);
		}

	}

	public void OnMouseUp0 () {
		OnMouseUp (0);
	}
	public void OnMouseUp1 () {
		OnMouseUp (1);
	}
	public void OnMouseUp2 () {
		OnMouseUp (2);
	}
	
	public void OnMouseUp3 () {
		OnMouseUp (3);
	}
	
	public void OnMouseUp4 () {
		OnMouseUp (4);
	}
	public void OnMouseUp5 () {
		OnMouseUp (5);
	}
	public void OnMouseUp6 () {
		OnMouseUp (6);
	}
	
	public void OnMouseUp (int itemIndex) {
		if (IsInsideDroppableArea (ingredients [itemIndex].source)) {
			if (dryIngredientAddingSound) {
				dryIngredientAddingSound.Play ();
			}
			
			// For frozen yoghurt, the first ingredient counts toward the sugar goal.
			if (itemIndex == 0 && Game.gameType == GameType.FrozenYoghurtMaker) {
				GoalsManager.GetManager().ReportGoalAction (GoalActionID.Sugars, 1);
			}
			
			ingredients [itemIndex].source.SetActive (false);
			ingredients [itemIndex].target.SetActive (true);
			// Each source is deactivated after a drop, so it cannot be counted a second time.
			ingredients [itemIndex].source.GetComponent<MakeObjectDraggable> ().shouldShowSourceToHide = false;
			OnIngredientAdded ();
		}

		
	}
	/// <summary>
	/// Bounds are strict: topLeft gives the minimum x and maximum y, and bottomRight gives the
	/// maximum x and minimum y. A point exactly on an edge counts as outside.
	/// </summary>
	bool IsInsideDroppableArea(GameObject go){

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

				return false;
				}

				return false;
			}

			return false;
		}

		return false;

	}




}
