using UnityEngine;
using DG.Tweening;

public class OptionScrip : MonoBehaviour {
    
    // Use this for initialization
    void Start () {
        iTween.ShakePosition(gameObject, new Vector3(0.02f, 0.02f), 0f);
        
    }
	
	// Update is called once per frame
	void Update () {
        // Unity maps the Android back key to Escape.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
    /// <summary>
    /// Fires only when this object has a collider.
    /// </summary>
    private void OnMouseDown()
    {
        Application.LoadLevel("Huongdan1");
    }
}
