using UnityEngine;

public class Playscript : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		// Shake by 0.02 units on x and y for 8 seconds.
		iTween.ShakePosition(gameObject, new Vector3(0.02f, 0.02f),8);
	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnMouseDown()
	{
		// The scene named "Man1" must be listed in the build settings.
		Application.LoadLevel("Man1");
	}


}
