/*
 * While the left button is held, draws a trail of the ten latest cursor positions, shifting older
 * points out one slot per frame and resending them all to the LineRenderer. Releasing the button
 * empties the trail.
 */
using UnityEngine;
using System.Collections.Generic;

public class LineDrawer : MonoBehaviour 
{
	int numberOfPoints = 0;
	public LineRenderer lineRender;
	private List <Vector3> points = new List<Vector3>();
	private int i ;
	private void Start()
	{

	}
	private void Update()
	{
		//Если Мышка зажата, соединяем точки линией
		if (Input.GetKey (KeyCode.Mouse0)) {
						Vector3 screenPoint = Input.mousePosition;
						// One unit in front of the camera, so every point lies on that plane.
						screenPoint.z = 1f;
			
						if (numberOfPoints < 10) {
								numberOfPoints++;
								points.Add (Camera.main.ScreenToWorldPoint (screenPoint));
						} else {
								for (i = 0; i < numberOfPoints - 1; i++) {
										points [i] = points [i + 1];
								}
								points [numberOfPoints - 1] = Camera.main.ScreenToWorldPoint (screenPoint);
						}
			
						lineRender.SetVertexCount (numberOfPoints);
			
						for (i = 0; i < numberOfPoints; i++) {
								lineRender.SetPosition (i, points [i]);
						}
				} else {
						numberOfPoints = 0;
						points.Clear();
						lineRender.SetVertexCount(0);
				}
		}
}
