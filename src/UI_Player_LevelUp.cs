/*
 * Level-up reward dialog that shows the gold for the current level. On collect it pays that gold
 * once, or doubled after a rewarded ad, then raises the player's level up to a cap set by the
 * house count. While the Guid level-up step is unfinished, the double button is hidden and a
 * collect skips all ads. PlayerLevelUp_SetUp is the shared end of both paths: it updates the main
 * view, saves, finishes that Guid step, opens the animation view and hides this dialog.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_Player_LevelUp : UIBase
{
    public Text CollectText;
    public Button DoubButton;
    bool IsCollectClick,IsDouble,IsInterstitialAD_Ready,IsRewardAD_Ready;
    int money;

    public override void OnShow(string value = null)
    {
        // The money field stays unset until PlayerLevelUp_Collect or PlayerLevelUp_Double runs.
        CollectText.text = string.Format("${0}", GameManager.Instance.MoneyExchange(GameManager._DataMgr.GetPlayerExpData().level_gold));

        if (Guid.Instane == null || Guid.Instane.IsGuid_Finish_PlayerLevelUp == true)
        {
            DoubButton.gameObject.SetActive(true);
        }
        else
        {
            DoubButton.gameObject.SetActive(false);
            // The guide state is recorded and saved as soon as the dialog appears during that
            // step.
            GameManager._DataMgr._PlayerData.GuidState = 4;
            GameManager._DataMgr.SavePlayerData();
        }

        IsCollectClick = false;
        IsInterstitialAD_Ready = false;
        IsRewardAD_Ready = false;
        IsDouble = false;
        UI_MainView.Instance.GetIsProfitBGEnable();
    }

    public void OnCollectClick()
    {
        if (IsCollectClick) return;
        IsCollectClick = true;
        MusicController.Instance.PlayMusicEff("btn");

        if (Guid.Instane != null && Guid.Instane.IsGuid_Finish_PlayerLevelUp == false)
        {
            PlayerLevelUp_Collect();
            PlayerLevelUp_SetUp();
            ADMgr.Instance.SendGameEven_User_Guide("press_collect");
            return;
        }

        // The ready flag is set whenever there is net and an interstitial is available, even when
        // the counter below keeps the ad from showing. The flag is used only in the collect event.
        if (GameManager.Instance.IsHaveNet() && ADMgr.Instance.IsInterReadly())
        {
            // A doubled payout raises Ad_InterCount to 1. The next plain collect then skips the
            // interstitial and lowers the counter back to 0, so the collect after that shows it.
            if (UI_MainView.Instance.Ad_InterCount == 0)
            {
                GameManager._UiPanelManager.HideUI(UiId.NetWarning_Dialog);
                ADMgr.Instance.SendGameEven_Active_Interstitial("levelup");
                ADMgr.Instance.ShowInterstitialAD();
            }
            IsInterstitialAD_Ready = true;
        }
        else
        {
            IsInterstitialAD_Ready = false;
        }

        if (UI_MainView.Instance.Ad_InterCount > 0)
            UI_MainView.Instance.Ad_InterCount--;

        IsDouble = false;
        PlayerLevelUp_Collect();
        ADMgr.Instance.SendGameEven_Level_Collect(money, IsRewardAD_Ready, IsInterstitialAD_Ready, 1);
        PlayerLevelUp_SetUp();
    }

    /// <summary>
    /// Unlike collect, this has no click guard; the payout happens only in the PlayerLevelUp_Double
    /// callback.
    /// </summary>
    public void OnDoubleClick()
    {
        MusicController.Instance.PlayMusicEff("btn");
        if (GameManager.Instance.IsHaveNet() && ADMgr.Instance.IsReawardReadly())
        {
            GameManager._UiPanelManager.HideUI(UiId.NetWarning_Dialog);
            IsRewardAD_Ready = true;
            ADMgr.Instance.ShowRewardAD(PlayerLevelUp_Double);
        }
        else
        {
            GameManager._UiPanelManager.ShowUI(UiId.NetWarning_Dialog);
            IsRewardAD_Ready = false;
        }
    }

    void PlayerLevelUp_Collect()
    {
        money = GameManager._DataMgr.GetPlayerExpData().level_gold;
    }

    void PlayerLevelUp_Double()
    {
        IsDouble = true;
        if (UI_MainView.Instance.Ad_InterCount < 1)
        {
            UI_MainView.Instance.Ad_InterCount++;
        }

        money = GameManager._DataMgr.GetPlayerExpData().level_gold * 2;
        CollectText.text = string.Format("${0}", money);
        ADMgr.Instance.SendGameEven_Level_Collect(money, IsRewardAD_Ready, IsInterstitialAD_Ready, 2);
        ADMgr.Instance.SendGameEven_Active_Rewardvideo("levelup");
        PlayerLevelUp_SetUp();
    }

    void PlayerLevelUp_SetUp()
    {
        // The cap is ten levels per house. With 3 houses, level 29 goes to 30 with experience
        // reset. At 30 the max flag is set and the max marker is shown.
        if (GameManager._DataMgr._PlayerData.PlayerLevel < GameManager._HouseMgr.HouseCount * 10)
        {
            GameManager._DataMgr._PlayerData.PlayerExp = 0;
            GameManager._DataMgr._PlayerData.PlayerLevel++;
            GameManager._DataMgr._AddPlayerData.PlayerLevel++;
            UI_MainView.Instance.GetPlayerExp();
            UI_MainView.Instance.UpdateTimeLevel();
            UI_MainView.Instance.TimeLevelUpBtn.gameObject.SetActive(false);
            UI_MainView.Instance.ResetLevelUpBtn();
        }
        else
        {
            UI_MainView.Instance.IsTimeLevelMax = true;
            if (GameManager._DataMgr._PlayerData.PlayerLevel == GameManager._HouseMgr.HouseCount * 10)
            {
                UI_MainView.Instance.MaxTimeLevelGo.SetActive(true);
            }
            UI_MainView.Instance.TimeLevelUpBtn.gameObject.SetActive(false);
        }
        UI_MainView.Instance.UpdateGlodeText(money);
        UI_MainView.Instance.CheckBottomBtnStaTe();
        GameManager._DataMgr.SavePlayerData();
        UI_MainView.Instance.CheckShowArrow();

        // Runs after the level change, so the first guided collect also ends the step, and the
        // next show enables the double button.
        if (Guid.Instane != null && Guid.Instane.IsGuid_Finish_PlayerLevelUp == false)
        {
            Guid.Instane.IsGuid_Finish_PlayerLevelUp = true;
            Guid.Instane.ThreeD_Arrow.SetActive(true);
            GameManager._HouseMgr.HouseTrans[0].transform.GetComponent<BoxCollider>().enabled = true;
            Guid.Instane.Guid_05.gameObject.SetActive(true);
        }
        if (IsDouble)
        {
            GameManager._UiPanelManager.ShowUI(UiId.UI_AnimaView, money + "|AD");
        }
        else
        {
            GameManager._UiPanelManager.ShowUI(UiId.UI_AnimaView, money + "|Normal");
        }
        UI_MainView.Instance.SetProfitBGEnable();
        GameManager._UiPanelManager.HideUI(id);
    }
}
