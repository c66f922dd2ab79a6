/*
 * Runs a dialog that starts a timed gold-car bonus. OnShow parses a house index from its string
 * argument, clears any gold car through SpawnMgr and, on the first guided gold-car tap, advances
 * and saves the guide state. Collect grants a 60-second run directly. Double either grants 180
 * seconds at once during the guide's zero-car phase, or shows a rewarded ad whose callback grants
 * it. Both paths end in WaitOnADFinish, which writes the SpawnMgr bonus state, plays house
 * particles and starts HideView to animate the panel out and hide the dialog by its id.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_Gold_Car_Dialog : UIBase
{
    public Button CollectButton;
    public Button DoubleButton;
    public Text DesText;
    private Image BG_Image;
    private Color RecoedViewColor;
    private Transform BG_Trans;
    private int HouseIndex;
    private SWS.splineMove SplineMove;
    private bool IsClick;
    private bool IsSendEven;

    public override void OnInit()
    {
        CollectButton.onClick.AddListener(OnCollectClick);
        DoubleButton.onClick.AddListener(OnDoubleCollectClick);
        Color _color = base.GetComponent<Image>().color;
        // Same RGB as the background with alpha 0, used as the fade target in HideView.
        RecoedViewColor = new Color(_color.r, _color.g, _color.b, 0f);
    }

    public override void OnShow(string value = null)
    {
        SpawnMgr.IsAllowGenCar = true;
        // value must be an integer string; int.Parse throws on null or non-numeric text.
        this.HouseIndex = int.Parse(value);
        SpawnMgr.RemoveGoldCar();
        SpawnMgr.IsZeroGenCar = false;
        // Looked up once and cached; child 0 is the panel that HideView scales.
        if (BG_Trans == null)
        {
            BG_Trans = base.transform.GetChild(0);
        }
        if (BG_Image == null)
        {
            BG_Image = base.GetComponent<Image>();
        }
        DesText.text = "60 seconds";
        // HideView leaves the panel at scale zero, so each show restores it.
        BG_Trans.localScale = Vector3.one;
        IsClick = false;
        IsSendEven = false;
        // Runs once per guide: the flag set inside keeps later shows out of this branch.
        if (Guid.Instane && Guid.Instane.IsGuid_GoldCar_Click == false)
        {
            GameManager._DataMgr._PlayerData.GuidState = (int)GuidFirstState.FirstGuid_Trun3D;
            GameManager._DataMgr.SavePlayerData();
            Guid.Instane.IsGuid_GoldCar_Click = true;
            Guid.Instane.StopCoroutine("ShowGoldCar");
            ADMgr.Instance.SendGameEven_User_Guide("press_goldCar");
            GameManager._HouseMgr.HouseTrans[0].transform.GetComponent<BoxCollider>().enabled = true;
            if (GameManager.Instance.StopGoldCarGo)
            {
                Destroy(GameManager.Instance.StopGoldCarGo);
            }
        }
    }



    public override void OnHide()
    {
        if (Guid.Instane && SpawnMgr.IsZeroGenCar)
        {
            SpawnMgr.IsZeroGenCar = false;
        }
    }

    private void OnCollectClick()
    {
        if (IsClick)
        {
            return;
        }
        IsClick = true;
        MusicController.Instance.PlayMusicEff("btn", 1);
        // Only decremented while positive, so this path never drives the count below zero.
        if (UI_MainView.Instance.Ad_InterCount > 0)
        {
            UI_MainView.Instance.Ad_InterCount--;
        }
        // Collect shows no ad; the event only records whether a rewarded ad was available at the
        // time.
        if (GameManager.Instance.IsHaveNet() && ADMgr.Instance.IsReawardReadly())
        {
            ADMgr.Instance.SendGameEven_Goldcar_Active(1, true);
        }
        else
        {
            ADMgr.Instance.SendGameEven_Goldcar_Active(1, false);
        }


        StartCoroutine(WaitOnADFinish(false));
    }

    IEnumerator WaitOnADFinish(bool IsDouble)
    {
        yield return new WaitForEndOfFrame();
        SpawnMgr.IsGoldCarClick = true;
        if (IsDouble)
        {
            // 180 matches the "180 seconds" text set in DoubleCallBack; 60 matches the text set in
            // OnShow.
            SpawnMgr.GoldCarContinusTimes = 180;
        }
        else
        {
            SpawnMgr.GoldCarContinusTimes = 60;
        }
        GameManager._HouseMgr.PlayHouseWithGoldCar_Particle();
        StartCoroutine(HideView());
    }

    private void OnDoubleCollectClick()
    {
        // IsClick is only set once a reward path starts, so a failed ad attempt leaves the double
        // button usable.
        if (IsClick)
        {
            return;
        }
        MusicController.Instance.PlayMusicEff("btn", 1);
        // In the guide's zero-car phase the doubled reward is granted without an ad.
        if (Guid.Instane && SpawnMgr.IsZeroGenCar)
        {
            DoubleCallBack();
        }
        else if (GameManager.Instance.IsHaveNet() && ADMgr.Instance.IsReawardReadly())
        {
            GameManager._UiPanelManager.HideUI(UiId.NetWarning_Dialog, null);
            ADMgr.Instance.ShowRewardAD(DoubleCallBack);
            ADMgr.Instance.SendGameEven_Goldcar_Active(2, true);
        }
        else
        {
            GameManager._UiPanelManager.ShowUI(UiId.NetWarning_Dialog, null);
            // The warning dialog shows on every failed tap, but the failure event is sent at most
            // once per show.
            if (IsSendEven)
            {
                return;
            }
            IsSendEven = true;
            ADMgr.Instance.SendGameEven_Goldcar_Active(2, false);
        }
    }

    private void DoubleCallBack()
    {
        IsClick = true;
        // Raises the count only from below 1, so a count already at 1 or above is left as it is.
        if (UI_MainView.Instance.Ad_InterCount < 1)
        {
            UI_MainView.Instance.Ad_InterCount++;
        }
        DesText.text = "180 seconds";
        // The guide path sends no rewarded-video event.
        if (Guid.Instane && SpawnMgr.IsZeroGenCar)
        {

        }
        else
        {
            ADMgr.Instance.SendGameEven_Active_Rewardvideo("goldcar");
        }
        StartCoroutine(WaitOnADFinish(true));
    }

    IEnumerator HideView()
    {
        BG_Trans.DOScale(Vector3.one * 1.3f, 0.25f);
        // Waits slightly longer than the 0.25 s tween so the grow step finishes before the shrink
        // starts.
        yield return new WaitForSeconds(0.26f);
        BG_Trans.DOScale(Vector3.zero, 0.25f);
        BG_Image.DOColor(RecoedViewColor, 0.25f);
        yield return new WaitForSeconds(0.26f);
        UI_MainView.Instance.UndateBuffRate(2, 2);
        GameManager._UiPanelManager.HideUI(id, null);
    }
}
