/*
 * Shows a popup offering one of four buffs for the house the player is in, then applies the buff
 * in one of two ways. OnShow receives the name of a Buff member and fills in the title,
 * description and icon. Hiring adds or extends a timed BuffState for the current house, sets the
 * matching GameData extra flag, shows the buff icon on the main view, and closes the popup with a
 * scale-and-fade animation. Watching a rewarded ad instead adds a one-off bonus to the house's
 * extra array and closes the popup at once. Both paths hide the house's buff prompt and reset the
 * main view's buff timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_BuffDrop_View : UIBase
{
    Image BG_Image;
    /// <summary>
    /// Background colour with alpha set to zero, captured once in OnInit, used as the fade-out
    /// target in HideView.
    /// </summary>
    Color RecoedViewColor;
    Transform BG_Trans;
    private Buff _OpenBuff;
    public Text TitleText;
    public Text DescText;
    public Image IconImage;

    Sprite EarningSp;
    Sprite FameSp;
    Sprite CDSP;
    Sprite SpeedSP;
    /// <summary>
    /// Guards OnHireClick against repeat taps while the close animation runs. OnShow clears it for
    /// the next showing.
    /// </summary>
    bool IsClick;
    public override void OnInit()
    {
        Color tempColor = gameObject.GetComponent<Image>().color;
        RecoedViewColor = new Color(tempColor.r, tempColor.g, tempColor.b, 0);

        EarningSp = Resources.Load<Sprite>("Prefabs/Texture/Earning");
        FameSp = Resources.Load<Sprite>("Prefabs/Texture/Fame");
        CDSP = Resources.Load<Sprite>("Prefabs/Texture/CD");
        SpeedSP = Resources.Load<Sprite>("Prefabs/Texture/Speed");

    }
    public override void OnShow(string value = null)
    {


        // The value must be the exact name of a Buff member, such as "Fame". A null value or an
        // unknown name makes Enum.Parse throw before any text is set.
        _OpenBuff = (Buff)Enum.Parse(typeof(Buff), value);

        switch (_OpenBuff)
        {
            case Buff.Earning:
                TitleText.text = "Super Chef";
                DescText.text = "+20% Earning after hiring.";
                IconImage.overrideSprite = EarningSp;
                break;
            case Buff.Fame:
                TitleText.text = "Cleaner";
                DescText.text = "+20% Fame after hiring.";
                IconImage.overrideSprite = FameSp;
                break;
            case Buff.CD:
                TitleText.text = "Senior Cashier";
                DescText.text = "-20% Car CD after hiring.";
                IconImage.overrideSprite = CDSP;
                break;
            case Buff.Speed:
                TitleText.text = "Security Chief";
                DescText.text = "+20% Car speed after hiring";
                IconImage.overrideSprite = SpeedSP;
                break;
        }
        // These are looked up on the first show and then reused. Child 0 is the panel that gets
        // scaled, and this object's own Image is the backdrop that gets faded.
        if (BG_Trans == null)
            BG_Trans = transform.GetChild(0);
        if (BG_Image == null)
            BG_Image = GetComponent<Image>();

        // HideView leaves the panel at zero scale, so it has to be restored here or a reopened
        // popup would stay invisible.
        BG_Trans.localScale = Vector3.one;
        IsClick = false;
    }

    public void OnHireClick()
    {
        if (IsClick)
            return;
        IsClick = true;
        MusicController.Instance.PlayMusicEff("btn", 1.0f, null);

        // The timed buff is registered in DataMgr.BuffList before the main view is told to show
        // its icon. The icon state is keyed by _OpenBuff, which OnShow set.
        SetBuffStateByBuffType(false);
        UI_MainView.Instance.SetBuffIconState(_OpenBuff, true);

        GameManager._HouseMgr.HideBuff();
        UI_MainView.Instance.ResetBuffTimer();

        StartCoroutine(HideView());
    }

    public void OnVideoClick()
    {


        MusicController.Instance.PlayMusicEff("btn", 1.0f, null);

        // The ad is offered only when there is a network connection and a rewarded ad is ready. In
        // every other case the network warning dialog opens and no buff is given.
        if (GameManager.Instance.IsHaveNet()&&ADMgr.Instance.IsReawardReadly())
        {
            GameManager._UiPanelManager.HideUI(UiId.NetWarning_Dialog);
            // OnVideoSuccess runs only as the ad's completion callback, so closing or failing the
            // ad grants nothing.
            ADMgr.Instance.ShowRewardAD(OnVideoSuccess);

        }
        else
        {
            GameManager._UiPanelManager.ShowUI(UiId.NetWarning_Dialog);

        }

    }
    void OnVideoSuccess()
    {


        // The ad reward goes through the IsWatchAD branch, which adds directly to the per-house
        // extra arrays and creates no BuffState timer.
        SetBuffStateByBuffType(true);

        GameManager._HouseMgr.HideBuff();

        UI_MainView.Instance.ResetBuffTimer();
        ADMgr.Instance.SendGameEven_Active_Rewardvideo("double_buff");
        // Closes without the HideView animation, so the panel keeps its scale and this path never
        // sets IsClick.
        GameManager._UiPanelManager.HideUI(this.id);
    }
    /// <summary>
    /// Dispatches on _OpenBuff, which OnShow set. With the ad, the extra for the current house
    /// grows by that stat's total multiplied by GameData.Rate, and the matching main-view readout
    /// is refreshed. Without the ad, a timed buff is added or extended and the house's extra flag
    /// is turned on.
    /// </summary>
    private void SetBuffStateByBuffType(bool IsWatchAD)
    {
        int StayHouseIndex = GameManager._HouseMgr.StayHouseIndex;
        switch (_OpenBuff)
        {
            case Buff.Earning:
                if (IsWatchAD)
                {
                    DataMgr.EarningExtraArray[StayHouseIndex] += (GameData.GetTotalEarning()) * GameData.Rate;
                    UI_MainView.Instance.UpdateEarningState();
                  
                }
                else
                {
                    AddBuffAndTime(Buff.Earning);
                    GameData.SetExtraEarning(StayHouseIndex, true);
                }
                break;
            case Buff.Fame:
                if (IsWatchAD)
                {
                    DataMgr.FameExtraArray[StayHouseIndex] += (GameData.GetTotalFame()) * GameData.Rate;
                    UI_MainView.Instance.UpdateFameState();
                   

                    // Only the Fame ad reward also calls InitSpwanTimerArray on the current
                    // house's spawn car.
                    SpawnController.Instance.GetSpawnCar(StayHouseIndex).InitSpwanTimerArray();

                }
                else
                {
                    AddBuffAndTime(Buff.Fame);
                    GameData.SetExtraFame(StayHouseIndex, true);

                }
                break;
            case Buff.CD:
                if (IsWatchAD)
                {
                    DataMgr.CDExtraArray[StayHouseIndex] += (GameData.GetTotalCD()) * GameData.Rate;
                    UI_MainView.Instance.UpdateSpeed_CD_State();


                }
                else
                {
                    AddBuffAndTime(Buff.CD);
                    GameData.SetExtraCD(StayHouseIndex, true);

                }
                break;
            case Buff.Speed:
                if (IsWatchAD)
                {
                    DataMgr.SpeedExtraArray[StayHouseIndex] += (GameData.GetTotalTraffice()) * GameData.Rate;
                    UI_MainView.Instance.UpdateTrifficState();

                }
                else
                {
                    AddBuffAndTime(Buff.Speed);
                    GameData.SetExtraSpeed(StayHouseIndex, true);

                }
                break;
        }
    }

    /// <summary>
    /// The panel grows to 1.3 times its size over 0.2 s. After a 0.21 s wait it shrinks to zero
    /// while the backdrop fades to transparent over 0.2 s. After a further 0.2 s wait, the panel
    /// manager hides the view.
    /// </summary>
    IEnumerator HideView()
    {
        BG_Trans.DOScale(Vector3.one * 1.3f, 0.2f);
        yield return new WaitForSeconds(0.21f);
        BG_Trans.DOScale(Vector3.zero, 0.2f);
        BG_Image.DOColor(RecoedViewColor, 0.2f);
        yield return new WaitForSeconds(0.2f);
        GameManager._UiPanelManager.HideUI(this.id);

    }


    /// <summary>
    /// Each house holds at most one BuffState per buff type. The first entry in DataMgr.BuffList
    /// that matches both the buff and StayHouseIndex is extended. If no entry matches, a new one is
    /// appended.
    /// </summary>
    void AddBuffAndTime(Buff _buff)
    {
        bool tempIsHaveBuff = false;
        if (DataMgr.BuffList.Count != 0)
        {


            for (int i = 0; i < DataMgr.BuffList.Count; i++)
            {
                if (DataMgr.BuffList[i]._Buff == _buff && DataMgr.BuffList[i].HouseIndex == GameManager._HouseMgr.StayHouseIndex)
                {
                    tempIsHaveBuff = true;

                    AddBuffTimer(_buff, i);

                    break;
                }
            }

            if (!tempIsHaveBuff) //没有使用状态
            {
                AddNewBuff(_buff);
            }

        }
        else
        {
            AddNewBuff(_buff);
        }
    }

    void AddNewBuff(Buff _buff)
    {
        BuffState tempBuffState = new BuffState();

        tempBuffState._Buff = _buff;

        tempBuffState.HouseIndex = GameManager._HouseMgr.StayHouseIndex;

        // A new buff starts full, with its current and maximum timer both set to
        // GParma.Instance.BuffNormalTimer.
        tempBuffState.BuffMaxTimer = tempBuffState.BuffCurTimer = GParma.Instance.BuffNormalTimer;

        DataMgr.BuffList.Add(tempBuffState);
    }
    void AddBuffTimer(Buff _buff, int Index)
    {
        DataMgr.BuffList[Index].BuffCurTimer += GParma.Instance.BuffNormalTimer;
        // The maximum is raised to the new current value so the remaining time is shown as full
        // again. For example, 30 s left with a normal timer of 60 gives a current and maximum of
        // 90.
        DataMgr.BuffList[Index].BuffMaxTimer = DataMgr.BuffList[Index].BuffCurTimer;
    }
}
