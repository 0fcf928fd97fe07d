/*
 * Sends a paused game back to the Menu scene after clearing pause flags and restoring normal time.
 */
using UnityEngine;


public class Exitpause : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		
	}


	void OnClick(){
		print("thoat");
		GameObject.Find ("Controller_button").GetComponent<EnableButton>().state = false;
		PauseScript.ispause = false;
		// Time.timeScale survives scene loads, so Menu would otherwise inherit the paused speed.
		Time.timeScale = 1.0f;
		Application.LoadLevel ("Menu");
	}
}
