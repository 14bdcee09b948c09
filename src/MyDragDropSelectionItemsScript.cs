using UnityEngine;
	using System.Collections;

/// <summary>
/// This script will automatically populate selectio  items so that they can be dragged and dropped 
/// And you will only set the initial position
/// </summary>
public class MyDragDropSelectionItemsScript : MonoBehaviour
{
	public static MyDragDropSelectionItemsScript instance;
	
	public GameObject itemPrefab;
	
	public Transform firstItemPos;

	public UIScrollView scrollView;
	public UIGrid grid;

	public int noOfColumns = 12;
	public int noOfRows = 1;
	public float xGap = 100f;
	public float yGap = 100f;
	
	Vector3 startingPos;
	System.Collections.ArrayList items;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start ()
	{
		items = new System.Collections.ArrayList();
		startingPos = firstItemPos.localPosition;
		Invoke("PopulateItems",.5f);
	}
	
	void PopulateItems()
	{
		int itemIndex = 0;
		
		for (int i = 0; i < noOfRows; i++) {
			for (int j = 0; j < noOfColumns; j++) {
				AddItem(j,i,itemIndex++);				
			}
		}

		grid.Reposition();
	}
	
	void AddItem(int x,int y,int index)//Where index is the absolute index of an item inside the array of items
	{
		GameObject item = NGUITools.AddChild(grid.gameObject,itemPrefab);
		
		item.GetComponent<UIDragScrollView>().scrollView = scrollView;
		
		item.name = index.ToString("000") + "_Item";
		items.Add(item);
	}
}
