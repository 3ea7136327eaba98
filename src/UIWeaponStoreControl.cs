/*
 * Shop panel with three unlock offers. Watching a rewarded video unlocks all maps, 20000 coins
 * unlock all weapons, and 22000 coins unlock both. Awake finds the child buttons and badges by
 * path and wires the listeners, and OnEnable refreshes the badges. Unlock state is read back from
 * GameDataManager's mission index and from PlayerPrefs keys of the form "V{i}L".
 */
using UnityEngine;
using UnityEngine.UI;
public class UIWeaponStoreControl : MonoBehaviour {
    Button unLockMapBtn;
    Button unLockAllWeaponBtn;
    Button unLockMapWeaponBtn;

    /// <summary>
    /// Taken from the direct parent in FindChild, so this panel must sit right under the
    /// PanalController object.
    /// </summary>
    PanalController shopPanelControl;

    GameObject LockMapUnLockPic;
    GameObject LockAllWeaponUnLockPic;
    GameObject LockMapWeaponUnLockPic;

    public GameObject tipPanel;
    //当前游戏中总共武器数量
    byte allGunNum = 7;
    void Awake()
    {
        // Awake runs before OnEnable, so the badge fields are filled before UpdateLockStateUI
        // reads them.
        FindChild();
    }

    void OnEnable()
    {
        UpdateLockStateUI();
    }

    void FindChild()
    {
        // Transform.Find returns null for a path that doesn't match the child hierarchy, and
        // GetComponent on that would throw.
        unLockMapBtn = transform.Find("Unlock Levels/GetBtn").GetComponent<Button>();
        unLockMapBtn.onClick.AddListener(UnLockMapBtnListener);
        LockMapUnLockPic = transform.Find("Unlock Levels/UnLock").gameObject;

        unLockAllWeaponBtn = transform.Find("Unlock Weaons/GetBtn").GetComponent<Button>();
        unLockAllWeaponBtn.onClick.AddListener(UnLockAllWeaponBtnListener);
        LockAllWeaponUnLockPic = transform.Find("Unlock Weaons/UnLock").gameObject;

        unLockMapWeaponBtn = transform.Find("Unlock Everything/GetBtn").GetComponent<Button>();
        unLockMapWeaponBtn.onClick.AddListener(UnLockMapWeaponBtnListener);
        LockMapWeaponUnLockPic = transform.Find("Unlock Everything/UnLock").gameObject;

        shopPanelControl = transform.parent.GetComponent<PanalController>();
    }

	void UnLockMapBtnListener ()
    {
        // Maps unlock only inside the callback given to the ad call, and UpdateLockStateUI isn't
        // called here, so the map badge updates on the next OnEnable.
        WLSDKManager.Instance.CallRewardedVideoAd(RewardedVideoAdType.UnLock_Map, () =>
        {
            UnLockAllMap();
            GameTools.AndroidToast("恭喜您已解锁所有地图!");
        });
    }

    void UnLockAllWeaponBtnListener()
    {
        // A result of -1 is treated as a refused purchase, and only the tip panel is shown. Any
        // other value is taken as the new balance and pushed to the shop display.
        int tempCoin = GameDataManager.Instance.UpdateUserCoin(-20000);
        if (tempCoin == -1)
        {
            if (tipPanel != null)
            {
                tipPanel.SetActive(true);
            }
        }
        else
        {
            UnLockAllWeapon();
            shopPanelControl.UpdateShopCoinNum(tempCoin);
            UpdateLockStateUI();
        }
    }

    void UnLockMapWeaponBtnListener()
    {
        // Costs 22000, the same coin check as the weapons offer, and unlocks maps and weapons
        // together.
        int tempCoin = GameDataManager.Instance.UpdateUserCoin(-22000);
        if (tempCoin == -1)
        {
            Debug.Log("解锁武器地图金币不足");
            if (tipPanel != null)
            {
                tipPanel.SetActive(true);
            }
        }
        else
        {
            Debug.Log("解锁武器地图");
            UnLockAllMap();
            UnLockAllWeapon();           
            shopPanelControl.UpdateShopCoinNum(tempCoin);
            UpdateLockStateUI();
        }
    }
    //单位数量，可以为负数
    void UpdateCoinNum(int addNum)
    {
        //在原有的金币基础上增加金币添加
        int curCoin = GameDataManager.Instance.UpdateUserCoin(addNum);
        shopPanelControl.UpdateShopCoinNum(curCoin);
    }

    //解锁所有武器
    void UnLockAllWeapon()
    {
        // With allGunNum 7 this writes keys V0L through V6L, each set to 1.
        for (int i = 0; i < allGunNum; i++)
        {
            string key = "V" + i + "L";
            PlayerPrefs.SetInt(key, 1);
        }
        PlayerPrefs.Save();
    }
    
    void UnLockAllMap()
    {
        GameDataManager.Instance.UnLockAllMission();
    }

    /// <summary>
    /// 更新解锁地图或者武器的按钮状态
    /// </summary>
    void UpdateLockStateUI()
    {
        // Badges are only ever switched on here, never off: on enable and after each purchase.
        int count = 0;
        int curMissionIndex = GameDataManager.Instance.GetMission();
        // Mission index 9 or more is read as all levels unlocked.
        if (curMissionIndex >= 9)
        {
            LockMapUnLockPic.SetActive(true);
            count++;
        }
        //武器解锁状态
        int status = PlayerPrefs.GetInt("V" + (allGunNum - 1) + "L");
        if (status == 1)
        {
            LockAllWeaponUnLockPic.SetActive(true);
            count++;
        }
        // Count reaches 2 only when both earlier checks pass. The combined badge therefore also
        // shows when maps and weapons were unlocked separately.
        if (count == 2)
        {
            LockMapWeaponUnLockPic.SetActive(true);
        }
    }
}
