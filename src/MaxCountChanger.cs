/*
 * On start, passes this object's child count to the manager as maxCount, and its sircled flag as
 * currentCircled.
 */
using UnityEngine;

public class MaxCountChanger : MonoBehaviour {

	// Use this for initialization
	void Start () {
		InputMouseManager manager = GameObject.FindGameObjectWithTag ("Manager").GetComponent<InputMouseManager> ();
		manager.ChangeMaxCount (gameObject.transform.childCount);
		manager.ChangeCurCircled (sircled);
	}
	public bool sircled;
}
