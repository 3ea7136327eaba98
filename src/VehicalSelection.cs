/*
 * Drives a selection screen that steps through the Busues entries by BusNumber and shows one item
 * at a time, with its stat bars, price, three skin thumbnails and lock state. Ownership is kept as
 * PlayerPrefs integer flags: "V{n}L" for item n, and "V{n}L2" and "V{n}L3" for its second and
 * third skins; 0 or a missing key means locked, and coins sit under "PlayerCoins". Left and right
 * clicks reset the old item's material, move the index and redraw the locks. Thumbnail clicks
 * preview a skin and set skinIndex, which the coin and rewarded-video purchase paths then read.
 */
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class VehicalSelection : MonoBehaviour {
    /// <summary>
    /// Loading overlay shown during the 3.2 second wait before NextPanel or BackPanel runs.
    /// </summary>
    public GameObject AnimatedLoadingScene;
    /// <summary>
    /// Current is this panel, hidden when leaving; Next and Back are the panels activated after the
    /// delay.
    /// </summary>
    public GameObject Current, Next, Back;
    /// <summary>
    /// Full-screen overlay that is faded to alpha 0 on enable and to 1 before a panel switch;
    /// DisableBlackScreen deactivates it.
    /// </summary>
    public GameObject BlackScreen;
    /// <summary>
    /// Shown, with Guns hidden, when a coin purchase finds too few coins.
    /// </summary>
    public GameObject insufficent;
    /// <summary>
    /// Index of the shown item into Busues, the stat arrays, VehicalPrices and weaponMats; times 3
    /// it indexes WeaponImages and WeaponTexture. It starts at 0 and changes only by one step in
    /// OnClickLeft or OnClickRight.
    /// </summary>
    private int BusNumber;
    public Text userCoin;



    /// <summary>
    /// Stat bars whose fillAmount Update eases toward the SpeedArr, ACCArr, HandArr and PowerArr
    /// entries at BusNumber.
    /// </summary>
    public Image Speed, Acceleration, Hand, Power;


    /// <summary>
    /// skinLock1 and skinLock2 cover the second and third thumbnails while "V{n}L2" and "V{n}L3"
    /// are 0; buyImage marks the item itself as buyable.
    /// </summary>
    public GameObject skinLock1, skinLock2, buyImage;
    public Text priceTxt;
    public GameObject Guns;
    /// <summary>
    /// Coin prices of the second and third skins, set in Start and shared by every item.
    /// </summary>
    int firstSkinPrice, secondSkinPrice;
    //button 
    public GameObject Lock, UnlockBtn, SkinBuyBtn;
    /// <summary>
    /// Cached coin count; every purchase rereads the pref before comparing.
    /// </summary>
    int playercoins;
    bool Greater, lesser, Inc, Dec;


    /// <summary>
    /// One material per item, indexed by BusNumber; skin previews swap its mainTexture.
    /// </summary>
    public Material[] weaponMats;
    /// <summary>
    /// Per-item target fill values read by Update at BusNumber; each array needs an entry for every
    /// reachable index.
    /// </summary>
    public float[] SpeedArr, ACCArr, HandArr, PowerArr;
    /// <summary>
    /// Coin price of each item, shown in priceTxt and charged by OnclickBuy.
    /// </summary>
    public int[] VehicalPrices;




    /// <summary>
    /// Thumbnails, three per item in the order base, second skin, third skin: item n uses entries
    /// 3n to 3n+2.
    /// </summary>
    public Sprite[] WeaponImages;


    /// <summary>
    /// Laid out like WeaponImages; item 2 uses entries 6, 7 and 8.
    /// </summary>
    public Texture[] WeaponTexture;
    /// <summary>
    /// The three thumbnail slots, refilled from WeaponImages after each left or right step.
    /// </summary>
    public Image[] WeaponPlaces;
    /// <summary>
    /// Scratch PlayerPrefs key rebuilt before each lookup; BusNumber 3 gives "V3L", "V3L2" and
    /// "V3L3".
    /// </summary>
    string unlockKey = string.Empty;






    /// <summary>
    /// One object per item. Left and right steps deactivate the old entry and activate the new one,
    /// so only the entry at BusNumber is shown.
    /// </summary>
    public GameObject[] Busues;
    /// <summary>
    /// Last thumbnail picked: 0 base, 1 second skin, 2 third skin. BuySkin2 and the video callback
    /// treat any value other than 1 as the third skin.
    /// </summary>
    int skinIndex;
    /// <summary>
    /// Scratch value BusNumber * 3, the first WeaponImages and WeaponTexture slot of the current
    /// item.
    /// </summary>
    int baseIndex;

    private void OnEnable() {
        // Fades the overlay out over 0.25 s and deactivates it when the fade ends. It then
        // reactivates the item at BusNumber only if that index is within Busues, and reloads the
        // coin label from the stored pref.
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 0, 0.25F);
        Invoke("DisableBlackScreen", 0.25F);
        if (BusNumber < Busues.Length) {
            Busues[BusNumber].SetActive(true);
        }
        playercoins = PlayerPrefs.GetInt("PlayerCoins");
        userCoin.text = playercoins.ToString();
    }
    // Use this for initialization
    void Start() {
        // Set here before any thumbnail click or purchase reads them.
        firstSkinPrice = 12000;
        secondSkinPrice = 20000;

        // Key for the current item's second skin. A value of 0, which PlayerPrefs also returns for
        // a missing key, keeps skinLock1 on.
        unlockKey = "V" + BusNumber + "L" + 2;
        if (PlayerPrefs.GetInt(unlockKey) == 0) {
            skinLock1.SetActive(true);
        } else {
            skinLock1.SetActive(false);
        }
        unlockKey = "V" + BusNumber + "L" + 3;
        if (PlayerPrefs.GetInt(unlockKey) == 0) {
            skinLock2.SetActive(true);
        } else {
            skinLock2.SetActive(false);
        }
        print(Busues.Length);
        // Puts every item's material on its base texture at slot i*3 (item 2 uses slot 6).
        // weaponMats needs Busues.Length entries, and WeaponTexture needs at least 3 ×
        // (Busues.Length − 1) + 1.
        for (int i = 0; i < Busues.Length; i++) {
            baseIndex = i * 3;
            weaponMats[i].mainTexture = WeaponTexture[baseIndex];
        }
        playercoins = PlayerPrefs.GetInt("PlayerCoins");
        userCoin.text = playercoins.ToString();
    }

    // Update is called once per frame
    void Update() {
        // Each bar moves 0.01 per frame toward its target and stops in a band from the target to
        // 0.015 above it, because the first test reduces to fill > target + 0.015 and the second
        // to fill < target. With a target of 0.5, a bar at 0.52 drops to 0.51 and stops, and a bar
        // at 0.30 climbs to about 0.50. The step is per frame, not scaled by time.
        if (Speed.fillAmount > SpeedArr[BusNumber] && Speed.fillAmount > SpeedArr[BusNumber] + 0.015f) {
            Speed.fillAmount -= 0.01f;
        } else if (Speed.fillAmount < SpeedArr[BusNumber] && Speed.fillAmount < SpeedArr[BusNumber] + 0.015f) {
            Speed.fillAmount += 0.01f;
        }

        if (Acceleration.fillAmount > ACCArr[BusNumber] && Acceleration.fillAmount > ACCArr[BusNumber] + 0.015f) {
            Acceleration.fillAmount -= 0.01f;
        } else if (Acceleration.fillAmount < ACCArr[BusNumber] && Acceleration.fillAmount < ACCArr[BusNumber] + 0.015f) {
            Acceleration.fillAmount += 0.01f;
        }

        if (Hand.fillAmount > HandArr[BusNumber] && Hand.fillAmount > HandArr[BusNumber] + 0.015f) {
            Hand.fillAmount -= 0.01f;
        } else if (Hand.fillAmount < HandArr[BusNumber] && Hand.fillAmount < HandArr[BusNumber] + 0.015f) {
            Hand.fillAmount += 0.01f;
        }

        if (Power.fillAmount > PowerArr[BusNumber] && Power.fillAmount > PowerArr[BusNumber] + 0.015f) {
            Power.fillAmount -= 0.01f;
        }
        else if (Power.fillAmount < PowerArr[BusNumber] && Power.fillAmount < PowerArr[BusNumber] + 0.015f){
            Power.fillAmount += 0.01f;
        }

    }
    private void OnDisable() {
        // Unity's overloaded != also treats a destroyed object as null, so a destroyed entry is
        // skipped.
        if (Busues[BusNumber] != null) {
            Busues[BusNumber].SetActive(false);

        }
    }
    void DisableBlackScreen() {
        BlackScreen.SetActive(false);
    }
    public void showVehical() {
        // Reactivates the item at BusNumber without touching lock, price or thumbnail state.
        Busues[BusNumber].SetActive(true);
    }
    private void OnTapdaqConfigLoaded() {
    }
    public void OnClickNext() {
        // Stores the selection under both "VS" and "GunId", and flushes prefs to disk before the
        // 3.2 s delay starts.
        PlayerPrefs.SetInt("VS", BusNumber);
        PlayerPrefs.SetInt("GunId", BusNumber);
        AnimatedLoadingScene.SetActive(true);
        Current.SetActive(false);
        PlayerPrefs.Save();
        Invoke("NextPanel", 3.2F);
    }
    public void NextPanel() {
        BlackScreen.SetActive(true);
        // Fades the overlay in to full alpha. Unlike BackPanel, it schedules no
        // DisableBlackScreen.
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1, 0.25F);
        Next.SetActive(true);
        Debug.Log(BusNumber + " 测试 "+Busues);
    }


    /***********Back***********/

    public void OnClickBack() {
        // Requests an interstitial, then hides every item right away while the loading overlay
        // covers the 3.2 s wait for BackPanel.
        WLSDKManager.Instance.ShowNativeInterstitial();
        AnimatedLoadingScene.SetActive(true);
        Current.SetActive(false);
        Invoke("BackPanel", 3.2F);
        HideAllWeapon();
    }

    private void HideAllWeapon() {
        if (Busues.Length > 0) {
            for (int i = 0; i < Busues.Length; i++) {
                Busues[i].SetActive(false);
            }
        }
    }

    private void CallBigBanner() {
    }



    public void BackPanel() {
        BlackScreen.SetActive(true);
        // Fades the overlay in over 0.25 s and deactivates it when the fade ends, while Back is
        // activated.
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 1, 0.25F);
        Back.SetActive(true);
        Invoke("DisableBlackScreen", 0.25F);
    }

    public void OnClickLeft() {
        // Steps one item back. ResetTextures runs before BusNumber changes, so it restores the
        // material of the item being left. At 0 nothing moves and only the lock and price display
        // is redrawn; above 7 no branch matches and only the thumbnails refresh.
        ResetTextures();
        if (BusNumber == 0) {
            // Item 0 is shown unlocked without reading "V0L".
            UnlockBtn.SetActive(false);
            Lock.SetActive(false);
            unlockKey = "V" + BusNumber + "L" + 2;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock1.SetActive(true);
            } else {
                skinLock1.SetActive(false);
            }
            unlockKey = "V" + BusNumber + "L" + 3;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock2.SetActive(true);
            } else {
                skinLock2.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
        }
        else if (BusNumber == 1) {
            // The target here is item 0, so, as in the branch above, Lock and UnlockBtn are hidden
            // rather than read from PlayerPrefs.
            Busues[BusNumber].SetActive(false);
            BusNumber--;
            Busues[BusNumber].SetActive(true);
            unlockKey = "V" + BusNumber + "L";

            Lock.SetActive(false);
            UnlockBtn.SetActive(false);
            priceTxt.text = VehicalPrices[BusNumber].ToString();

            unlockKey = "V" + BusNumber + "L" + 2;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock1.SetActive(true);
            } else {
                skinLock1.SetActive(false);
            }
            unlockKey = "V" + BusNumber + "L" + 3;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock2.SetActive(true);
            } else {
                skinLock2.SetActive(false);
            }

        }
        else if (BusNumber == 2) {
            Busues[BusNumber].SetActive(false);
            BusNumber--;
            Busues[BusNumber].SetActive(true);
            unlockKey = "V" + BusNumber + "L";
            // Locked item: Lock, buyImage and UnlockBtn are shown and SkinBuyBtn is hidden.
            // Branches 3 to 7 repeat this for the next lower index.
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                Lock.SetActive(true);
                buyImage.SetActive(true);
                UnlockBtn.SetActive(true);
                SkinBuyBtn.SetActive(false);
            } else {
                Lock.SetActive(false);
                buyImage.SetActive(false);
                UnlockBtn.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
            // Skin locks are redrawn from "V{n}L2" and "V{n}L3" whether or not the item itself is
            // owned.
            unlockKey = "V" + BusNumber + "L" + 2;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock1.SetActive(true);
            } else {
                skinLock1.SetActive(false);
            }
            unlockKey = "V" + BusNumber + "L" + 3;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock2.SetActive(true);
            } else {
                skinLock2.SetActive(false);
            }
        }
        else if (BusNumber == 3) {
            Busues[BusNumber].SetActive(false);
            BusNumber--;
            Busues[BusNumber].SetActive(true);
            unlockKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
                SkinBuyBtn.SetActive(false);
                buyImage.SetActive(true);
            } else {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
                buyImage.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
            unlockKey = "V" + BusNumber + "L" + 2;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock1.SetActive(true);
            } else {
                skinLock1.SetActive(false);
            }
            unlockKey = "V" + BusNumber + "L" + 3;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock2.SetActive(true);
            } else {
                skinLock2.SetActive(false);
            }
        }
        else if (BusNumber == 4) {
            Busues[BusNumber].SetActive(false);
            BusNumber--;
            Busues[BusNumber].SetActive(true);
            unlockKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
                SkinBuyBtn.SetActive(false);
                buyImage.SetActive(true);
            } else {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
                buyImage.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
            unlockKey = "V" + BusNumber + "L" + 2;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock1.SetActive(true);
            } else {
                skinLock1.SetActive(false);
            }
            unlockKey = "V" + BusNumber + "L" + 3;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock2.SetActive(true);
            } else {
                skinLock2.SetActive(false);
            }
        }
        else if (BusNumber == 5) {
            Busues[BusNumber].SetActive(false);
            BusNumber--;
            Busues[BusNumber].SetActive(true);
            unlockKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
                SkinBuyBtn.SetActive(false);
                buyImage.SetActive(true);
            } else {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
                buyImage.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
            unlockKey = "V" + BusNumber + "L" + 2;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock1.SetActive(true);
            } else {
                skinLock1.SetActive(false);
            }
            unlockKey = "V" + BusNumber + "L" + 3;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock2.SetActive(true);
            } else {
                skinLock2.SetActive(false);
            }
        }
        else if (BusNumber == 6) {
            Busues[BusNumber].SetActive(false);
            BusNumber--;
            Busues[BusNumber].SetActive(true);
            unlockKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
                SkinBuyBtn.SetActive(false);
                buyImage.SetActive(true);
            } else {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
                buyImage.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
            unlockKey = "V" + BusNumber + "L" + 2;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock1.SetActive(true);
            } else {
                skinLock1.SetActive(false);
            }
            unlockKey = "V" + BusNumber + "L" + 3;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock2.SetActive(true);
            } else {
                skinLock2.SetActive(false);
            }
        }
        else if (BusNumber == 7) {
            Busues[BusNumber].SetActive(false);
            BusNumber--;
            Busues[BusNumber].SetActive(true);
            unlockKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
                SkinBuyBtn.SetActive(false);
                buyImage.SetActive(true);
            } else {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
                buyImage.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
            unlockKey = "V" + BusNumber + "L" + 2;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock1.SetActive(true);
            } else {
                skinLock1.SetActive(false);
            }
            unlockKey = "V" + BusNumber + "L" + 3;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock2.SetActive(true);
            } else {
                skinLock2.SetActive(false);
            }
        }
        // Fills the three slots for the new index; BusNumber 4 uses WeaponImages 12, 13 and 14.
        baseIndex = BusNumber * 3;
        WeaponPlaces[0].sprite = WeaponImages[baseIndex];
        WeaponPlaces[1].sprite = WeaponImages[baseIndex + 1];
        WeaponPlaces[2].sprite = WeaponImages[baseIndex + 2];
    }
    public void OnClickRight() {
        // Steps one item forward with the same redraw as OnClickLeft. Only indices 0 to 5 have a
        // branch, so the highest index reachable is 6. At 6, a right click only resets the texture
        // and refreshes the thumbnails.
        ResetTextures();
        if (BusNumber == 0) {
            Busues[BusNumber].SetActive(false);
            BusNumber++;
            Busues[BusNumber].SetActive(true);
            // Every target in this method is 1 or more, so the item key is always read.
            unlockKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
                SkinBuyBtn.SetActive(false);
                buyImage.SetActive(true);
            } else {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
                buyImage.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
            unlockKey = "V" + BusNumber + "L" + 2;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock1.SetActive(true);
            } else {
                skinLock1.SetActive(false);
            }
            unlockKey = "V" + BusNumber + "L" + 3;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock2.SetActive(true);
            } else {
                skinLock2.SetActive(false);
            }
        }
        else if (BusNumber == 1) {
            Busues[BusNumber].SetActive(false);
            BusNumber++;
            Busues[BusNumber].SetActive(true);
            unlockKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
                SkinBuyBtn.SetActive(false);
                buyImage.SetActive(true);
            } else {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
                buyImage.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
            unlockKey = "V" + BusNumber + "L" + 2;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock1.SetActive(true);
            } else {
                skinLock1.SetActive(false);
            }
            unlockKey = "V" + BusNumber + "L" + 3;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock2.SetActive(true);
            } else {
                skinLock2.SetActive(false);
            }
        }
        else if (BusNumber == 2) {
            Busues[BusNumber].SetActive(false);
            BusNumber++;
            Busues[BusNumber].SetActive(true);
            unlockKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
                SkinBuyBtn.SetActive(false);
                buyImage.SetActive(true);
            } else {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
                buyImage.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
            unlockKey = "V" + BusNumber + "L" + 2;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock1.SetActive(true);
            } else {
                skinLock1.SetActive(false);
            }
            unlockKey = "V" + BusNumber + "L" + 3;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock2.SetActive(true);
            } else {
                skinLock2.SetActive(false);
            }
        }
        else if (BusNumber == 3) {
            Busues[BusNumber].SetActive(false);
            BusNumber++;
            Busues[BusNumber].SetActive(true);
            unlockKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
                SkinBuyBtn.SetActive(false);
                buyImage.SetActive(true);
            } else {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
                buyImage.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
            unlockKey = "V" + BusNumber + "L" + 2;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock1.SetActive(true);
            } else {
                skinLock1.SetActive(false);
            }
            unlockKey = "V" + BusNumber + "L" + 3;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock2.SetActive(true);
            } else {
                skinLock2.SetActive(false);
            }
        }
        else if (BusNumber == 4) {
            Busues[BusNumber].SetActive(false);
            BusNumber++;
            Busues[BusNumber].SetActive(true);
            unlockKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
                SkinBuyBtn.SetActive(false);
                buyImage.SetActive(true);
            } else {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
                buyImage.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
            unlockKey = "V" + BusNumber + "L" + 2;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock1.SetActive(true);
            } else {
                skinLock1.SetActive(false);
            }
            unlockKey = "V" + BusNumber + "L" + 3;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock2.SetActive(true);
            } else {
                skinLock2.SetActive(false);
            }
        }
        else if (BusNumber == 5) {
            Busues[BusNumber].SetActive(false);
            BusNumber++;
            Busues[BusNumber].SetActive(true);
            unlockKey = "V" + BusNumber + "L";
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                Lock.SetActive(true);
                UnlockBtn.SetActive(true);
                SkinBuyBtn.SetActive(false);
                buyImage.SetActive(true);
            } else {
                Lock.SetActive(false);
                UnlockBtn.SetActive(false);
                buyImage.SetActive(false);
            }
            priceTxt.text = VehicalPrices[BusNumber].ToString();
            unlockKey = "V" + BusNumber + "L" + 2;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock1.SetActive(true);
            } else {
                skinLock1.SetActive(false);
            }
            unlockKey = "V" + BusNumber + "L" + 3;
            if (PlayerPrefs.GetInt(unlockKey) == 0) {
                skinLock2.SetActive(true);
            } else {
                skinLock2.SetActive(false);
            }
        }
        baseIndex = BusNumber * 3;
        WeaponPlaces[0].sprite = WeaponImages[baseIndex];
        WeaponPlaces[1].sprite = WeaponImages[baseIndex + 1];
        WeaponPlaces[2].sprite = WeaponImages[baseIndex + 2];
    }
    public void ClickFirstImage() {
        // Shows the base look, which has no skin price. Only the item key decides whether Lock,
        // buyImage and the item price appear, and SkinBuyBtn is hidden while this thumbnail is
        // selected.
        baseIndex = BusNumber * 3;
        weaponMats[BusNumber].mainTexture = WeaponTexture[baseIndex];
        skinIndex = 0;
        SkinBuyBtn.SetActive(false);
        unlockKey = "V" + BusNumber + "L";
        if (PlayerPrefs.GetInt(unlockKey) == 0) {
            buyImage.SetActive(true);
            priceTxt.text = VehicalPrices[BusNumber].ToString();
            Lock.SetActive(true);
        } else {
            buyImage.SetActive(false);
            Lock.SetActive(false);
        }
    }

    public void ClickSecondImage() {
        // An active UnlockBtn means the item itself is still locked. A toast is shown and the
        // method returns before the texture or skinIndex changes.
        if (UnlockBtn.activeSelf) {
            GameTools.AndroidToast("解锁枪支后才能解锁皮肤!");
            return;
        }
        baseIndex = BusNumber * 3;
        // The skin is previewed on the material even while locked; ResetTextures or a
        // base-thumbnail click puts the base texture back.
        weaponMats[BusNumber].mainTexture = WeaponTexture[baseIndex + 1];
        skinIndex = 1;
        unlockKey = "V" + BusNumber + "L" + 2;
        if (PlayerPrefs.GetInt(unlockKey) == 0) {
            buyImage.SetActive(false);
            // For a locked skin, Lock and SkinBuyBtn stand for the skin, and priceTxt shows
            // firstSkinPrice (12000).
            priceTxt.text = firstSkinPrice.ToString();
            SkinBuyBtn.SetActive(true);
            skinLock1.SetActive(true);
            Lock.SetActive(true);
        } else {
            buyImage.SetActive(false);
            skinLock1.SetActive(false);
            SkinBuyBtn.SetActive(false);
            Lock.SetActive(false);
        }

    }
    public void ClickThirdImage() {
        if (UnlockBtn.activeSelf) {
            GameTools.AndroidToast("解锁枪支后才能解锁皮肤!");
            return;
        }
        baseIndex = BusNumber * 3;
        weaponMats[BusNumber].mainTexture = WeaponTexture[baseIndex + 2];
        skinIndex = 2;
        // Same steps as ClickSecondImage, using key "V{n}L3", skinLock2 and secondSkinPrice
        // (20000).
        unlockKey = "V" + BusNumber + "L" + 3;
        if (PlayerPrefs.GetInt(unlockKey) == 0) {
            buyImage.SetActive(false);
            priceTxt.text = secondSkinPrice.ToString();
            SkinBuyBtn.SetActive(true);
            skinLock2.SetActive(true);
            Lock.SetActive(true);
        } else {
            buyImage.SetActive(false);
            skinLock2.SetActive(false);
            SkinBuyBtn.SetActive(false);
            Lock.SetActive(false);
        }
    }

    /// <summary>
    /// Puts the current gun's material back on its base texture and hides the skin buy button of
    /// the previewed skin. Each pass of the loop makes the same assignment.
    /// </summary>
    public void ResetTextures() {
        for (int i = 0; i < 7; i++) {
            baseIndex = BusNumber * 3;
            weaponMats[BusNumber].mainTexture = WeaponTexture[baseIndex];
        }
        SkinBuyBtn.SetActive(false);
    }

    public void BuySkin2() {
        // Coins are reread from PlayerPrefs, not taken from the cached field. With 25000 coins and
        // skinIndex 1, 12000 is deducted, 13000 is stored and "V{n}L2" is set to 1.
        playercoins = PlayerPrefs.GetInt("PlayerCoins");
        if (skinIndex == 1) {
            if (playercoins >= firstSkinPrice) {
                playercoins -= firstSkinPrice;
                PlayerPrefs.SetInt("PlayerCoins", playercoins);
                userCoin.text = playercoins.ToString();
                unlockKey = "V" + BusNumber + "L" + 2;
                buyImage.SetActive(false);
                skinLock1.SetActive(false);
                SkinBuyBtn.SetActive(false);
                Lock.SetActive(false);
                PlayerPrefs.SetInt(unlockKey, 1);
            } else {
                // Too few coins: Guns is hidden, insufficent is shown and nothing is deducted.
                Guns.SetActive(false);
                insufficent.SetActive(true);
            }
        } else {
            if (playercoins >= secondSkinPrice) {
                playercoins -= secondSkinPrice;
                PlayerPrefs.SetInt("PlayerCoins", playercoins);
                userCoin.text = playercoins.ToString();
                unlockKey = "V" + BusNumber + "L" + 3;
                buyImage.SetActive(false);
                skinLock2.SetActive(false);
                SkinBuyBtn.SetActive(false);
                Lock.SetActive(false);
                PlayerPrefs.SetInt(unlockKey, 1);
            } else {
                Guns.SetActive(false);
                insufficent.SetActive(true);
            }
        }
        // Flushes prefs on both the success and the failure path.
        PlayerPrefs.Save();
    }

    public void WatchVideoGetSkinBtnListener() {
        // Passes WatchVideoGetSkinCallBack as the callback; the unlock happens there, not here.
        WLSDKManager.Instance.CallRewardedVideoAd(RewardedVideoAdType.UnLockSkin, WatchVideoGetSkinCallBack);
    }

    public void WatchVideoGetSkinCallBack() {
        // Unlocks the skin picked by skinIndex without charging coins, branching like BuySkin2: 1
        // sets "V{n}L2" and any other value sets "V{n}L3". The toast is shown before the branch.
        Debug.Log("解锁皮肤");
        GameTools.AndroidToast("恭喜您已解锁枪支皮肤!");
        if (skinIndex == 1) {
            unlockKey = "V" + BusNumber + "L" + 2;
            buyImage.SetActive(false);
            skinLock1.SetActive(false);
            SkinBuyBtn.SetActive(false);
            Lock.SetActive(false);
            PlayerPrefs.SetInt(unlockKey, 1);
            PlayerPrefs.Save();
        }
        else {
            unlockKey = "V" + BusNumber + "L" + 3;
            buyImage.SetActive(false);
            skinLock2.SetActive(false);
            SkinBuyBtn.SetActive(false);
            Lock.SetActive(false);
            PlayerPrefs.SetInt(unlockKey, 1);
        }
        PlayerPrefs.Save();
    }

    public void OnclickBuy() {
        // Buys the current item itself, rereading coins first. With 5000 coins and a price of
        // 3000, 2000 is stored and "V{n}L" is set to 1.
        playercoins = PlayerPrefs.GetInt("PlayerCoins");
        print(BusNumber);
        if (playercoins >= VehicalPrices[BusNumber]) {
            playercoins -= VehicalPrices[BusNumber];
            PlayerPrefs.SetInt("PlayerCoins", playercoins);
            // This static flag is raised only on a successful purchase.
            MainUtill.PlayBuySound = true;
            string key = "V" + BusNumber + "L";
            PlayerPrefs.SetInt(key, 1);
            userCoin.text = playercoins.ToString();
            Lock.SetActive(false);
            // Hiding UnlockBtn also opens the skin thumbnails, since ClickSecondImage and
            // ClickThirdImage test its activeSelf.
            UnlockBtn.SetActive(false);
        } else {
            Guns.SetActive(false);
            insufficent.SetActive(true);
        }
        PlayerPrefs.Save();
    }
}
