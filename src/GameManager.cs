/*
 * Keeps one GameManager alive across scene loads and reads the hint, random and level counts from
 * PlayerPrefs, seeding 1, 0 and 1 when absent.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
    public static GameManager instance;
    public int numHint;
    public int numRandom;
    public int numLv;
    void Awake ()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
	// Use this for initialization
	void Start () {
        // Only the Hint key is checked, so all three defaults are written together when it is
        // missing.
        if (!PlayerPrefs.HasKey("Hint"))
        {
            PlayerPrefs.SetInt("Hint", 1);
            PlayerPrefs.SetInt("Random", 0);
            PlayerPrefs.SetInt("Level",1);
        }
        numHint = PlayerPrefs.GetInt("Hint");
        numRandom = PlayerPrefs.GetInt("Random");
        numLv = PlayerPrefs.GetInt("Level");
    }


}
