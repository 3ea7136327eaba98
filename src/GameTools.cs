using UnityEngine;

/// <summary>
/// 工具类
/// </summary>
public static class GameTools {

    /// <summary>
    /// Shows the message as an Android Toast on a device, and in the log elsewhere.
    /// </summary>
    public static void AndroidToast(string message) {
#if UNITY_ANDROID && !UNITY_EDITOR
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
            new AndroidJavaClass("android.widget.Toast").CallStatic<AndroidJavaObject>("makeText", activity, message, 0).Call("show");
        }));
#else
        Debug.Log(message);
#endif
    }
}
