/*
 * Records a touched flag that is never cleared, plus a linked next object and last-marker flag.
 */
using UnityEngine;

public class AreaChecker : MonoBehaviour {

	bool clicked;
	public GameObject nextGO;
	public bool lastGO;
	
	public void MakeTouch(){
		clicked = true;
	}
	public bool GetTouch(){
		return clicked;
	}

	public bool isLast(){
		return lastGO;
	}
}
