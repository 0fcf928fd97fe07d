using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class Logoscript : MonoBehaviour {
    // Use this for initialization
    void Start()
    {
        // Shakes the logo up to 0.02 units for ten seconds.
        iTween.ShakePosition(gameObject, new Vector3(0.02f, 0.02f), 10f);
        
    }
    
    // Update is called once per frame
    void Update () {
		
	}
}
