using UnityEngine;

/*
 *Theo dõi đường nối
 * */
public class LineScripts : MonoBehaviour {
    public Vector3 vitri;
    
	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
        
	}


}
