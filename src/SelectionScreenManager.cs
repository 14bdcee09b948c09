/*
 * Declares a component whose constructor and Start do nothing.
 */
using UnityEngine;

public class SelectionScreenManager : MonoBehaviour {

    public SelectionScreenManager()
    {
    }

	// Use this for initialization
	void Start () {
	
	}
}
