/*
 * Loads the scene at build index 1 when GameStart runs.
 */
using UnityEngine;

public class startNewGame : MonoBehaviour {

	public void GameStart(){
		Application.LoadLevel(1);
	}
}
