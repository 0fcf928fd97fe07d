using UnityEngine;

public class Youwin : MonoBehaviour
{
	public bool iswin;
	// Use this for initialization
	void Start()
	{
		iTween.ShakePosition(gameObject, new Vector3(0.02f, 0.02f), 1.5f);
		// This always starts false, whatever value the inspector holds.
		iswin = false;
	}

	// Update is called once per frame
	void Update()
	{
		iTween.ShakePosition(gameObject, new Vector3(0.02f, 0.02f), 1.5f);
	}
}
