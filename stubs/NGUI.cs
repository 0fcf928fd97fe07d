// Stand-in for NGUI, not the library itself: the widgets, the grid and the helpers that the scripts
// call. The grid lays its children out for real; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UI2DSprite : MonoBehaviour
{
    public Sprite sprite2D;
    public int depth, width, height;
}

public class UILabel : MonoBehaviour { }

public class UIGrid : MonoBehaviour
{
    public int maxPerLine;
    public float cellWidth = 200, cellHeight = 200;

    void Start()
    {
        Reposition();
    }

    public List<Transform> GetChildList() => new List<Transform>(transform.children);

    // Rows of maxPerLine cells, left to right and downward.
    public void Reposition()
    {
        List<Transform> children = GetChildList();
        int perLine = maxPerLine > 0 ? maxPerLine : children.Count;
        for (int i = 0; i < children.Count; i++)
        {
            children[i].localPosition = new Vector3(i % perLine * cellWidth, -(i / perLine) * cellHeight);
        }
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab) => prefab.Copy(parent.transform);

    // Detached at once, so the parent's child list no longer holds it.
    public static void Destroy(Object obj)
    {
        if (obj is GameObject go)
        {
            go.transform.parent = null;
        }
        Object.Destroy(obj);
    }
}
