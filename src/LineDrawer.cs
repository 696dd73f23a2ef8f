using UnityEngine;
using System.Collections.Generic;

public class LineDrawer : MonoBehaviour 
{
	int numberOfPoints = 0;
	public LineRenderer lineRender;
	/// <summary>
	/// Holds at most 10 world points, the newest last, giving a short trail behind the cursor.
	/// </summary>
	private List <Vector3> mass = new List<Vector3>();
	private int i ;
	private void Start()
	{

	}
	private void Update()
	{
		//Если Мышка зажата, соединяем точки линией
		if (Input.GetKey (KeyCode.Mouse0)) {
						Vector3 screenPoint = new Vector3 (0f, 0f, 0f);
						screenPoint = Input.mousePosition;
						// Projects the cursor one unit in front of the camera.
						screenPoint.z = 1f;
			
						if (numberOfPoints < 10) {
								numberOfPoints++;
								mass.Add (Camera.main.ScreenToWorldPoint (screenPoint));
						} else {
								for (i = 0; i < numberOfPoints - 1; i++) {
										mass [i] = mass [i + 1];
								}
								mass [numberOfPoints - 1] = Camera.main.ScreenToWorldPoint (screenPoint);
						}
			
						lineRender.SetVertexCount (numberOfPoints);
			
						for (i = 0; i < numberOfPoints; i++) {
								lineRender.SetPosition (i, mass [i]);
						}
				} else {
						// Releasing the button erases the trail at once.
						numberOfPoints = 0;
						mass.Clear();
						lineRender.SetVertexCount(0);
				}
		}
}
