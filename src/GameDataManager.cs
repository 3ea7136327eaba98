/*
 * Wraps PlayerPrefs reads and writes for the player's coin total and unlocked mission count.
 * Access goes through a shared instance that is created on first use under a lock, and each update
 * saves PlayerPrefs immediately.
 */
using UnityEngine;
using LitJson;
public class GameDataManager
{
    //全局访问点  
    static GameDataManager _instance;
    //保证线程安全  
    private static readonly object lockObj = new object();
    public GameDataManager() { }
    public static GameDataManager Instance
    {
        get
        {
            lock (lockObj)
            {
                if (_instance == null)
                {
                    _instance = new GameDataManager();
                }
            }
            //返回一个GameDataManager实例  
            return _instance;
        }
    }
    public int GetUserCoin()
    {
        return PlayerPrefs.GetInt("PlayerCoins");
    }
    public int UpdateUserCoin(int coinNum)
    {
        int userCoins = PlayerPrefs.GetInt("PlayerCoins");
        int newnum = userCoins + coinNum;
        // A spend that would drop the total below zero is refused: nothing is written and -1 is
        // returned, for example 100 coins with -150 gives -1.
        if (newnum >= 0)
        {
            PlayerPrefs.SetInt("PlayerCoins", newnum);
            PlayerPrefs.Save();
            return newnum;
        }
        return -1;
    }

    public int GetMission()
    {
        return PlayerPrefs.GetInt("Mission");
    }

    /// <summary>
    /// Raises the stored mission by one with no upper bound; a missing key reads as 0, so the first
    /// call stores 1.
    /// </summary>
    public int UpdateMission()
    {
        int missionNum = PlayerPrefs.GetInt("Mission");
        int newnum = missionNum + 1;
        PlayerPrefs.SetInt("Mission", newnum);
        PlayerPrefs.Save();
        return newnum;
    }
    public void UnLockAllMission()
    {
        PlayerPrefs.SetInt("Mission", 10);
        PlayerPrefs.Save();
        Debug.Log("解锁所有关卡");
    }
}
