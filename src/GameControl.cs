/*
 * Holds one static flag, isMute, readable from any script and scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameControl : MonoBehaviour
{
    public static bool isMute = false;
}
