/*
 * Start clears state on the Controller_button object's EnableButton and resets
 * PauseScript.ispause; Update then mirrors this component's state onto ShowPause every frame.
 */
using UnityEngine;

public class EnableButton : MonoBehaviour
{
    public bool state;
    public GameObject ShowPause;
    void Start()
    {
        GameObject.Find("Controller_button").GetComponent<EnableButton>().state = false;
        PauseScript.ispause = false;
    }

    void Update()
    {
        ShowPause.SetActive(state);
    }

}
