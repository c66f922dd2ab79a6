/*
 * Lets the player add to their stored offline time, either one hour for one diamond or two hours
 * for a rewarded ad. The stored amount is drawn as a bar that eases toward its target each frame.
 * Both buttons refuse once eight hours are stored. A refusal, a lack of diamonds or an ad that
 * isn't ready opens the warning dialog with an "Offline..." code. After each gain the bar target
 * is recomputed and the player data saved.
 */
using UnityEngine;
using UnityEngine.UI;
public class UI_OffLineEx_View : UIBase
{
    public Image SliderImage;

    float targetFillAmount;
    public override void OnShow(string value = null)
    {
        UpdateSlideValue();
    }

    void Update()
    {
        // Each frame covers deltaTime*2 of the remaining gap, so the bar slows as it nears the
        // target. At 60 fps that is about 3.3% of the gap per frame.
        SliderImage.fillAmount = Mathf.Lerp(SliderImage.fillAmount, targetFillAmount, Time.deltaTime * 2);
    }

    public void UpdateSlideValue()
    {
        // Stored seconds divided by 36000, on top of a 0.2 base. Four hours (14400 s) gives 0.2 +
        // 0.4 = 0.6, and eight hours gives 1.0.
        targetFillAmount = 0.2f + GameManager._DataMgr._PlayerData.PlayerHaveOfflineTime / (3600 * 10f);
    }

    public void OnDemondBtnClick()
    {
        MusicController.Instance.PlayMusicEff("btn");
        if (!IsMaxOfflineTime())
        {
            if (GameManager._DataMgr._PlayerData.PlayerDemond > 0)
            {
                GameManager._DataMgr._PlayerData.PlayerDemond--;
                GameManager._DataMgr._PlayerData.PlayerHaveOfflineTime += 3600;
                UpdateSlideValue();
                UI_MainView.Instance.CheckIsShowLuckBtn();
                GameManager._DataMgr.SavePlayerData();
            }
            else
            {
                GameManager._UiPanelManager.ShowUI(UiId.NetWarning_Dialog, "Offline_NoDemond");
            }
        }
        else
        {
            GameManager._UiPanelManager.ShowUI(UiId.NetWarning_Dialog, "Offline");
        }
    }

    public void OnVideoBtnClick()
    {
		MusicController.Instance.PlayMusicEff("btn");
		if (!IsMaxOfflineTime())
        {
            if (ADMgr.Instance.IsReawardReadly())
            {
                GameManager._UiPanelManager.HideUI(UiId.NetWarning_Dialog);
                ADMgr.Instance.ShowRewardAD(OnSuccessCallBack);
            }
            else
            {
                GameManager._UiPanelManager.ShowUI(UiId.NetWarning_Dialog, "Offline_Dark");
            }
        }
        else
        {
            GameManager._UiPanelManager.ShowUI(UiId.NetWarning_Dialog, "Offline");
        }
    }

    void OnSuccessCallBack()
    {
        // Capped at eight hours. From 7 hours (25200 s), adding 7200 would reach 32400, so the
        // result stops at 28800.
        GameManager._DataMgr._PlayerData.PlayerHaveOfflineTime = Mathf.Min(GameManager._DataMgr._PlayerData.PlayerHaveOfflineTime + 3600 * 2, 3600 * 8);
        ADMgr.Instance.SendGameEven_Active_Rewardvideo("offline_Manager");
        UpdateSlideValue();
        GameManager._DataMgr.SavePlayerData();
    }

    /// <summary>
    /// Eight hours is the most; the ad's two hours stop there.
    /// </summary>
    bool IsMaxOfflineTime()
    {
        return GameManager._DataMgr._PlayerData.PlayerHaveOfflineTime >= 3600 * 8;
    }

    public void OnCloseClick()
    {
		MusicController.Instance.PlayMusicEff("btn");
		GameManager._UiPanelManager.HideUI(id);
    }
}
