/*
 * Shows the money earned while away, computed from a minute count passed as a string, and pays it
 * once or, after a rewarded ad, doubled. Either payout runs the same HideView animation, then
 * opens the animation view with the amount and an "|AD" or "|Normal" tag, then hides this dialog.
 * IsClick is reset on every show and set by either payout, so only one payout gets through. A
 * plain collect lowers the main view's ad counter, and a doubled one raises it to at most one.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_OffineDialog : UIBase {
    public Text MoneyText;
    public Button CollectButton, DoubleCollectButton;

    int totalMoney;
    Color ViewColor;
    Transform BG_Trans;
    bool IsClick, IsDoubleClick;
    bool IsNoAdEventSent;
    public override void OnInit() {
        CollectButton.onClick.AddListener(OnCollectClick);
        DoubleCollectButton.onClick.AddListener(OnDoubleCollectClick);
        var color = base.GetComponent<Image>().color;
        // Background colour with alpha 0; HideView fades to it.
        ViewColor = new Color(color.r, color.g, color.b, 0);
    }
    public override void OnShow(string value = null) {
        GameManager.Instance.IsShowOfferLine = false;
        IsClick = false;
        IsNoAdEventSent = false;
        if (BG_Trans == null) {
            BG_Trans = base.transform.GetChild(0);
        }
        BG_Trans.localScale = Vector3.one;

        totalMoney = 0;
        // value must be a numeric string; it multiplies each tier's per-minute sum.
        var mins = float.Parse(value);
        PlayerData data = GameManager._DataMgr._PlayerData;
        // HouseLevel is split into tens and units, and a units digit of 0 drops the top tier. So
        // 23 covers tiers 0 to 2 and 20 covers tiers 0 and 1. A level of 0 gives -1, so the loop
        // never runs and the total stays 0.
        int houseLevel = data.HouseLevel / 10;
        int houseSmallLevel = data.HouseLevel % 10;
        if (houseSmallLevel == 0) houseLevel--;
        for (int i = 0; i <= houseLevel; i++) {
            float totalCd = GameData.GetTotalCD(i);
            if (totalCd < 0.05f) totalCd = 0.05f;
            // After the 0.05 floor, the CD total is subtracted from 20, so a total of 3
            // contributes 17.
            totalCd = 20 - totalCd;
            float totalEarning = GameData.GetTotalEarning(i);
            float totalFame = GameData.GetTotalFame(i);
            float totalTraffice = GameData.GetTotalTraffice(i);
            float totalOffline = GameData.GetToatlOffline(i);
            int totalFood = 0;
            // The food sum does not depend on i, so every tier adds the same food amount.
            for (int j = 0; j < DataMgr.PlayerHaveFoodList.Count; j++) {
                totalFood += DataMgr.PlayerHaveFoodList[j].FoodLevel;
            }
            // Each tier's share is truncated to int before it is added.
            totalMoney += (int)(mins * ((totalCd + totalEarning + totalFame + totalTraffice + totalOffline + totalFood) * GParma.OfflineLineRate));
        }
        MoneyText.text = string.Format("${0}", GameManager.Instance.MoneyExchange(totalMoney));
        DoubleCollectButton.gameObject.SetActive(true);
    }
    public void OnCollectClick() {
        // Guards against double taps, and taps after the doubled reward, while the hide
        // animation runs.
        if (IsClick) return;
        IsClick = true;
        IsDoubleClick = false;
        MusicController.Instance.PlayMusicEff("btn");
        if (UI_MainView.Instance.Ad_InterCount > 0) UI_MainView.Instance.Ad_InterCount--;
        UI_MainView.Instance.UpdateGlodeText(totalMoney);
        if (ADMgr.Instance.IsReawardReadly()) {
            ADMgr.Instance.SendGameEven_Offline_Collect(totalMoney, true, 1);
        } else {
            ADMgr.Instance.SendGameEven_Offline_Collect(totalMoney, false, 1);
        }
        StartCoroutine(HideView());
    }
    public void OnDoubleCollectClick() {
        if (IsClick) return;
        MusicController.Instance.PlayMusicEff("btn");
        if (GameManager.Instance.IsHaveNet() && ADMgr.Instance.IsReawardReadly()) {
            ADMgr.Instance.SendGameEven_Offline_Collect(totalMoney * 2, true, 2);
            ADMgr.Instance.ShowRewardAD(DoubleCallBack);
        } else {
            GameManager._UiPanelManager.ShowUI(UiId.NetWarning_Dialog);
            // Without net or a ready ad, the warning opens on every tap, but the event is sent
            // only once per show.
            if (IsNoAdEventSent) {
                return;
            } else {
                IsNoAdEventSent = true;
            }
            ADMgr.Instance.SendGameEven_Offline_Collect(totalMoney * 2, false, 2);
        }
    }
    void DoubleCallBack() {
        IsClick = true;
        IsDoubleClick = true;
        if (UI_MainView.Instance.Ad_InterCount < 1) {
            UI_MainView.Instance.Ad_InterCount++;
        }
        MoneyText.text = string.Format("${0}", GameManager.Instance.MoneyExchange(totalMoney * 2));
        ADMgr.Instance.SendGameEven_Active_Rewardvideo("offline_collect");
        UI_MainView.Instance.UpdateGlodeText(totalMoney * 2);
        StartCoroutine(HideView());
    }
    IEnumerator HideView() {
        BG_Trans.DOScale(Vector3.one * 1.3f, .25f);
        yield return new WaitForSeconds(0.25f);
        BG_Trans.DOScale(Vector3.zero, .25f);
        GetComponent<Image>().DOColor(ViewColor, .25f);
        yield return new WaitForSeconds(0.25f);
        if (IsDoubleClick) {
            GameManager._UiPanelManager.ShowUI(UiId.UI_AnimaView, totalMoney * 2 + "|AD");
        } else {
            GameManager._UiPanelManager.ShowUI(UiId.UI_AnimaView, totalMoney + "|Normal");
        }
        GameManager._UiPanelManager.HideUI(id);
    }
    public override void OnHide() {
        GameManager.Instance.IsFirstPauseTime = true;
        StopAllCoroutines();
    }
}
