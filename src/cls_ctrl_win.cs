using UnityEngine;

public class cls_ctrl_win : MonoBehaviour {
	public bool _state;
	public GameObject _you_win;
		
	// Update is called once per frame
	void Update () {
		// This runs every frame, so only _state decides visibility; direct SetActive calls get
		// overwritten.
		_you_win.SetActive (_state);
	}
}
