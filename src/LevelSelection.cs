/*
 * Drives a level-select screen. On each enable it fades out a black overlay, shows the stored
 * coins, replays the button scale tweens and reselects the mission saved under "MS". Start then
 * locks the buttons past the unlocked mission. Two panels split ten buttons into 0–4 and 5–9.
 * OnClickPlayMission fills the detail texts and writes the chosen index back to "MS". Playing
 * starts an async load of build index 2 while a percentage is shown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
	public GameObject Current, Next, Back;
	public GameObject BlackScreen;
    public GameObject loading;

    public GameObject Panel1, Panel2;


    int PlayerCoin;
    public Text userCoin;

    int missionUnlocked;
    public Text levelNumberTxt, objectiveTxt;
    public Image weaponImage;

    public Sprite selectedLevel, simpleLvl;
    /// <summary>
    /// Buttons must hold at least ten entries, because several loops index 0–9 directly. The
    /// number, description and weapon arrays are indexed by mission number.
    /// </summary>
    public GameObject[] Buttons = new GameObject[0];
    public string[] LevelNumberTxt = new string[0];
    public string[] LevelDescriptionTxt = new string[0];
    public Sprite[] WeaponsSprite = new Sprite[0];

    public Text LoadingTXT;
    public bool isDesertMap;

    private void OnEnable()
    {
        // The overlay that OnClickNext and OnClickBack leave opaque is faded to transparent over
        // 0.25 s. The Invoke then deactivates it after the same delay, matching the tween length.
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 0, 0.25f);
        Invoke("DisableBlackScreen", 0.25f);

        PlayerCoin = PlayerPrefs.GetInt("PlayerCoins");
        userCoin.text = PlayerCoin.ToString();

       
               		
        for (int i = 0; i < Buttons.Length; i++) {
			LeanTween.scale (Buttons [i], Vector3.zero, 0.2f);
		}

		for (int i = 0; i < Buttons.Length; i++) {
			LeanTween.scale (Buttons [i], Vector3.one, 0.2f);
		}
		
		// This static flag is set elsewhere. It is cleared here so it acts once, and when
		// GameDataManager reports mission 5 or more, the second panel with buttons 5–9 is shown.
		if (gameplaymanager.isNext) {
			
			gameplaymanager.isNext = false;
			
			if(GameDataManager.Instance.GetMission() >= 5){
				OnClickRight ();
			}
		}
        Debug.Log("点击光卡");
        // Reapplies the saved selection each time the screen opens. A saved value of 12–19 makes
        // this call load a scene at once.
        OnClickPlayMission(PlayerPrefs.GetInt("MS", 0).ToString());

    }

    private void OnDisable()
    {
    }

    void OnTapdaqConfigLoaded()
    {
    }

    void DisableBlackScreen()
    {
        BlackScreen.SetActive(false);
    }

   

    /// <summary>
    /// Runs once, after the first OnEnable. Because of the 0.1 s wait, the lock state is applied
    /// shortly after the screen first appears.
    /// </summary>
    IEnumerator Start()
    {
        PlayerCoin = PlayerPrefs.GetInt("PlayerCoins");
        userCoin.text = PlayerCoin.ToString();

        missionUnlocked = PlayerPrefs.GetInt("Mission");

        yield return new WaitForSeconds(0.1f);

        // Disables clicks on the buttons above the unlocked mission. With Mission = 3, buttons 9
        // down to 4 have their Button component disabled and 0–3 stay usable. At 9 or more,
        // nothing is disabled.
        for (int i = 9; i > missionUnlocked; i--) {
            Buttons[i].GetComponent<Button>().enabled = false;
        }

        // Child 1 of each button is hidden for the unlocked range. Below 10 this covers indices
        // 0..missionUnlocked. At 10 or more it covers 0..missionUnlocked-1.
        if (missionUnlocked < 10) {
            for(int i=0;i<missionUnlocked + 1; i++)
            {
                Buttons[i].transform.GetChild(1).gameObject.SetActive(false);
            }
        }
        else
        {
            for(int i=0;i<missionUnlocked; i++)
            {
                Buttons[i].transform.GetChild(1).gameObject.SetActive(false);
            }
        }
    }

    public void OnClickNext()
    {
        // Leaves the overlay active and fading to opaque; this class's OnEnable is what fades it
        // out and hides it again.
        Current.SetActive(false);
        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1, 0.25f);

        Next.SetActive(true);
    }

    public void OnClickBack()
    {
        Current.SetActive(false);
        BlackScreen.SetActive(true);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1, 0.25f);

        Back.SetActive(true);
    }

    public void OnClickRight()
    {
        // Every button is shrunk first, then only indices 5–9 are grown back, so the buttons of
        // the hidden panel stay at zero scale.
        Panel1.SetActive(false);

        for (int i = 0; i < Buttons.Length; i++)
        {
            LeanTween.scale(Buttons[i], Vector3.zero, 0.2f);
        }

        Panel2.SetActive(true);

        for (int i = 5; i < 10; i++)
        {
            LeanTween.scale(Buttons[i], Vector3.one, 0.2f);
        }
    }

    public void OnClickLeft()
    {
        // Mirror of OnClickRight: all buttons shrink and only 0–4 regrow.
        Panel2.SetActive(false);

        for (int i = 0; i < Buttons.Length; i++)
        {
            LeanTween.scale(Buttons[i], Vector3.zero, 0.2f);
        }

        Panel1.SetActive(true);

        for (int i = 0; i < 5; i++)
        {
            LeanTween.scale(Buttons[i], Vector3.one, 0.2f);
        }
    }

    public void OnClickPlay() {
        // The loading panel is shown before the load begins, so the progress text that LoadAsynch
        // updates is visible.
        loading.SetActive(true);
        WLSDKManager.Instance.ShowHelperBannerView();
        Debug.Log("OnClickPlay调用banner");
        StartCoroutine (LoadAsynch (2));
	}

    IEnumerator LoadAsynch(int sceneIndex)
    {
        // Build index 2 is loaded without blocking, and the loop rewrites the text once per frame
        // until the operation is done. For example, progress 0.45 / 0.9 = 0.5 shows "50".
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);
        while (!operation.isDone)
        {
            // Async load progress stops at 0.9 until the scene activates, so dividing by 0.9 fills
            // the readout to 100.
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            LoadingTXT.text = (progress * 100).ToString("0"); 

            yield return null;
        }
    }

    public void OnClickPlayMission(string mission) {
		
        Debug.Log("已选择关卡!___");
        // All ten button sprites are reset to the plain sprite before the matching branch
        // highlights one.
        for (int i = 0; i < 10; i++) {
            Buttons[i].GetComponent<Image>().sprite = simpleLvl;
        }
        // mission is compared as exact text, so "05" or any value outside "0"–"19" matches no
        // branch and only the sprite reset takes effect. For "0"–"11", the branch fills the level
        // number, objective and weapon image from the arrays at that index, highlights a button
        // and saves the index as "MS".
        if (mission == "0") {
			levelNumberTxt.text = LevelNumberTxt[0]; 
			objectiveTxt.text = LevelDescriptionTxt[0];
			weaponImage.sprite = WeaponsSprite[0];
			Buttons [0].GetComponent<Image> ().sprite = selectedLevel;

			// Save writes the preference store to disk now, so the choice persists even if the app
			// closes before any scene change.
			PlayerPrefs.SetInt ("MS", 0);
            PlayerPrefs.Save();
        }
        else if (mission == "1") {
			levelNumberTxt.text = LevelNumberTxt[1];
			objectiveTxt.text = LevelDescriptionTxt[1];
			weaponImage.sprite = WeaponsSprite[1];
			Buttons [1].GetComponent<Image> ().sprite = selectedLevel;

			PlayerPrefs.SetInt ("MS", 1);
            PlayerPrefs.Save();
        }
        else if (mission == "2") {
			levelNumberTxt.text = LevelNumberTxt[2]; 
			objectiveTxt.text = LevelDescriptionTxt[2];
			weaponImage.sprite = WeaponsSprite[2];
			Buttons [2].GetComponent<Image> ().sprite = selectedLevel;

			PlayerPrefs.SetInt ("MS", 2);
            PlayerPrefs.Save();
        }
        else if (mission == "3") {
			levelNumberTxt.text = LevelNumberTxt[3]; 
			objectiveTxt.text = LevelDescriptionTxt[3];
			weaponImage.sprite = WeaponsSprite[3];
			Buttons [3].GetComponent<Image> ().sprite = selectedLevel;

			PlayerPrefs.SetInt ("MS", 3);
            PlayerPrefs.Save();
        }
        else if (mission == "4") {
			levelNumberTxt.text = LevelNumberTxt[4]; 
			objectiveTxt.text = LevelDescriptionTxt[4];
			weaponImage.sprite = WeaponsSprite[4];
			Buttons [4].GetComponent<Image> ().sprite = selectedLevel;

			PlayerPrefs.SetInt ("MS", 4);
            PlayerPrefs.Save();
        }
        else if (mission == "5") {
			levelNumberTxt.text = LevelNumberTxt[5]; 
			objectiveTxt.text = LevelDescriptionTxt[5];
			weaponImage.sprite = WeaponsSprite[5];
			Buttons [5].GetComponent<Image> ().sprite = selectedLevel;

			PlayerPrefs.SetInt ("MS", 5);
            PlayerPrefs.Save();
        }
        else if (mission == "6") {
			levelNumberTxt.text = LevelNumberTxt[6]; 
			objectiveTxt.text = LevelDescriptionTxt[6];
			weaponImage.sprite = WeaponsSprite[6];
			Buttons [6].GetComponent<Image> ().sprite = selectedLevel;

			PlayerPrefs.SetInt ("MS", 6);
            PlayerPrefs.Save();
        }
        else if (mission == "7") {
			levelNumberTxt.text = LevelNumberTxt[7]; 
			objectiveTxt.text = LevelDescriptionTxt[7];
			weaponImage.sprite = WeaponsSprite[7];
			Buttons [7].GetComponent<Image> ().sprite = selectedLevel;

			PlayerPrefs.SetInt ("MS", 7);
            PlayerPrefs.Save();
        }
        else if (mission == "8") {
			levelNumberTxt.text = LevelNumberTxt[8]; 
			objectiveTxt.text = LevelDescriptionTxt[8];
			weaponImage.sprite = WeaponsSprite[8];
			Buttons [8].GetComponent<Image> ().sprite = selectedLevel;

			PlayerPrefs.SetInt ("MS", 8);
            PlayerPrefs.Save();
        }
        else if (mission == "9") {
			levelNumberTxt.text = LevelNumberTxt[9]; 
			objectiveTxt.text = LevelDescriptionTxt[9];
			weaponImage.sprite = WeaponsSprite[9];
			Buttons [9].GetComponent<Image> ().sprite = selectedLevel;

			PlayerPrefs.SetInt ("MS", 9);
            PlayerPrefs.Save();
        }
        else if (mission == "10") {
			levelNumberTxt.text = LevelNumberTxt[10]; 
			objectiveTxt.text = LevelDescriptionTxt[10];
			weaponImage.sprite = WeaponsSprite[10];
			Buttons [10].GetComponent<Image> ().sprite = selectedLevel;

			PlayerPrefs.SetInt ("MS", 10);
            PlayerPrefs.Save();
        }
        else if (mission == "11") {
			levelNumberTxt.text = LevelNumberTxt[11]; 
			objectiveTxt.text = LevelDescriptionTxt[11];
			weaponImage.sprite = WeaponsSprite[11];
			Buttons [0].GetComponent<Image> ().sprite = selectedLevel;

			PlayerPrefs.SetInt ("MS", 11);
            PlayerPrefs.Save();
        }
        else if (mission == "12")
        {
            // Indices 12–19 skip the detail panel: they store MS and load synchronously, 12–15
            // into build index 2 and 16–19 into build index 1. Because OnEnable calls this method
            // with the stored value, reopening the screen with such a value loads straight away;
            // for example, MS = 16 loads build index 1.
            PlayerPrefs.SetInt("MS", 12);
            PlayerPrefs.Save();
            SceneManager.LoadScene(2);
        }
        else if (mission == "13")
        {
            loading.SetActive(true);

            PlayerPrefs.SetInt("MS", 13);
            PlayerPrefs.Save();
            SceneManager.LoadScene(2);
        }
        else if (mission == "14")
        {
            loading.SetActive(true);

            PlayerPrefs.SetInt("MS", 14);
            PlayerPrefs.Save();
            SceneManager.LoadScene(2);
        }
        else if (mission == "15")
        {
            loading.SetActive(true);

            PlayerPrefs.SetInt("MS", 15);
            PlayerPrefs.Save();
            SceneManager.LoadScene(2);
        }
        else if (mission == "16")
        {
            loading.SetActive(true);

            PlayerPrefs.SetInt("MS", 16);
            PlayerPrefs.Save();
            SceneManager.LoadScene(1);
        }
        else if (mission == "17")
        {
            loading.SetActive(true);

            PlayerPrefs.SetInt("MS", 17);
            PlayerPrefs.Save();
            SceneManager.LoadScene(1);
        }
        else if (mission == "18")
        {
            loading.SetActive(true);

            PlayerPrefs.SetInt("MS", 18);
            PlayerPrefs.Save();
            SceneManager.LoadScene(1);
        }
        else if (mission == "19")
        {
            loading.SetActive(true);

            PlayerPrefs.SetInt("MS", 19);
            PlayerPrefs.Save();
            SceneManager.LoadScene(1);
        }
	}
}
