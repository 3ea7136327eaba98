/*
 * Runs one gameplay scene. Start reads the chosen mission from the PlayerPrefs key MS and either
 * sets up the parachute intro for mission 0 or places the player at that mission's spawn point and
 * enables its MissionManager. Update polls the static landingFlag, missionCompleteFlag and
 * missionFailedFlag, and for each one it handles landing, completion or failure once. Completion
 * pays coins and raises the unlocked mission. After a delay, completion or failure pauses time and
 * shows a panel, and the button handlers restore timeScale before reloading or changing scenes.
 * Ads are shown and hidden through WLSDKManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ControlFreak2;

public class gameplaymanager : MonoBehaviour
{
    public GameObject Playerobj , CircleParticles , mainCamera , parachuteDrop , shootingUI , parachuteUI;

    /// <summary>
    /// These statics outlive scene loads, so Start clears landingFlag, missionCompleteFlag and
    /// missionFailedFlag for each new mission.
    /// </summary>
    public static bool missionCompleteFlag = false;
    public static bool missionFailedFlag = false;
    public static bool landingFlag = false;
    bool missionIsComplete, missionIsFailed;
    public static bool isNext = false;
    private int SelectedLVl;
    public GameObject lvl1;
    public GameObject lvl2, lvl3;

    public MissionManager[] allMissions = new MissionManager[0];
    public GameObject[] Playerpositions = new GameObject[0];
    public GameObject pausePanal, failPanal, completePanal,gameplaypanal,loadingPanal;
    public GameObject objective;
    public string[] missionCompletetxt = new string[0];
    public Text objectiveTxt;
    public Text LoadingTXT;
    public GameObject Joystickhand;
    public GameObject ParaChutehand;
    public GameObject Scopebtn;
    public int currentMission;
    public int gunSelected;
    public TouchButton ChangeWeapon;

    private void OnEnable()
    {
    }
    void Start()
    {
        CoverShooter.Crosshair.GameComplete = false;
        landingFlag = false;
        missionCompleteFlag = false;
        missionFailedFlag = false;

        currentMission = PlayerPrefs.GetInt("MS");
        gunSelected = PlayerPrefs.GetInt("VS");

        // The scope button is turned on for mission 5 or when the stored GunId is 6; it is never
        // turned off here, so otherwise its scene default holds.
        if (currentMission == 5||PlayerPrefs.GetInt("GunId")==6)
        {
            Scopebtn.SetActive(true);
        }
        
        // Mission 0 begins with the parachute drop: the player and camera are not enabled here but
        // by MissionAfterLand on landing, and a tutorial hint chain starts after two seconds.
        if (currentMission == 0)
        {
            CircleParticles.SetActive(true);
            objectiveTxt.text = "Successfully Land Near Enemy Base";
            shootingUI.SetActive(false);
            lvl1.SetActive(true);
            Invoke("disableTutorial", 2f);
            Joystickhand.SetActive(true);
        }
        else
        {
            parachuteUI.SetActive(false);
            Playerobj.SetActive(true);
            mainCamera.SetActive(true);

            // Missions 1 to 5 use the lvl2 environment and 6 upward use lvl3; for example, mission
            // 6 enables lvl3 and disables lvl2.
            if(currentMission< 6)
            {
                lvl2.SetActive(true);
                lvl3.SetActive(false);
            }
            else
            {
                lvl2.SetActive(false);
                lvl3.SetActive(true);
            }

            // currentMission indexes Playerpositions and allMissions directly, so both arrays need
            // an entry for every mission number that MS can hold.
            Playerobj.transform.position = Playerpositions[currentMission].transform.position;
            allMissions[currentMission].gameObject.SetActive(true);
            Invoke("disableObj", 5f);
        }
        showbanner();
    }
    public void disableObj()
    {
        objective.SetActive(false);
    }
    public void showbanner()
    {
        
    }
    void Update()
    {
        // missionIsComplete is set by whichever outcome comes first, so after a completion a later
        // failure flag is ignored, and after a failure a completion is ignored.
        if(missionCompleteFlag == true && missionIsComplete == false)
        {
            missionIsComplete = true;
            MissionCompleteFun();
        }
        if(missionFailedFlag == true && missionIsComplete == false)
        {
            missionFailedFlag = false;
            missionIsComplete = true;
            MissionFailedFun();
        }
        // Landing is handled every time the flag is set, because the flag is cleared before
        // MissionAfterLand runs.
        if(landingFlag == true)
        {
            landingFlag = false;
            MissionAfterLand();
        }
    }
    IEnumerator LoadAsynch(int sceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);
        while (!operation.isDone)
        {
            // Unity reports loading progress only up to 0.9 until activation, so dividing by 0.9
            // maps it to 0–100; for example, 0.45 shows as 50.
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            LoadingTXT.text = (progress * 100).ToString("0");
            Debug.Log(progress);
            yield return null;
        }
    }
    /// <summary>
    /// Ends the parachute phase: hides the drop visuals and UI, enables shooting, and spawns the
    /// player at mission 0's position with its MissionManager active.
    /// </summary>
    public void MissionAfterLand()
    {
        lvl1.SetActive(false);
        allMissions[0].gameObject.SetActive(true);
        CircleParticles.SetActive(false);
        shootingUI.SetActive(true);
        parachuteUI.SetActive(false);
        Playerobj.SetActive(true);
        mainCamera.SetActive(true);
        Playerobj.transform.position = Playerpositions[0].transform.position;
        
    }
    /// <summary>
    /// Tutorial hints run as a timed chain after Start: the joystick hand hides at 2 s, the
    /// parachute hand shows at 5 s and hides at 8 s.
    /// </summary>
    public void disableTutorial()
    {
        Joystickhand.SetActive(false);
        Invoke("ShowParachuteTutorial",3f);
    }
    public void ShowParachuteTutorial()
    {
        ParaChutehand.SetActive(true);
        Invoke("DisableParachuteTutorial",3f);
    }
    public void DisableParachuteTutorial()
    {
        ParaChutehand.SetActive(false);
    }
    public void MissionCompleteFun()
    {
        // Every completion adds 250 coins, replays of cleared missions included; for example, 1000
        // becomes 1250.
        int coin = PlayerPrefs.GetInt("PlayerCoins");
        coin = coin + 250;
        PlayerPrefs.SetInt("PlayerCoins", coin);
        // Only ever raises the unlocked mission: replaying mission 2 when Mission is 5 leaves 5,
        // while finishing mission 5 stores 6.
        if(currentMission + 1 > PlayerPrefs.GetInt("Mission"))
        {
            PlayerPrefs.SetInt("Mission", currentMission + 1);
        }
        PlayerPrefs.Save();
        CoverShooter.Crosshair.GameComplete = true;

        // Invoke runs on scaled time, so this delay passes before ShowCompletePanel sets timeScale
        // to 0.
        Invoke("ShowCompletePanel", 3);
        
    }
    /// <summary>
    /// Freezing time stops the scene, so any button that leaves this panel must set timeScale back
    /// to 1, as the restart, main menu and next handlers do.
    /// </summary>
    public void ShowCompletePanel()
    {
        Time.timeScale = 0f;
        completePanal.SetActive(true);
        WLSDKManager.Instance.HideBanner();
        WLSDKManager.Instance.ShowNativeInterstitial();
    }
    public void MissionFailedFun()
    {
        CoverShooter.Crosshair.GameComplete = true;
        // Failure waits five seconds before the fail panel, compared with three seconds for the
        // complete panel.
        Invoke("ShowFailPanel", 5);
    }
    public void ShowFailPanel()
    {
        Time.timeScale = 0f;
        failPanal.SetActive(true);
        WLSDKManager.Instance.HideBanner();
        WLSDKManager.Instance.ShowNativeInterstitial();
    }
    public void OnClickPause()
    {
        Time.timeScale = 0f;
        WLSDKManager.Instance.ShowNativeInterstitial(); WLSDKManager.Instance.HideBanner();
        pausePanal.SetActive(true);
    }
    public void OnclickRestart()
    {
        WLSDKManager.Instance.ShowHelperFullscreenAd();
        WLSDKManager.Instance.ShowHelperBannerView();
        Time.timeScale = 1f;
        loadingPanal.SetActive(true);
        // timeScale is set back to 1 first so that this scaled-time Invoke can fire; the restart
        // then loads scene build index 2.
        Invoke("LoadingSceneReset", 1.5f);
    }
    void LoadingSceneReset()
    {
        SceneManager.LoadScene(2);
    }
    public void OnClickResume()
    {
        Time.timeScale = 1f;
        pausePanal.SetActive(false);
    }
    public void OnClickMainMenu()
    {
        Time.timeScale = 1f;
        loadingPanal.SetActive(true);
        // Loads build index 1 asynchronously so LoadAsynch can update LoadingTXT each frame while
        // loading.
        StartCoroutine(LoadAsynch(1));
        WLSDKManager.Instance.ShowNativeInterstitial();
    }
    public void OnClickNext()
    {
        WLSDKManager.Instance.ShowHelperFullscreenAd();
        WLSDKManager.Instance.ShowHelperBannerView();
        Time.timeScale = 1f;
        if (PlayerPrefs.GetInt("Mission")< (currentMission+1))
        {
            PlayerPrefs.SetInt("MS", currentMission);
        }
        // isNext is static, so it stays true after the scene change; the Next key also stores the
        // same signal in PlayerPrefs.
        isNext = true;
        PlayerPrefs.SetInt("Next", 1);

        loadingPanal.SetActive(true);
        // The invoked load runs on a later frame, so the MS write and Save below finish before
        // scene 1 loads.
        Invoke("LoadingSceneNext", 1.5f);
        // The mission screen re-selects "MS" in the menu, so it is written and saved before loading.
        PlayerPrefs.SetInt("MS", currentMission + 1);
        PlayerPrefs.Save();

    }
    public void LoadingSceneNext()
    {
        SceneManager.LoadScene(1);
    }
}
