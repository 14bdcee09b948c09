/*
 * Builds the booth grid by adding copies of a prefab as children of an NGUI grid at fixed gaps
 * from firstItemPos. The created objects are kept in items, which
 * BoothSelectionScreen.RefreshBooth walks to redraw the tiles. With autoPopulate set, Start builds
 * the grid immediately.
 */
using UnityEngine;
using System.Collections;


public class BoothItemGeneration : MonoBehaviour {
		
		public GameObject itemPrefab;
		public GameObject empty;
		
		//grid to generate items within..
		public UIGrid grid;
		public SpringPanel springPanelScript;
		public UIScrollView scrollView;
		
		// set grid layout
		public int noOfColumns = 3;
		public int noOfRows = 4;
		public float xGap = 100;
		public float yGap = 100;
		
		public int totalNoOfItems;
		
		public Transform firstItemPos;
		
		public bool autoPopulate;
		
		Vector3 startingPos;
		
		public ArrayList items;
		
		void Start () {
				Destroy(empty);
				items = new ArrayList();
				// startingPos is read once here. items is also created here, so PopulateItems can
				// only run after Start.
				startingPos = firstItemPos.localPosition;
				if (autoPopulate)
				{
						PopulateItems(itemPrefab, noOfColumns, noOfRows);
				}
		}
		
		internal void PopulateItems(GameObject _itemPrefab, int columnCount, int rowCount) {
				ClearCurrentItems ();
				itemPrefab = _itemPrefab;
				noOfColumns = columnCount;
				noOfRows = rowCount;
				
				int index = 0;
				
				// The x loop is outer, so the index fills each column top to bottom. With 4 rows,
				// index 5 falls at x=1, y=1.
				for (int x = 0; x < noOfColumns; x++)
				{
						for (int y = 0; y < noOfRows; y++)
						{
								AddItem(x, y, index);
								index++;
						}
				}	
		}
		
		private void AddItem (int x, int y, int index)
		{        
				// Cells past totalNoOfItems are skipped, but the loops keep running, so the grid
				// stops short of noOfColumns×noOfRows.
				if(index >= totalNoOfItems) { return;}
		
				// y is negated so that rows run downward from the first item's position.
				var position = startingPos + new Vector3 (x * xGap, - y * yGap, 0);
		
				var child = NGUITools.AddChild(grid.gameObject, itemPrefab);
				child.transform.localPosition = position;      
				
				items.Add(child);
		}
		
		
		private void ClearCurrentItems ()
		{
				for (int i = 0; i < items.Count; i++) {     
						Destroy ((GameObject)items[i]);
				}
				items.Clear();
		}
}
