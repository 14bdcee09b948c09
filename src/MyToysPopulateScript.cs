using UnityEngine;
using System.Collections;

/// <summary>
/// This script will automatically poulate toy items so that they can be dragged and dropped 
/// And you will only set the initial toy position
/// </summary>
public class MyToysPopulateScript : MonoBehaviour
{
	public bool autoPopulate;

	public Transform firstItemPos;

	public GameObject itemPrefab;
	public UIScrollView scrollView;

	public int noOfColumns = 3;
	public int noOfRows = 4;
	public float xGap = 100f;
	public float yGap = 100f;
	
	internal Vector3 startingPos;
	System.Collections.ArrayList items;
	
	void Awake()
	{
		items = new System.Collections.ArrayList();
		startingPos = firstItemPos.localPosition;
	}
	
	void Start ()
	{
		if(autoPopulate)
		{
			PopulateItems(itemPrefab,noOfColumns,noOfRows);
		}
	}
	
	public void PopulateItems(GameObject _itemPrefab,int columnCount,int rowCount)
	{
		ClearCurrentItems();
		
		items = new System.Collections.ArrayList();
		startingPos = firstItemPos.localPosition;
		
		itemPrefab = _itemPrefab;
		noOfColumns = columnCount;
		noOfRows = rowCount;
		
		int itemIndex = 0;
		
		for (int i = 0; i < noOfRows; i++) {
			for (int j = 0; j < noOfColumns; j++) {
				AddItem(j,i,itemIndex++);				
			}
		}
	}
	
	void AddItem(int x,int y,int index)//Where index is the absolute index of an item inside the array of items
	{
		Vector3 position = startingPos + new Vector3(x * xGap,-y * yGap,0);
		
		GameObject item = NGUITools.AddChild(scrollView.gameObject,itemPrefab);
		
		item.GetComponent<UIDragScrollView>().scrollView = scrollView;
		item.transform.localPosition = position;
		
		items.Add(item);
	}
	
	public void ClearCurrentItems()
	{
		print("Clearing items" + items.Count);
		for (int i = 0; i < items.Count; i++) {
			Destroy((GameObject)items[i]);
		}
	}
}
