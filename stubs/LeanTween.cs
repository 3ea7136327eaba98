// Stand-in for LeanTween (a tween asset): sets each tween's end value at once, with no frames in
// between.
using UnityEngine;
using UnityEngine.UI;

public static class LeanTween
{
    // Tweens the alpha of the Image on the rect.
    public static void alpha(RectTransform rectTrans, float to, float time)
    {
        Image image = rectTrans.GetComponent<Image>();
        image.color.a = Mathf.Clamp01(to);
    }

    public static void scale(GameObject gameObject, Vector3 to, float time) => gameObject.transform.localScale = to;
}
