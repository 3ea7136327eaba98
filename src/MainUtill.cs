/*
 * Runs the main menu. Start seeds missing PlayerPrefs keys with defaults and fills five coin
 * labels. The button handlers open panels, play sounds and trigger ads, and a rewarded video adds
 * 200 coins. Other scripts reach this class through two static flags that Update polls and clears.
 * Delayed popups pass their target through the shared Temp field.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainUtill : MonoBehaviour {
	public AudioSource AS;
	public AudioClip[] ACC = new AudioClip[0];
	public GameObject VehicalSelection, mainmenu, shopobj;
	public GameObject rewardbtn, BlackScreen, Setting, Exit;

	public GameObject AllVehcialsADD, ALLLevelsADD;

	public Text CoinsText1, CoinsText2,CoinsText3,CoinsText4, CoinsText5;
    public GameObject chapterLockObj;

	public void OnEnable () {
        Debug.Log("进入主界面");
	}

	void OnTapdaqConfigLoaded()
	{
	}


	public void IsShowUnLockAllMap(){
		// Below mission 9 the unlock-all offer is left as it is; from 9 on it is hidden.
		if (GameDataManager.Instance.GetMission () < 9) {
			
		} else {
			ALLLevelsADD.SetActive (false);
		}
	}

    public void UnLockAllMapBtnListener() {
        // The lambda is passed to the ad call. When it runs, it calls UnLockAllMission, hides the
        // chapter lock if one is assigned, and shows an Android toast.
        WLSDKManager.Instance.CallRewardedVideoAd(RewardedVideoAdType.UnLock_Map, () => {
           GameDataManager.Instance.UnLockAllMission();
           if (chapterLockObj != null) {
                chapterLockObj.SetActive(false);
           }
           GameTools.AndroidToast("恭喜您已解锁所有地图!");
        });
    }

    void Start () {
		refreshTxt ();
		
		if (PlayerPrefs.HasKey ("GunId")) {
			
		} else {
			PlayerPrefs.SetInt ("GunId", 0);
		}
		// A one-shot flag: when "Next" is 1, it is reset to 0 and the menu opens on the vehicle
		// selection panel instead, with the unlock-all offer checked.
		if (PlayerPrefs.GetInt ("Next") == 1) {
			PlayerPrefs.SetInt ("Next", 0);
			mainmenu.SetActive (false);
			VehicalSelection.SetActive (true);
			IsShowUnLockAllMap ();
		}

		// Each block below writes a default only when the key is missing, so stored progress and
		// settings are kept across launches.
		if (PlayerPrefs.HasKey ("ASD119")) {
			
		} else {
			PlayerPrefs.SetInt ("ASD119", 0);
		}

		if (PlayerPrefs.HasKey ("Control")) {
			
		} else {
			PlayerPrefs.SetInt ("Control", 0);
		}

		if (PlayerPrefs.HasKey ("Sound")) {
			
		} else {
			PlayerPrefs.SetInt ("Sound", 0);
		}

		if (PlayerPrefs.HasKey ("VS")) {
			
		} else {
			PlayerPrefs.SetInt ("VS", 0);
		}

		if (PlayerPrefs.HasKey ("MS")) {
			
		} else {
			PlayerPrefs.SetInt ("MS", 0);
		}

		if (PlayerPrefs.HasKey ("ML")) {
			
		} else {
			PlayerPrefs.SetInt ("ML", 0);
		}

		// Both branches write 1, so V0L is forced to 1 on every start. The same holds for V0L1
		// through V6L1 further down, while the other V keys default to 0 only when absent.
		if (PlayerPrefs.HasKey ("V0L")) {
			PlayerPrefs.SetInt ("V0L", 1);
		} else {
			PlayerPrefs.SetInt ("V0L", 1);
		}
		if (PlayerPrefs.HasKey ("V1L")) {
			
		} else {
			PlayerPrefs.SetInt ("V1L", 0);
		}
		if (PlayerPrefs.HasKey ("V2L")) {
			
		} else {
			PlayerPrefs.SetInt ("V2L", 0);
		}
		if (PlayerPrefs.HasKey ("V3L")) {
			
		} else {
			PlayerPrefs.SetInt ("V3L", 0);
		}
		if (PlayerPrefs.HasKey ("V4L")) {
			
		} else {
			PlayerPrefs.SetInt ("V4L", 0);
		}
		if (PlayerPrefs.HasKey ("V5L")) {
			
		} else {
			PlayerPrefs.SetInt ("V5L", 0);
		}
		if (PlayerPrefs.HasKey ("V6L")) {
			
		} else {
			PlayerPrefs.SetInt ("V6L", 0);
		}
		if (PlayerPrefs.HasKey ("V7L")) {
			
		} else {
			PlayerPrefs.SetInt ("V7L", 0);
		}
		if (PlayerPrefs.HasKey ("Mission")) {
			
		} else {
			PlayerPrefs.SetInt ("Mission", 0);
		}
		if (PlayerPrefs.HasKey ("PlayerCoins")) {
			
		} else {
			PlayerPrefs.SetInt ("PlayerCoins", 0);
		}
		if (PlayerPrefs.HasKey ("V0L1")) {
			PlayerPrefs.SetInt ("V0L1", 1);
		} else {
			PlayerPrefs.SetInt ("V0L1", 1);
		}
		if (PlayerPrefs.HasKey ("V0L2")) {
			
		} else {
			PlayerPrefs.SetInt ("V0L2", 0);
		}
		if (PlayerPrefs.HasKey ("V0L3")) {
			
		} else {
			PlayerPrefs.SetInt ("V0L3", 0);
		}
		if (PlayerPrefs.HasKey ("V1L1")) {
			PlayerPrefs.SetInt ("V1L1", 1);
		} else {
			PlayerPrefs.SetInt ("V1L1", 1);
		}
		if (PlayerPrefs.HasKey ("V1L2")) {
			
		} else {
			PlayerPrefs.SetInt ("V1L2", 0);
		}
		if (PlayerPrefs.HasKey ("V1L3")) {
			
		} else {
			PlayerPrefs.SetInt ("V1L3", 0);
		}
		if (PlayerPrefs.HasKey ("V2L1")) {
			PlayerPrefs.SetInt ("V2L1", 1);
		} else {
			PlayerPrefs.SetInt ("V2L1", 1);
		}
		if (PlayerPrefs.HasKey ("V2L2")) {
			
		} else {
			PlayerPrefs.SetInt ("V2L2", 0);
		}
		if (PlayerPrefs.HasKey ("V2L3")) {
			
		} else {
			PlayerPrefs.SetInt ("V2L3", 0);
		}
		if (PlayerPrefs.HasKey ("V3L1")) {
			PlayerPrefs.SetInt ("V3L1", 1);
		} else {
			PlayerPrefs.SetInt ("V3L1", 1);
		}
		if (PlayerPrefs.HasKey ("V3L2")) {
			
		} else {
			PlayerPrefs.SetInt ("V3L2", 0);
		}
		if (PlayerPrefs.HasKey ("V3L3")) {
			
		} else {
			PlayerPrefs.SetInt ("V3L3", 0);
		}
		if (PlayerPrefs.HasKey ("V4L1")) {
			PlayerPrefs.SetInt ("V4L1", 1);
		} else {
			PlayerPrefs.SetInt ("V4L1", 1);
		}
		if (PlayerPrefs.HasKey ("V4L2")) {
			
		} else {
			PlayerPrefs.SetInt ("V4L2", 0);
		}
		if (PlayerPrefs.HasKey ("V4L3")) {
			
		} else {
			PlayerPrefs.SetInt ("V4L3", 0);
		}
		if (PlayerPrefs.HasKey ("V5L1")) {
			PlayerPrefs.SetInt ("V5L1", 1);
		} else {
			PlayerPrefs.SetInt ("V5L1", 1);
		}
		if (PlayerPrefs.HasKey ("V5L2")) {
			
		} else {
			PlayerPrefs.SetInt ("V5L2", 0);
		}
		if (PlayerPrefs.HasKey ("V5L3")) {
			
		} else {
			PlayerPrefs.SetInt ("V5L3", 0);
		}
		if (PlayerPrefs.HasKey ("V6L1")) {
			PlayerPrefs.SetInt ("V6L1", 1);
		} else {
			PlayerPrefs.SetInt ("V6L1", 1);
		}
		if (PlayerPrefs.HasKey ("V6L2")) {
			
		} else {
			PlayerPrefs.SetInt ("V6L2", 0);
		}
		if (PlayerPrefs.HasKey ("V6L3")) {
			
		} else {
			PlayerPrefs.SetInt ("V6L3", 0);
		}
				
		// One Save after all the defaults persists them together.
		PlayerPrefs.Save ();
    }

	public GameObject Temp;
    /// <summary>
    /// Static request flags: any script sets one to true, and the next Update of an active
    /// MainUtill does the work and resets it. With no active instance, the request waits.
    /// </summary>
    public static bool PlayBuySound = false,RefreshAllTxt = false;

    // Update is called once per frame
    void Update () {
		if(PlayBuySound)
		{
			// The flag is cleared first, so one request plays the purchase sound once.
			PlayBuySound = false;
			OnBuySound();
		}
		
		if(RefreshAllTxt)
		{
			refreshTxt();
			RefreshAllTxt = false;
		}
	}

	public void refreshTxt(){
		int coins = PlayerPrefs.GetInt ("PlayerCoins");
		CoinsText1.text = coins.ToString ();
		CoinsText2.text = coins.ToString ();
		CoinsText3.text = coins.ToString ();
		CoinsText4.text = coins.ToString ();
		CoinsText5.text = coins.ToString ();

	}

	public void DisableGameObject(GameObject Target){
		Target.SetActive (false);
	}

	/// <summary>
	/// Temp is shared: the popup shows whatever Temp holds when the 3.5 s Invoke fires. A later
	/// EnableGameObject or ShowSettingPanel call within that time therefore redirects it.
	/// </summary>
	public void EnableGameObject(GameObject Target){
		Temp = Target;
		Invoke ("Popup",3.5f);
	}

	public void ShowSettingPanel(GameObject Target){
		WLSDKManager.Instance.ShowNativeInterstitial();
		Temp = Target;
		Popup ();
	}

	void Popup(){
		Temp.SetActive (true);
	}

	public void OnClickExit(){
		Exit.SetActive(true);
	}

	public void OnClickSetting(){
		Setting.SetActive (true);
	}
	
	public void OnClickMoreGames(){
	}

	public void OnClickRatesUs(){
	}

	public void OnClickYes(){
		Application.Quit ();
	}

	public void OnBtnClickSound(){

		// ACC needs at least two clips: index 0 for button clicks and index 1 for purchases.
		AS.clip = ACC [0];
		AS.Play ();
	}

	public void OnBuySound(){
		
		AS.clip = ACC [1];
		AS.Play ();
	}

	public void ShowRewardVideo(){
		WLSDKManager.Instance.CallRewardedVideoAd(RewardedVideoAdType.ShopCoin_200, onRewardedVideoCompleted);
	}

	public void onRewardedVideoCompleted() {
            //add coins
            int tempCoin = PlayerPrefs.GetInt ("PlayerCoins");
			// Adds 200 to the stored coins (for example, 150 becomes 350), saves at once and
			// refreshes every label.
			tempCoin = tempCoin + 200;
			PlayerPrefs.SetInt ("PlayerCoins", tempCoin);
			PlayerPrefs.Save ();
			refreshTxt ();
    }

	public void OnClickShop(){
		WLSDKManager.Instance.ShowNativeInterstitial();
		// The shop opens 3.1 s later regardless of what the interstitial call does.
		Invoke ("ShopStoreTrue", 3.1f);
	}

	void ShopStoreTrue(){
		shopobj.SetActive (true);
	}

	public void ShowShopFromVehicle()
	{
		shopobj.SetActive (true);
	}

	public void OnExitShop(){
		shopobj.SetActive (false);
	}

	public void ShowAdds(GameObject obj)
	{
		obj.SetActive (true);
	}

	public void showAddNow(int index){
		if (PlayerPrefs.GetInt ("ASD119") == 0) {

		}
	}

	public void addCallBackInter(){
	}
	


    public void TrytoBuy(int item)
    {
    }

}
