using UnityEngine;

public class Yes_Menu_Script : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}


	void OnMouseDown()
	{
		// This has no effect when running inside the Unity Editor.
		Application.Quit();
	}
}
