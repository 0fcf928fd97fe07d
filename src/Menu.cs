using UnityEngine;

public class Menu : MonoBehaviour
{
    public static int countShowMenuScreen;
    public static bool isFirstShow = true;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Static, so once any Menu is destroyed it stays false for the rest of the session.
    /// </summary>
    void OnDestroy()
    {
        isFirstShow = false;
    }
}
