using UnityEngine;

public class Rate : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}
	void OnMouseDown()
	{
		// The market scheme opens the Android store app directly.
		Application.OpenURL("market://details?id=com.example.tilematch");
	}
}
