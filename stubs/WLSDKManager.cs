// Stand-in for the ad service (WLSDKManager and RewardedVideoAdType): it logs the ad that each call
// stands for, and a rewarded video counts as watched to its end, so its reward is given.
using System;
using UnityEngine;

public enum RewardedVideoAdType
{
    UnLock_Map,
    ShopCoin_200,
    ShopCoin_500,
    ShopCoin_1000,
    ShopCoin_2000,
    UnLockSkin,
}

public class WLSDKManager : MonoBehaviour
{
    public static WLSDKManager Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowNativeInterstitial() => Debug.Log("Ad: native interstitial");
    public void HideBanner() => Debug.Log("Ad: hide banner");
    public void ShowHelperFullscreenAd() => Debug.Log("Ad: fullscreen");
    public void ShowHelperBannerView() => Debug.Log("Ad: banner");

    public void CallRewardedVideoAd(RewardedVideoAdType type, Action onRewarded)
    {
        Debug.Log("Ad: rewarded video " + type);
        onRewarded();
    }
}
