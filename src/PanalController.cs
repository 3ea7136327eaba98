using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop panel: shows the coin total and asks the main menu to refresh its own coin labels.
/// </summary>
public class PanalController : MonoBehaviour {

    // 商店面板的金币数量
    public Text shopCoinTxt;

    public void UpdateShopCoinNum(int coinNum) {
        shopCoinTxt.text = coinNum.ToString();
        MainUtill.RefreshAllTxt = true;
    }
}
