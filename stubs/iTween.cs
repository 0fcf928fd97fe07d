// Stand-in for iTween, not the library itself: ShakePosition, run as a component on the shaken
// object. A new shake of a shaking object goes on from the same resting place.
using UnityEngine;

public class iTween : MonoBehaviour
{
    static readonly System.Random random = new System.Random();
    Vector3 home, amount;
    float left;

    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        iTween shake = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        if (shake.left <= 0)
        {
            shake.home = target.transform.position;
        }
        shake.amount = amount;
        shake.left = time;
    }

    void Update()
    {
        if (left <= 0)
        {
            return;
        }
        left -= Time.deltaTime;
        transform.position = left > 0 ? home + new Vector3(amount.x * Offset(), amount.y * Offset(), amount.z * Offset()) : home;
    }

    static float Offset() => (float)(random.NextDouble() * 2 - 1);
}
