/*
 * On click, clears pause state and restores normal game time scale.
 */
using UnityEngine;

public class cls_play : MonoBehaviour {

	void OnClick()
	{
		GameObject.Find ("Controller_button").GetComponent<EnableButton> ().state = false;
		PauseScript.ispause = false;
		Time.timeScale = 1.0f;
	}
}
