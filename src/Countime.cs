using UnityEngine;

public class Countime : MonoBehaviour {
    /// <summary>
    /// Static, so one value is shared by every instance and survives scene loads.
    /// </summary>
    public static float time;
    public UILabel lbthoigian;
    // Use this for initialization
    void Start() {
	}

}
