/*
 * Runs the shop's coin offers, where each of four buttons plays a rewarded video ad and, when the
 * ad callback runs, adds 200, 500, 1000 or 2000 coins. Awake finds the buttons and lock images by
 * child path and wires up the click listeners. OnEnable then hides the lock image of each tier
 * whose mission threshold the player has reached. Coins are saved through GameDataManager, and the
 * new total is passed to the parent's PanalController.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店中的获得金币的控制脚本
/// </summary>
public class UICoinStoreControl : MonoBehaviour {

    // 获得金币的按钮
    private Button shopCoin_200Btn;

    private Button shopCoin_500Btn;

    private Button shopCoin_1000Btn;

    private Button shopCoin_2000Btn;

    private Image shopCoin_500LockImg;

    private Image shopCoin_1000LockImg;

    private Image shopCoin_2000LockImg;

    // 可以获取相对应金币的关卡级数, 达到这关及以上才能获取相对应的金额
    private int Get500CoinPassLevel = 1;

    /// <summary>
    /// The thresholds rise in order, and UpdateLockUI's else-if chain depends on that, since each
    /// branch also unlocks every cheaper tier.
    /// </summary>
    private int Get1000CoinPassLevel = 2;

    private int Get2000CoinPassLevel = 3;


    // 商店面板的相关脚本
    private PanalController shopPanelControl;

    /// <summary>
    /// Awake runs before OnEnable, so the lock images that UpdateLockUI uses are already found when
    /// the panel is first enabled.
    /// </summary>
    private void Awake() {

        FindChild();
    }

    void OnEnable() {

        // Runs on every enable; it only hides lock images and never shows them again.
        UpdateLockUI();
    }

    void Start () {

    }


    private void FindChild() {

        // Each path must match the child hierarchy, because a missing child makes Find return null
        // and this line throw.
        shopCoin_200Btn = transform.Find("ShopCoin_200/WatchVideoGetCoinBtn").GetComponent<Button>();
        shopCoin_200Btn.onClick.AddListener(ShopCoin_200BtnListener);

        shopCoin_500Btn = transform.Find("ShopCoin_500/WatchVideoGetCoinBtn").GetComponent<Button>();
        shopCoin_500LockImg = transform.Find("ShopCoin_500/LockImg").GetComponent<Image>();
        shopCoin_500Btn.onClick.AddListener(ShopCoin_500BtnListener);

        shopCoin_1000Btn = transform.Find("ShopCoin_1000/WatchVideoGetCoinBtn").GetComponent<Button>();
        shopCoin_1000LockImg = transform.Find("ShopCoin_1000/LockImg").GetComponent<Image>();
        shopCoin_1000Btn.onClick.AddListener(ShopCoin_1000BtnListener);

        shopCoin_2000Btn = transform.Find("ShopCoin_2000/WatchVideoGetCoinBtn").GetComponent<Button>();
        shopCoin_2000LockImg = transform.Find("ShopCoin_2000/LockImg").GetComponent<Image>();
        shopCoin_2000Btn.onClick.AddListener(ShopCoin_2000BtnListener);

        // UpdateCoinNum sends new totals to the PanalController on the direct parent.
        shopPanelControl = transform.parent.GetComponent<PanalController>();
    }


    /// <summary>
    /// 根据当前前关卡等级， 判断锁状态
    /// </summary>
    private void UpdateLockUI() {

        // Example: mission 2 fails the 2000 check (2 < 3) but passes the 1000 one, so the 500 and
        // 1000 locks are hidden; mission 0 leaves all three locks as they are.
        int curLevel = GameDataManager.Instance.GetMission();

        if (curLevel >= Get2000CoinPassLevel)
        {
            // 完成了指定的关卡等级才能获得金币
            shopCoin_500LockImg.gameObject.SetActive(false);
            shopCoin_1000LockImg.gameObject.SetActive(false);
            shopCoin_2000LockImg.gameObject.SetActive(false);

        }
        else if (curLevel >= Get1000CoinPassLevel)
        {
            // 完成了指定的关卡等级才能获得金币
            shopCoin_500LockImg.gameObject.SetActive(false);
            shopCoin_1000LockImg.gameObject.SetActive(false);

        }
        else if (curLevel >= Get500CoinPassLevel)
        {
            // 完成了指定的关卡等级才能获得金币
            shopCoin_500LockImg.gameObject.SetActive(false);
        }
    }


    // 200金币的事件监听
    private void ShopCoin_200BtnListener() {

        // 开启激励视频广告， 关闭完成之后获得相对应奖励

        WLSDKManager.Instance.CallRewardedVideoAd(RewardedVideoAdType.ShopCoin_200, () => {

            // 广告观看完成， 获得奖励
            UpdateCoinNum(200);
            // The 200 tier has no mission check and no lock image.
            GameTools.AndroidToast("恭喜您已获得200金币!");
        });

    }


    // 500金币的事件监听
    private void ShopCoin_500BtnListener()
    {
        // Checked again on click, so a tier still below its threshold starts no ad.
        if (GameDataManager.Instance.GetMission() >= Get500CoinPassLevel)
        {

            WLSDKManager.Instance.CallRewardedVideoAd(RewardedVideoAdType.ShopCoin_500, () => {

                // 广告观看完成， 获得奖励
                UpdateCoinNum(500);
                GameTools.AndroidToast("恭喜您已获得500金币!");
            });

        }

    }

    // 1000金币的事件监听
    private void ShopCoin_1000BtnListener()
    {

        if (GameDataManager.Instance.GetMission() >= Get1000CoinPassLevel)
        {


            WLSDKManager.Instance.CallRewardedVideoAd(RewardedVideoAdType.ShopCoin_1000, () => {

                // 广告观看完成， 获得奖励
                UpdateCoinNum(1000);
                GameTools.AndroidToast("恭喜您已获得1000金币!");
            });


        }
    }

    // 2000金币的事件监听
    private void ShopCoin_2000BtnListener()
    {

        if (GameDataManager.Instance.GetMission() >= Get2000CoinPassLevel)
        {

            WLSDKManager.Instance.CallRewardedVideoAd(RewardedVideoAdType.ShopCoin_2000, () => {

                // 广告观看完成， 获得奖励
                UpdateCoinNum(2000);
                GameTools.AndroidToast("恭喜您已获得2000金币!");
            });

        }
    }

    /// <summary>
    /// UpdateUserCoin saves the added coins and returns the new total, which the shop panel then
    /// shows.
    /// </summary>
    private void UpdateCoinNum(int addNum) {

        // 保存数据到本地玩家信息本地
        int curCoin = GameDataManager.Instance.UpdateUserCoin(addNum);

        // 更新UI
        shopPanelControl.UpdateShopCoinNum(curCoin);

    }



}
