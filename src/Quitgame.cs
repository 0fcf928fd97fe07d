using UnityEngine;

public class Quitgame : MonoBehaviour
{


	public GameObject ExitDialog;
	public BoxCollider2D playButtonCollider2D;
	// Use this for initialization
	void Start()
	{
		iTween.ShakePosition(gameObject, new Vector3(0.02f, 0.02f), 0);
	}

	// Update is called once per frame
	void Update()
	{
	}

	void OnMouseDown()
	{
		ExitDialog.SetActive(true);
		// Disabling the play button's collider keeps it from taking taps while the dialog is open.
		playButtonCollider2D.enabled = false;
	}
}
