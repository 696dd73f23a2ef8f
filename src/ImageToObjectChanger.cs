/*
 * Shows a figure image for the manager's win delay, with the manager paused meanwhile, then spawns
 * the figure prefab where a ray from the screen centre meets the background. It hands the new
 * figure to the manager as current, unpauses it, and destroys itself.
 */
using UnityEngine;

public class ImageToObjectChanger : MonoBehaviour {

	public GameObject Figure;
	float lifeStart, lifeEnd;
	public Vector3 objectPosition = Vector3.zero; 

	void Start () {
		lifeStart = Time.time;
		InputMouseManager manager = GameObject.FindGameObjectWithTag ("Manager").GetComponent<InputMouseManager> ();
		lifeEnd = lifeStart + manager.GetWinTimeDelay ();
		manager.Pause ();
	}
	
	void FixedUpdate () {
		if (lifeEnd < Time.time) {
			RaycastHit hit;
			// Stays at the origin if the ray misses or hits anything other than BackGround.
			Vector3 point = Vector3.zero;
			Ray InputRay = Camera.main.ScreenPointToRay (new Vector3(Screen.width/2,Screen.height/2,0));
			if (Physics.Raycast(InputRay, out hit, 500.0f)){
				if (hit.collider.gameObject.name == "BackGround")
					point = hit.point;
			}
			
			GameObject newFigure = Instantiate (Figure, point, transform.rotation)as GameObject;
			InputMouseManager manager = GameObject.FindGameObjectWithTag ("Manager").GetComponent<InputMouseManager> ();
			manager.UnPause ();
			manager.MakeCurrent (newFigure);
			Destroy (gameObject);
		}
	}
}
