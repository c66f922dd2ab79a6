/*
 * Runs a lucky-wheel panel. A spin is paid with a free spin or one diamond, then the pointer turns
 * a random number of 45-degree slots. The slot it lands on either grants gold based on the house
 * upgrade price or adds a timed earnings multiplier. OnInit reads the four multiplier values once,
 * and OnShow prices the four gold slots and resets state each time the panel opens. IsPause is
 * true while the wheel is idle; it blocks new spins during a spin and holds a rewarded-video
 * request back until the spin ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_LucklyRound : UIBase {

    /// <summary>
    /// True while the wheel is idle; cleared when a spin starts and set again in OnPointFinished.
    /// </summary>
    bool IsPause=true;

    public Transform Pointer;
    public Transform TargetTweenTrans;
    public Text RateText;
    public Text DemondText;
    public Text GoldText_1;
    public Text GoldText_2;
    public Text GoldText_3;
    public Text GoldText_4;

    public Text RateText_1;
    public Text RateText_2;
    public Text RateText_3;
    public Text RateText_4;

    public static UI_LucklyRound Instance;
    public GameObject AD_State_Btn_01;
    public GameObject AD_State_Btn_02;

    public Text FreeAmountText;

    float rateValue1;
    float rateValue2;
    float rateValue3;
    float rateValue4;

    public Sprite _Sp1;
    public Sprite _Sp2;
    public Image PointSwitchImage;
    /// <summary>
    /// Base house upgrade cost for the current level, read in OnShow; the gold slots pay fixed
    /// fractions of it.
    /// </summary>
    int HouseLevelUpMoney;

    /// <summary>
    /// Spin length in seconds; Interv is the number of seconds between pointer sprite swaps.
    /// </summary>
    float Duration = 5f;
    float Interv = 0.2f;
    bool IsShowAD = false;

    /// <summary>
    /// Slot index 1 to 8 chosen for the current spin; OnPointFinished reads it to pick the reward.
    /// </summary>
    int rotNum;
    float timer;
    bool Whichone=false;

    float PointEndRate;
    int money;

    //动画渐消
    float durationTimer=0.6f;

    public override void OnInit()
    {
        Instance = this;
        // Multipliers come from config as strings; float.Parse throws on text it cannot parse,
        // which stops the rest of OnInit.
        rateValue1 = float.Parse(GameManager._DataMgr._LucklyRandom.addvalue1);
        RateText_1.text = string.Format("earningx{0}", System.Math.Round(rateValue1, 2));
        rateValue2 = float.Parse(GameManager._DataMgr._LucklyRandom.addvalue2);
        RateText_2.text = string.Format("earningx{0}", System.Math.Round(rateValue2, 2));
        rateValue3 = float.Parse(GameManager._DataMgr._LucklyRandom.addvalue3);
        RateText_3.text = string.Format("earningx{0}", System.Math.Round(rateValue3, 2));
        rateValue4 = float.Parse(GameManager._DataMgr._LucklyRandom.addvalue4);
        RateText_4.text = string.Format("earningx{0}", System.Math.Round(rateValue4, 2));
    }
    public override void OnShow(string value = null)
    {
        IsPause = true;
        HouseLevelUpMoney = GameData.GetHouseUpgradeMoney_Basic(GameManager._DataMgr._PlayerData.HouseLevel);
        // Integer division: with a base of 1000 the slots show 500, 333, 250 and 200, the same
        // amounts OnPointFinished later pays.
        GoldText_1.text = GameManager.Instance.MoneyExchange(HouseLevelUpMoney / 2, true);
        GoldText_2.text = GameManager.Instance.MoneyExchange(HouseLevelUpMoney / 3, true);
        GoldText_3.text = GameManager.Instance.MoneyExchange(HouseLevelUpMoney / 4, true);
        GoldText_4.text = GameManager.Instance.MoneyExchange(HouseLevelUpMoney / 5, true);
        RateText.text = string.Format("Earningx{0:N2}", System.Math.Round(UI_MainView.Instance.LucklyTotalRate, 2));
        DemondText.text = GameManager._DataMgr._PlayerData.PlayerDemond.ToString();
        // Resets the pointer to zero so each spin's target angle is measured from the start slot.
        Pointer.localEulerAngles = Vector3.zero;
        IsShowAD = false;

        UpdateFreeBtnState();
    }

    public void OnVideoClick()
    {
        MusicController.Instance.PlayMusicEff("btn");
        if (!IsShowAD)
        {
            StartCoroutine("LateShowVideo");
            // Set after starting the coroutine so repeated clicks start only one video request; it
            // is cleared on ad success, when no ad can play, or when the screen is shown again.
            IsShowAD = true;
        }
    }

    IEnumerator LateShowVideo()
    {
        // Waits for any running spin to finish so the ad never starts while the wheel turns.
        yield return new WaitUntil(() => IsPause);
        if (GameManager.Instance.IsHaveNet() && ADMgr.Instance.IsReawardReadly())
        {
            GameManager._UiPanelManager.HideUI(UiId.NetWarning_Dialog);
            ADMgr.Instance.ShowRewardAD(OnAdSuccess);
        }
        else
        {
            IsShowAD = false;
            GameManager._UiPanelManager.ShowUI(UiId.NetWarning_Dialog);
        }
    }

    void OnAdSuccess()
    {
        IsShowAD = false;
        // Sets rather than adds, so the count is 3 whatever was left before.
        GameManager._DataMgr._PlayerData.FreePointCount = 3;
        ADMgr.Instance.SendGameEven_Active_Rewardvideo("play_wheel");
        UpdateFreeBtnState();
    }

    void UpdateFreeBtnState()
    {
        FreeAmountText.text = string.Format("({0}/3)", GameManager._DataMgr._PlayerData.FreePointCount);
        // With zero or fewer free spins the ad button (Btn_01) shows; otherwise the free-spin
        // button shows.
        if (GameManager._DataMgr._PlayerData.FreePointCount <= 0)
        {
            AD_State_Btn_01.SetActive(true);
            AD_State_Btn_02.SetActive(false);
        }
        else
        {
            AD_State_Btn_01.SetActive(false);
            AD_State_Btn_02.SetActive(true);
        }
    }

    public void OnStartRoundClick_Demo(int Type)
    {
        MusicController.Instance.PlayMusicEff("btn");
        // Clicks during a spin are ignored.
        if (IsPause)
        {
            // Type 1 spends a free spin and Type 2 spends a diamond; any other value spins at no
            // cost.
            if(Type==1)
            {
                GameManager._DataMgr._PlayerData.FreePointCount--;
                UpdateFreeBtnState();
            }
            else if(Type==2)
            {
                if(GameManager._DataMgr._PlayerData.PlayerDemond<=0)
                {
                    // Returns before the spin starts, so nothing is spent and the wheel stays
                    // idle.
                    GameManager._UiPanelManager.ShowUI(UiId.NetWarning_Dialog, "NoDemond");
                    return;
                }
                ADMgr.Instance.SendGameEven_Play_Wheel(GameManager._DataMgr._PlayerData.PlayerDemond);
                GameManager._DataMgr._PlayerData.PlayerDemond--;
                UI_MainView.Instance.CheckIsShowLuckBtn();
                DemondText.text = GameManager._DataMgr._PlayerData.PlayerDemond.ToString();
            }

            float FinalAngle = 0f;
            // Random.Range with ints excludes the upper bound: 8 or 9 full turns, and slot 1 to 8.
            int RandomRounds = Random.Range(8, 10);
            rotNum = Random.Range(1, 9);
            // Example: 8 turns and slot 3 give 8*360+3*45 = 3015 degrees, negated so the pointer
            // turns clockwise; FastBeyond360 keeps the full turns instead of taking the shortest
            // path.
            FinalAngle = RandomRounds * 360 + rotNum * 45f;
            Pointer.DORotate(new Vector3(0, 0, -FinalAngle), Duration, RotateMode.FastBeyond360).OnComplete(OnPointFinished).
                OnUpdate(OnPointRoundUpdate).SetEase(Ease.InOutQuad);
            IsPause = false;
        }
    }

    void OnPointRoundUpdate()
    {
        // timer is not reset between spins, so the first sprite swap of a spin can come early.
        timer += Time.deltaTime;
        if (timer > Interv)
        {
            if (Whichone)
                PointSwitchImage.sprite = _Sp1;
            else
                PointSwitchImage.sprite = _Sp2;
            timer = 0f;
            Whichone = !Whichone;
        }
    }

    void OnPointFinished()
    {
        IsPause = true;
        MusicController.Instance.PlayMusicEff("gold");
        // Even slots pay gold at 1/2, 1/3, 1/4 and 1/5 of the base. Odd slots 1, 3, 5 and 7 grant
        // multipliers 1 to 4 and fly the matching label, taken from the fourth child of this
        // panel, toward the rate display.
        switch (rotNum)
        {
            case 2:
                money = HouseLevelUpMoney /2;
                UI_MainView.Instance.UpdateGlodeText(money);
                GameManager._UiPanelManager.ShowUI(UiId.UI_AnimaView, string.Format("{0}|Normal", money));
                break;
            case 4:
                money = HouseLevelUpMoney / 3;
                UI_MainView.Instance.UpdateGlodeText(money);
                GameManager._UiPanelManager.ShowUI(UiId.UI_AnimaView, string.Format("{0}|Normal", money));
                break;
            case 6:
                money = HouseLevelUpMoney / 4;
                UI_MainView.Instance.UpdateGlodeText(money);
                GameManager._UiPanelManager.ShowUI(UiId.UI_AnimaView, string.Format("{0}|Normal", money));
                break;
            case 8:
                money = HouseLevelUpMoney / 5;
                UI_MainView.Instance.UpdateGlodeText(money);
                GameManager._UiPanelManager.ShowUI(UiId.UI_AnimaView, string.Format("{0}|Normal", money));
                break;
            case 1:
                PointEndRate = (float)System.Math.Round(rateValue1, 2);
                AddRatePointToList(PointEndRate);
                RateMove(transform.GetChild(3).GetChild(0));
                break;
            case 3:
                PointEndRate = (float)System.Math.Round(rateValue2, 2);
                AddRatePointToList(PointEndRate);
                RateMove(transform.GetChild(3).GetChild(1));
                break;
            case 5:
                PointEndRate = (float)System.Math.Round(rateValue3, 2);
                AddRatePointToList(PointEndRate);
                RateMove(transform.GetChild(3).GetChild(2));
                break;
            case 7:
                PointEndRate = (float)System.Math.Round(rateValue4, 2);
                AddRatePointToList(PointEndRate);
                RateMove(transform.GetChild(3).GetChild(3));
                break;
        }
        // Saves after every spin, whichever reward was given.
        GameManager._DataMgr.SavePlayerData();
    }

    void AddRatePointToList(float rate)
    {
        LucklyRate _Rate = new LucklyRate();
        // Stores only the bonus part: a 1.5 multiplier becomes 0.5, lasting PointBuffTimer.
        _Rate.Rate = rate - 1f;
        _Rate.LeftTimer = GParma.Instance.PointBuffTimer;
        GParma.Instance.LucklyRateList.Add(_Rate);
        UI_MainView.Instance.UndateBuffRate(rate - 1f, 0);
    }

    void RateMove(Transform trans)
    {
        // Animates a clone so the label on the wheel stays in place. The clone sits under the same
        // parent with its first two children hidden, and is drawn last so it appears above the
        // wheel.
        Transform trans_Gift = Instantiate(trans);
        trans_Gift.transform.SetParent(trans.parent);
        trans_Gift.localPosition = trans.localPosition;
        trans_Gift.localScale = trans.localScale;
        trans_Gift.GetChild(0).gameObject.SetActive(false);
        trans_Gift.GetChild(1).gameObject.SetActive(false);
        trans_Gift.SetAsLastSibling();
        StartCoroutine(Gift_DoTweer(trans_Gift));

    }
    IEnumerator Gift_DoTweer(Transform trans)
    {
        trans.DOScale(Vector3.one * 1.35f, 0.2f);
        // Waits 0.6 - 0.25 = 0.35 s, so the 0.2 s pop-up scale finishes before the fly-off.
        yield return new WaitForSeconds(durationTimer - 0.25f);
        trans.DOMove(TargetTweenTrans.position, durationTimer).SetEase(Ease.Linear);
        // Move and shrink share the 0.6 s length, so the copy vanishes as it reaches the target;
        // only then is the rate text refreshed and the copy destroyed.
        trans.DOScale(Vector3.zero, durationTimer).SetEase(Ease.Linear).OnComplete(() =>
        {
            RateText.text = string.Format("Earning x {0:N2}", System.Math.Round(UI_MainView.Instance.LucklyTotalRate, 2));
            DestroyImmediate(trans.gameObject);
        });
    }

    public void UpdateRateText(float rate)
    {
        // Shows the current total plus the given rate without storing it.
        RateText.text = string.Format("Earning x {0}", System.Math.Round(UI_MainView.Instance.LucklyTotalRate + rate, 2));
    }

    public void OnCloseClick()
    {
        MusicController.Instance.PlayMusicEff("btn");
        GameManager._UiPanelManager.HideUI(UiId.UI_AnimaView);
        // Cancels an ad request still waiting for the spin to end; IsShowAD stays set until OnShow
        // resets it.
        StopCoroutine("LateShowVideo");
        // id is inherited from UIBase and names this panel.
        GameManager._UiPanelManager.HideUI(id);
    }
}
