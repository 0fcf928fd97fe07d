/*
 * Clicking toggles the shared GameControl.isMute flag and swaps this object's sprite to match, and
 * Start syncs the icon with the current flag.
 */
using UnityEngine;

public class Settingsound : MonoBehaviour
{
	SpriteRenderer render;
	public Sprite SoundOnd;
	public Sprite SoundOff;
	// Use this for initialization
	void Start()
	{
		// Cached before UpdateSetting, which dereferences render.
		render = GetComponent<SpriteRenderer>();
		UpdateSetting(GameControl.isMute);
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void UpdateSetting(bool ismute)
	{
		render.sprite = ismute ? SoundOff : SoundOnd;
	}

	void ChangIcon()
	{
		GameControl.isMute = !GameControl.isMute;
		UpdateSetting(GameControl.isMute);
	}
	void OnMouseDown()
	{
		ChangIcon();
	}
}
