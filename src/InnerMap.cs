/*
 * Gives a minimap image a radius: the smaller of the distances from the pivot to the rect's left
 * and bottom edges, read through a lazily cached RectTransform.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

[AddComponentMenu("MiniMap/Inner map")]
[RequireComponent(typeof(Image))]
public class InnerMap : MonoBehaviour
{
    private RectTransform _innerMapRect;

    public RectTransform InnerMapRect
    {
        get
        {
            if (!_innerMapRect)
            {
                _innerMapRect = GetComponent<RectTransform>();
            }
            return _innerMapRect;
        }
    }

    public float getMapRadius()
    {
        Vector3[] corners = new Vector3[4];
        InnerMapRect.GetLocalCorners(corners);

        float mapRadius;
        // corners[0] is the bottom-left corner relative to the pivot. With a centred pivot, a
        // 200×100 rect gives (-100,-50), so the radius is 50.
        if (Mathf.Abs(corners[0].x) < Mathf.Abs(corners[0].y))
        {
            mapRadius = Mathf.Abs(corners[0].x);
        }
        else
        {
            mapRadius = Mathf.Abs(corners[0].y);
        }
        return mapRadius;
    }
}
