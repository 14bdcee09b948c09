/*
 * Lays out copies of a prefab as a grid of children under an NGUI scroll view. The grid starts at
 * firstItemPos's local position and steps xGap to the right and yGap downward. Start captures that
 * origin and can build the grid from inspector values. PopulateItems can be called again to
 * rebuild with another prefab or size after destroying the items it created.
 */
using UnityEngine;
using System.Collections;


public class PopulateItemsInScrollView : MonoBehaviour {

	public bool autoPopulate;
	public GameObject itemPrefab;
	public int noOfColumns = 3;
	public int noOfRows = 4;
	public float xGap = 100;
	public float yGap = 100;
	public Transform firstItemPos;
	public UIScrollView scrollView;
	internal Vector3 startingPos;
    ArrayList items;

	// Use this for initialization
	void Start ()
    {
        items = new ArrayList();

        // Start must run before PopulateItems, which relies on this origin and on the items list
        // created above.
        startingPos = firstItemPos.localPosition;

		if (autoPopulate) 
        {
			PopulateItems (itemPrefab, noOfColumns, noOfRows);
		}
	}

    public void PopulateItems(GameObject _itemPrefab, int columnCount, int rowCount)
    {
        ClearCurrentItems();

        itemPrefab = _itemPrefab;
        noOfColumns = columnCount;
        noOfRows = rowCount;

        int count = 0;
        // Items are created row by row; with 3 columns, row 1 column 2 is the sixth item.
        for (int i = 0; i < noOfRows; i++)
        {
            for (int j = 0; j < noOfColumns; j++)
            {
                AddItem(j, i, count);
                count++;
            }
        }
    }

	void AddItem (int x, int y, int index) 
    {
        // For example, gaps of 100 at column 2 and row 1 give startingPos + (200, -100, 0).
        Vector3 position = startingPos + new Vector3(x * xGap, (-y) * yGap, 0 );
        GameObject item = NGUITools.AddChild(scrollView.gameObject, itemPrefab);
        // The prefab must carry a UIDragScrollView, otherwise this line throws.
        item.GetComponent<UIDragScrollView>().scrollView = scrollView;
        item.transform.localPosition = position;          	
        items.Add(item);
	}

    void ClearCurrentItems()
    {
        for (int i = 0; i < items.Count; i++)
        {
            Destroy(((GameObject)items[i]));
        }
    }
}
