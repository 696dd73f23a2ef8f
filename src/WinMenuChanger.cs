/*
 * Writes a given score string into the assigned Text element.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinMenuChanger : MonoBehaviour {

	public Text scoreText;
	
	public void MakeScore(string score){
		scoreText.text = score;
	}
}
