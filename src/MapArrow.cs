/*
 * Rotates a minimap arrow by setting the rotation of its cached RectTransform, and logs an error
 * when the object has none.
 */
using UnityEngine.UI;
using UnityEngine;

[AddComponentMenu("MiniMap/Map arrow")]
public class MapArrow : MonoBehaviour
{
    private RectTransform _arrowRect;

    public RectTransform ArrowRect
    {
        get
        {
            if (!_arrowRect)
            {
                _arrowRect = GetComponent<RectTransform>();
                if (!_arrowRect)
                {
                    Debug.LogError("RectTransform not found. MapArrow script must by attached to an Image.");
                }
            }

            return _arrowRect;
        }
    }

    public void rotate(Quaternion quat)
    {
        // This sets the world rotation, so a rotated parent does not add to the given quaternion.
        ArrowRect.transform.rotation = quat;
    }
}
