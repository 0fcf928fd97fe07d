using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class Gameover : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Same 0.02-unit shake as other screens, with zero time.
        iTween.ShakePosition(gameObject, new Vector3(0.02f, 0.02f), 0f);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
