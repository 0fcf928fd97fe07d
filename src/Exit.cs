using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class Exit : MonoBehaviour {
    // Use this for initialization
    void Start () {
        // Shakes up to 0.02 units on x and y for 1.5 seconds.
        iTween.ShakePosition(gameObject, new Vector3(0.02f, 0.02f), 1.5f);
    }

    // Update is called once per frame
    void Update () {
	}

     private void OnMouseDown() {
        Application.LoadLevel("Menu");
    }
}
