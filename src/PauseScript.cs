/*
 * On click, freezes game time with Time.timeScale 0, shows the pause panel through
 * EnableButton.state, and sets ispause.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour
{
    public static bool ispause;
    public static int countShowPauseDialog = 0;
    void Start()
    {
        ispause = false;
    }

    void OnClick()
    {
        Time.timeScale = 0;
        GameObject.Find("Controller_button").GetComponent<EnableButton>().state = true;
        ispause = true;
        
       
    }


}
