using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Super star panel. Shown with no value it picks an unlocked star and offers an ad; reopened with
/// any value (after that ad) it shows the same star's money reward and a double-collect button.
/// </summary>
public class UI_SuperStar_Dialog : UIBase
{
    public Text DescText;
    public Text GoldText;
    public GameObject AdBtn;
    public GameObject DoubleBtn;

    Image BG_Image;
    Color ViewColor;
    Color RecoedViewColor;
    Transform BG_Trans;
    bool IsClick;
    bool IsReward;
    int StarID;
    int Money;

    public override void OnInit()
    {
        ViewColor = GetComponent<Image>().color;
        RecoedViewColor = new Color(ViewColor.r, ViewColor.g, ViewColor.b, 0);
    }

    public override void OnShow(string value = null)
    {
        if (BG_Trans == null)
            BG_Trans = transform.GetChild(0);
        if (BG_Image == null)
            BG_Image = GetComponent<Image>();

        IsClick = false;
        BG_Trans.localScale = Vector3.one;
        // The close animation fades the background out, so its colour is put back on every show.
        BG_Image.color = ViewColor;

        if (string.IsNullOrEmpty(value))
        {
            IsReward = false;
            List<int> ids = GameManager._DataMgr.GetSuperStarID();
            StarID = ids[Random.Range(0, ids.Count)];
            DescText.text = GameManager._DataMgr.GetSuperData(StarID).Desc;
            AdBtn.SetActive(true);
            DoubleBtn.SetActive(false);
            GoldText.gameObject.SetActive(false);
        }
        else
        {
            // The reward belongs to the star picked on the first show.
            IsReward = true;
            SuprerStar star = GameManager._DataMgr.GetSuperData(StarID);
            DescText.text = star.Desc;
            Money = Mathf.RoundToInt(star.Ratio * GameData.GetHouseUpgradeMoney_Basic(GameManager._DataMgr._PlayerData.HouseLevel));
            GoldText.text = "$" + GameManager.Instance.MoneyExchange(Money);
            GoldText.gameObject.SetActive(true);
            AdBtn.SetActive(false);
            DoubleBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Plays the ad; ADController hides this panel and reopens it in the reward state.
    /// </summary>
    public void OnAdClick()
    {
        if (IsClick)
            return;
        MusicController.Instance.PlayMusicEff("btn");
        if (!IsAdReady())
            return;
        IsClick = true;
        ADController.Instance.SuperStart_State_01_Collect();
    }

    /// <summary>
    /// Plays the ad that pays twice the reward.
    /// </summary>
    public void OnDoubleClick()
    {
        if (IsClick)
            return;
        MusicController.Instance.PlayMusicEff("btn");
        if (!IsAdReady())
            return;
        IsClick = true;
        ADController.Instance.SuperStart_State_02_Double_Collect(Money, GoldText);
    }

    /// <summary>
    /// An ad needs the network and a loaded ad; otherwise the warning shows, as on the other panels.
    /// </summary>
    bool IsAdReady()
    {
        if (GameManager.Instance.IsHaveNet() && ADMgr.Instance.IsReawardReadly())
            return true;
        GameManager._UiPanelManager.ShowUI(UiId.NetWarning_Dialog);
        return false;
    }

    /// <summary>
    /// Closes the panel. Closing the reward state gives the reward up, and the next star is
    /// scheduled as after a collect, because its button is already gone.
    /// </summary>
    public void OnCloseClick()
    {
        if (IsClick)
            return;
        IsClick = true;
        MusicController.Instance.PlayMusicEff("btn");
        if (IsReward)
        {
            UI_MainView.Instance.InvokSuperStar(true);
        }
        StartCoroutine(HideView());
    }

    IEnumerator HideView()
    {
        BG_Trans.DOScale(Vector3.one * 1.3f, 0.2f);
        yield return new WaitForSeconds(0.21f);
        BG_Trans.DOScale(Vector3.zero, 0.2f);
        BG_Image.DOColor(RecoedViewColor, 0.2f);
        yield return new WaitForSeconds(0.2f);
        GameManager._UiPanelManager.HideUI(id);
    }
}
