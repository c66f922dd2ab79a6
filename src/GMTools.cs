/*
 * Debug actions: wipe saved data, move PlayerLevel by ±1 or ±10 with exp reset, add gold, and
 * raise house level. After each level change the main view's exp, level display and bottom buttons
 * are refreshed.
 */
using UnityEngine;

public class GMTools : MonoBehaviour {
    public void ResetPlayerData()
    {
        // Static lists and sprite caches are cleared by hand because static fields survive a scene
        // load; PlayerPrefs is then wiped and the Main scene reloaded.
        DataMgr.PlayerHaveFoodList.Clear();
        DataMgr.PlayerClickFoodList.Clear();
        DataMgr.PlayerHaveCarList.Clear();
        DataMgr.PlayerClickCarList.Clear();
        DataMgr.BuffList.Clear();
        DataMgr.FoodSpriteDic.Clear();
        DataMgr.NewFoodSpriteDic.Clear();
        PlayerPrefs.DeleteAll();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
    }

    public void Add_1_TimeLevel()
    {
        GameManager._DataMgr._PlayerData.PlayerLevel += 1;
        GameManager._DataMgr._PlayerData.PlayerExp = 0;
        UI_MainView.Instance.GetPlayerExp();
        UI_MainView.Instance.UpdateTimeLevel();
        UI_MainView.Instance.CheckBottomBtnStaTe();

    }
    public void Add_10_TimeLevel()
    {
        GameManager._DataMgr._PlayerData.PlayerLevel += 10;
        GameManager._DataMgr._PlayerData.PlayerExp = 0;
        UI_MainView.Instance.GetPlayerExp();
        UI_MainView.Instance.UpdateTimeLevel();
        UI_MainView.Instance.CheckBottomBtnStaTe();
    }
    public void M_1_TimeLevel()
    {
        // Keeps the level at 1 or more; at level 1 nothing changes, not even exp.
        if (GameManager._DataMgr._PlayerData.PlayerLevel > 1)
        {
            GameManager._DataMgr._PlayerData.PlayerLevel -= 1;
            GameManager._DataMgr._PlayerData.PlayerExp = 0;
            UI_MainView.Instance.GetPlayerExp();
            UI_MainView.Instance.UpdateTimeLevel();
            UI_MainView.Instance.CheckBottomBtnStaTe();
        }
    }
    public void M_10_TimeLevel()
    {
        // Falls back to level 1 instead of going to zero or below. Exp is reset on both paths,
        // before the main view is refreshed.
        GameManager._DataMgr._PlayerData.PlayerExp = 0;
        if (GameManager._DataMgr._PlayerData.PlayerLevel > 10)
        {
            GameManager._DataMgr._PlayerData.PlayerLevel -= 10;
            UI_MainView.Instance.GetPlayerExp();
            UI_MainView.Instance.UpdateTimeLevel();
            UI_MainView.Instance.CheckBottomBtnStaTe();
        }
        else
        {
            GameManager._DataMgr._PlayerData.PlayerLevel = 1;
            UI_MainView.Instance.GetPlayerExp();
            UI_MainView.Instance.UpdateTimeLevel();
            UI_MainView.Instance.CheckBottomBtnStaTe();
            
        }
    }
    public void InfiGole()
    {
        // Adds a fixed large amount through the same gold update the cars use, then refreshes the
        // buttons.
        UI_MainView.Instance.UpdateGlodeText(150000000*10);
        UI_MainView.Instance.CheckBottomBtnStaTe();
    }
    public void Add_1_HouseLevel()
    {
        // Stops at house level 100; the level-up itself is done by the main view's click handler.
        if (GameManager._DataMgr._PlayerData.HouseLevel<100)
        {
            UI_MainView.Instance.OnHouseLevelUpClick();
        }
    }
}
