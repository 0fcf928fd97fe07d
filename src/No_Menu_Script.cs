using UnityEngine;

public class No_Menu_Script : MonoBehaviour
{
    public BoxCollider2D playButtonCollider2D;
    public GameObject parent;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Needs a collider on this object. Re-enables the play button's collider, then hides the
    /// parent panel.
    /// </summary>
    void OnMouseDown()
    {
        playButtonCollider2D.enabled = true;
        parent.SetActive(false);
    }
}
