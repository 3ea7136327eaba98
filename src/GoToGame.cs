/*
 * Splash scene that adds a WLSDKManager component on Awake, then after three seconds of scaled
 * time loads MainMenu once, with isLoadScene blocking repeat loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GoToGame : MonoBehaviour
{
    private float t = 0;
    bool isLoadScene = false;
    float flashTipTime = 3;
    string flashFinishScene = "MainMenu";

    void Awake()
    {
        Debug.Log("启动splash界面");
        gameObject.AddComponent<WLSDKManager>();
    }

    // Update is called once per frame
    void Update()
    {
        t += Time.deltaTime;
        if (t >= flashTipTime && !isLoadScene)
        {
            isLoadScene = true;
            SceneManager.LoadScene(flashFinishScene);
        }
    }
}
