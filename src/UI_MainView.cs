using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main screen: gold, player level and exp, the stats and upgrades of the house in view, the
/// left-side buttons, buffs, earning bonuses and the super star button. Nothing runs in Update until
/// the houses are set up.
/// </summary>
public class UI_MainView : MonoBehaviour
{
    public static UI_MainView Instance;

    public Text GoldText;
    public Text LevelText;
    public Text ExpText;
    public Text HouseNameText;
    /// <summary>
    /// The house profit text; UI_HouseProfit.MainViewProfitText points at the same Text.
    /// </summary>
    public Text ProfitText;
    public Text EarningText;
    public Text FameText;
    public Text CDText;
    public Text TrafficText;
    public Text HouseCostText;
    public Text EarningCostText;
    /// <summary>
    /// The earning multiplier from the wheel and the gold car.
    /// </summary>
    public Text RateText;
    public Image ExpImage;

    public Button HouseLevelUpBtn;
    public Button EarningLevelUpBtn;
    public Button TimeLevelUpBtn;

    public GameObject MaxTimeLevelGo;
    public GameObject AchimentRedBtn;
    public GameObject AchimentBtn;
    public GameObject LuckBtn;
    public GameObject LuckRedGo;
    public GameObject OfflineBtn;
    /// <summary>
    /// The profit button, shown for a complete house.
    /// </summary>
    public GameObject ProfitBG;
    public GameObject SuperStarBtn;
    public GameObject SuperStarCarGo;
    /// <summary>
    /// One icon per buff, at index (int)buff - 1.
    /// </summary>
    public GameObject[] BuffIconArray;
    /// <summary>
    /// Where the icons of new cars and dishes fly to.
    /// </summary>
    public Transform IconTarget;

    /// <summary>
    /// Interstitial credit, 0 or 1: a rewarded ad raises it and skips the next interstitial.
    /// </summary>
    [HideInInspector]
    public int Ad_InterCount;
    /// <summary>
    /// Index of the house shown in the main view.
    /// </summary>
    public int StayHouse;
    public bool IsTimeLevelMax;
    /// <summary>
    /// The wheel's multiplier in force: 1 plus the running wheel bonuses, each stored as its multiplier minus 1.
    /// </summary>
    public float LucklyTotalRate = 1f;

    /// <summary>
    /// Exp of the current level; it grows one per second of play.
    /// </summary>
    private float CurExp;
    private int NeedExp;
    /// <summary>
    /// SetPlayerExp writes only after GetPlayerExp has loaded the saved exp, so the saves DataMgr
    /// makes while loading keep the loaded value.
    /// </summary>
    private bool IsExpLoaded;
    private bool IsLevelUpBtnShown;
    private float SecondTimer;
    private float BuffDropTimer;
    private float GoldCarRate;
    private float SuperStarTimer;
    private bool IsSuperStarWaiting;
    private bool IsProfitBGHide;
    private bool RecordProfitBGState;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        ResetBuffTimer();
        InvokSuperStar(false);
        UpdateRateText();
    }

    private void Update()
    {
        if (!GameManager._HouseMgr.IsSetUpHouseFinish)
            return;

        UpdatePlayerExp();
        UpdateLucklyRate();
        UpdateGoldCarTimer();
        UpdateBuffDrop();
        UpdateBuffList();
        UpdateSuperStarTimer();

        SecondTimer += Time.deltaTime;
        if (SecondTimer >= 1f)
        {
            SecondTimer -= 1f;
            UpdateTimeLevel();
            AchimentRedBtn.SetActive(DataMgr.PlayerClickFoodList.Count > 0 || DataMgr.PlayerClickCarList.Count > 0);
        }
    }

    #region Gold and upgrades

    /// <summary>
    /// Adds a signed amount to the player's gold (never below 0; spending also counts into
    /// CoinSpend), shows it and refreshes the upgrade buttons.
    /// </summary>
    public void UpdateGlodeText(int money)
    {
        PlayerData data = GameManager._DataMgr._PlayerData;
        if (money >= 0)
        {
            data.PlayerGolde += (ulong)money;
        }
        else
        {
            ulong spend = (ulong)(-(long)money);
            data.PlayerGolde = spend >= data.PlayerGolde ? 0 : data.PlayerGolde - spend;
            GameManager._DataMgr._AddPlayerData.CoinSpend += -money;
        }
        GoldText.text = GameManager.Instance.MoneyExchange(data.PlayerGolde, true);
        CheckBottomBtnStaTe();
    }

    /// <summary>
    /// Enables the house and earning upgrade buttons when they are affordable and not at their cap,
    /// and shows their costs.
    /// </summary>
    public void CheckBottomBtnStaTe()
    {
        PlayerData data = GameManager._DataMgr._PlayerData;

        int houseCost = GameData.GetHouseUpgradeMoney_Basic(data.HouseLevel);
        bool isHouseMax = data.HouseLevel >= GameManager._HouseMgr.HouseCount * 10;
        HouseLevelUpBtn.interactable = !isHouseMax && data.PlayerGolde >= (ulong)houseCost;
        HouseCostText.text = isHouseMax ? "MAX" : GameManager.Instance.MoneyExchange(houseCost, true);

        int earningCost = GameData.GetHouseUpgrade1_Property(StayHouse, (int)TaskKey.HouseLevel);
        bool isEarningMax = IsEarningLevelMax(StayHouse);
        EarningLevelUpBtn.interactable = !isEarningMax && data.PlayerGolde >= (ulong)earningCost;
        EarningCostText.text = isEarningMax ? "MAX" : GameManager.Instance.MoneyExchange(earningCost, true);
    }

    /// <summary>
    /// The earning level runs over the rows of the house's table, which has MaxSpeLevel + 2 rows.
    /// </summary>
    private bool IsEarningLevelMax(int houseIndex)
    {
        return DataMgr.HouseCarRewardLevel[houseIndex] >= GParma.MaxSpeLevel[houseIndex] + 1;
    }

    /// <summary>
    /// House upgrade button (also pressed by the tutorial): pays the cost, raises the house level,
    /// adds the dishes that level unlocks and saves.
    /// </summary>
    public void OnHouseLevelUpClick()
    {
        PlayerData data = GameManager._DataMgr._PlayerData;
        int cost = GameData.GetHouseUpgradeMoney_Basic(data.HouseLevel);
        if (data.PlayerGolde < (ulong)cost || data.HouseLevel >= GameManager._HouseMgr.HouseCount * 10)
            return;

        MusicController.Instance.PlayMusicEff("btn");
        UpdateGlodeText(-cost);
        data.HouseLevel++;
        GameManager._HouseMgr.OnHouseLevelUp(data.HouseLevel);
        UnlockFoodByHouseLevel(data.HouseLevel);

        UpdateHouseName(StayHouse, false);
        GameManager._DataMgr.SavePlayerData();
    }

    /// <summary>
    /// Adds every dish that opens at this house level and shows it. A level that opens the new-house
    /// dialog (21, 31, ...) shows the dish after that dialog closes.
    /// </summary>
    private void UnlockFoodByHouseLevel(int houseLevel)
    {
        foreach (KeyValuePair<int, FoodData> item in GameManager._DataMgr.GetFoodData())
        {
            FoodData food = item.Value;
            if (food.openlevel != houseLevel || DataMgr.IsPlayerHaveThisFood(food.ID))
                continue;

            DataMgr.PlayerHaveFoodList.Add(new PlayerFoodSaveData(food.ID, food.price, food.houseOwned));
            DataMgr.PlayerClickFoodList.Add(food.ID);
            AchimentRedBtn.SetActive(true);

            string id = food.ID.ToString();
            if (houseLevel > 10 && (houseLevel - 1) % 10 == 0)
            {
                GParma.Instance.ShowFoodAction = () => GameManager._UiPanelManager.ShowUI(UiId.Food_View, id);
            }
            else
            {
                GameManager._UiPanelManager.ShowUI(UiId.Food_View, id);
            }
        }
    }

    /// <summary>
    /// Earning upgrade button: pays the cost and raises the earning level of the house in view.
    /// </summary>
    public void OnEarningLevelUpClick()
    {
        int house = StayHouse;
        int cost = GameData.GetHouseUpgrade1_Property(house, (int)TaskKey.HouseLevel);
        if (GameManager._DataMgr._PlayerData.PlayerGolde < (ulong)cost || IsEarningLevelMax(house))
            return;

        MusicController.Instance.PlayMusicEff("btn");
        UpdateGlodeText(-cost);
        DataMgr.HouseCarRewardLevel[house]++;
        UpdateEarningState();
        CheckBottomBtnStaTe();
        GameManager._DataMgr.SavePlayerData();
    }

    #endregion

    #region Player level

    /// <summary>
    /// Grows the exp by the frame time up to the level's need, and shows the level-up button once
    /// when it is full.
    /// </summary>
    private void UpdatePlayerExp()
    {
        if (IsTimeLevelMax)
            return;

        CurExp += Time.deltaTime;
        if (CurExp >= NeedExp)
        {
            CurExp = NeedExp;
            if (!IsLevelUpBtnShown)
            {
                IsLevelUpBtnShown = true;
                TimeLevelUpBtn.gameObject.SetActive(true);
                UpdateTimeLevel();
            }
        }
    }

    /// <summary>
    /// Writes the live exp into the player data (DataMgr calls it before each save).
    /// </summary>
    public void SetPlayerExp()
    {
        if (IsExpLoaded)
        {
            GameManager._DataMgr._PlayerData.PlayerExp = CurExp;
        }
    }

    /// <summary>
    /// Reloads the exp and the need of the current level; at the level cap (HouseCount * 10) exp
    /// stops and the max marker shows.
    /// </summary>
    public void GetPlayerExp()
    {
        PlayerData data = GameManager._DataMgr._PlayerData;
        NeedExp = GameManager._DataMgr.GetPlayerExpData().Game_level;
        CurExp = Mathf.Min(data.PlayerExp, NeedExp);
        IsExpLoaded = true;

        IsTimeLevelMax = data.PlayerLevel >= GameManager._HouseMgr.HouseCount * 10;
        MaxTimeLevelGo.SetActive(IsTimeLevelMax);
    }

    /// <summary>
    /// Shows the player level, the exp against its need and the exp bar.
    /// </summary>
    public void UpdateTimeLevel()
    {
        LevelText.text = string.Format("LV{0}", GameManager._DataMgr._PlayerData.PlayerLevel);
        ExpText.text = string.Format("{0}/{1}", Mathf.FloorToInt(CurExp), NeedExp);
        ExpImage.fillAmount = CurExp / NeedExp;
    }

    /// <summary>
    /// Lets the level-up button show again once the next level's exp is full.
    /// </summary>
    public void ResetLevelUpBtn()
    {
        IsLevelUpBtnShown = false;
    }

    /// <summary>
    /// Level-up button: once a day, a player who has not rated yet gets the share dialog first (it
    /// reopens the level-up view when it closes); otherwise the level-up view opens.
    /// </summary>
    public void OnTimeLevelUpClick()
    {
        MusicController.Instance.PlayMusicEff("btn");
        PlayerData data = GameManager._DataMgr._PlayerData;
        if (data.IsShare == 0 && data.IsTodayShowShare == 0)
        {
            data.IsTodayShowShare = 1;
            GameManager._UiPanelManager.ShowUI(UiId.Share_Dialog, "LevelUp");
        }
        else
        {
            GameManager._UiPanelManager.ShowUI(UiId.Player_Level_up_View);
        }
    }

    public IEnumerator LaterShowPlayerLevelUpView(float delay)
    {
        yield return new WaitForSeconds(delay);
        GameManager._UiPanelManager.ShowUI(UiId.Player_Level_up_View);
    }

    /// <summary>
    /// After a level-up: a level that unlocks a feature shows the arrow hint.
    /// </summary>
    public void CheckShowArrow()
    {
        if (GameManager._DataMgr.GetPlayerUnLockData(GameManager._DataMgr._PlayerData.PlayerLevel) > 0)
        {
            GameManager._UiPanelManager.ShowUI(UiId.Arrow_View);
        }
    }

    #endregion

    #region House in view

    public void UpdateEarningState()
    {
        EarningText.text = GameManager.Instance.MoneyExchange(GameData.GetTotalEarning(), true);
    }

    public void UpdateFameState()
    {
        FameText.text = string.Format("{0:0.0}", GameData.GetTotalFame());
    }

    public void UpdateSpeed_CD_State()
    {
        CDText.text = string.Format("{0:0.0}s", GameData.GetTotalCD());
    }

    public void UpdateTrifficState()
    {
        TrafficText.text = string.Format("{0:0.0}", GameData.GetTotalTraffice());
    }

    /// <summary>
    /// The house in view changed (or was upgraded): its name, profit, profit button, stats, upgrade
    /// buttons and the left buttons. IsAnima pulses the name.
    /// </summary>
    public void UpdateHouseName(int houseIndex, bool IsAnima)
    {
        StayHouse = houseIndex;
        HouseNameText.text = GameManager._DataMgr.GetHouseName(houseIndex + 1);
        ProfitText.text = "$" + GameManager.Instance.MoneyExchange(GameManager._DataMgr.HouseProfit[houseIndex]);

        // Same rule as Car uses for profit: only a complete house earns it.
        bool isComplete = GameManager._DataMgr._PlayerData.HouseLevel >= (houseIndex + 1) * 10;
        if (IsProfitBGHide)
        {
            RecordProfitBGState = isComplete;
        }
        else
        {
            ProfitBG.SetActive(isComplete);
        }

        UpdateEarningState();
        UpdateFameState();
        UpdateSpeed_CD_State();
        UpdateTrifficState();
        CheckBottomBtnStaTe();
        CheckLeftBtnState();

        if (IsAnima)
        {
            StartCoroutine(HouseNameDoScale());
        }
    }

    IEnumerator HouseNameDoScale()
    {
        HouseNameText.transform.DOScale(Vector3.one * 1.2f, 0.15f);
        yield return new WaitForSeconds(0.15f);
        HouseNameText.transform.DOScale(Vector3.one, 0.15f);
    }

    /// <summary>
    /// Shows the profit of the house in view after it changed.
    /// </summary>
    public void UpdateProfitMoney(int houseIndex, int money)
    {
        if (houseIndex == StayHouse)
        {
            ProfitText.text = "$" + GameManager.Instance.MoneyExchange(GameManager._DataMgr.HouseProfit[houseIndex]);
        }
    }

    /// <summary>
    /// Remembers whether the profit button is shown and hides it while the level-up view is open.
    /// </summary>
    public void GetIsProfitBGEnable()
    {
        if (!IsProfitBGHide)
        {
            RecordProfitBGState = ProfitBG.activeSelf;
            IsProfitBGHide = true;
        }
        ProfitBG.SetActive(false);
    }

    /// <summary>
    /// Restores the profit button hidden by GetIsProfitBGEnable.
    /// </summary>
    public void SetProfitBGEnable()
    {
        IsProfitBGHide = false;
        ProfitBG.SetActive(RecordProfitBGState);
    }

    #endregion

    #region Earning bonuses

    /// <summary>
    /// Multiplier on every car payout: the wheel's multiplier plus the gold car's rate while it
    /// runs.
    /// </summary>
    public float GetPointRate()
    {
        float rate = LucklyTotalRate;
        if (SpawnMgr.GoldCarContinusTimes > 0)
        {
            rate += GoldCarRate;
        }
        return rate;
    }

    /// <summary>
    /// kind 0: a wheel bonus (multiplier minus 1) is added to LucklyTotalRate; kind 2: sets the
    /// gold car's rate.
    /// </summary>
    public void UndateBuffRate(float rate, int kind)
    {
        if (kind == 0)
        {
            LucklyTotalRate += rate;
        }
        else if (kind == 2)
        {
            GoldCarRate = rate;
        }
        UpdateRateText();
    }

    private void UpdateRateText()
    {
        RateText.text = string.Format("x{0:0.##}", GetPointRate());
    }

    /// <summary>
    /// Counts down each wheel bonus and takes it off the total when it runs out.
    /// </summary>
    private void UpdateLucklyRate()
    {
        List<LucklyRate> list = GParma.Instance.LucklyRateList;
        for (int i = list.Count - 1; i >= 0; i--)
        {
            list[i].LeftTimer -= Time.deltaTime;
            if (list[i].LeftTimer <= 0)
            {
                LucklyTotalRate -= list[i].Rate;
                list.RemoveAt(i);
                UpdateRateText();
            }
        }
    }

    /// <summary>
    /// Counts down the gold car bonus; at the end its rate, click flag and particles are cleared.
    /// </summary>
    private void UpdateGoldCarTimer()
    {
        if (SpawnMgr.GoldCarContinusTimes <= 0)
            return;

        SpawnMgr.GoldCarContinusTimes -= Time.deltaTime;
        if (SpawnMgr.GoldCarContinusTimes <= 0)
        {
            SpawnMgr.GoldCarContinusTimes = 0;
            GoldCarRate = 0;
            SpawnMgr.IsGoldCarClick = false;
            GameManager._HouseMgr.StopHouseWithGoldCar_Particle();
            UpdateRateText();
        }
    }

    #endregion

    #region Buffs

    /// <summary>
    /// Restarts the countdown to the next buff drop on the last house.
    /// </summary>
    public void ResetBuffTimer()
    {
        BuffDropTimer = GParma.Instance.BuffCDTimer;
    }

    /// <summary>
    /// While the last house has no buff marker and no buff panel is open, counts down and then puts a
    /// random buff on it.
    /// </summary>
    private void UpdateBuffDrop()
    {
        int last = GameManager._HouseMgr.LastHouseIndex;
        if (GameManager._HouseMgr.HouseTrans[last]._BuffState != Buff.Null || GameManager._UiPanelManager.IsShowUI(UiId.BuffDrop_View))
            return;

        BuffDropTimer -= Time.deltaTime;
        if (BuffDropTimer <= 0)
        {
            Buff buff = (Buff)Random.Range((int)Buff.Earning, (int)Buff.Speed + 1);
            GameManager._HouseMgr.SetBuffActive(buff, last);
            ResetBuffTimer();
        }
    }

    public void SetBuffIconState(Buff buff, bool on)
    {
        BuffIconArray[(int)buff - 1].SetActive(on);
    }

    /// <summary>
    /// Counts down the hired buffs; an expired one is removed, its effect switched off, and its
    /// icon hidden when no other house has that buff.
    /// </summary>
    private void UpdateBuffList()
    {
        for (int i = DataMgr.BuffList.Count - 1; i >= 0; i--)
        {
            BuffState state = DataMgr.BuffList[i];
            state.BuffCurTimer -= Time.deltaTime;
            if (state.BuffCurTimer > 0)
                continue;

            // Removed first, so the totals refreshed below no longer count it.
            DataMgr.BuffList.RemoveAt(i);
            switch (state._Buff)
            {
                case Buff.Earning:
                    GameData.SetExtraEarning(state.HouseIndex, false);
                    break;
                case Buff.Fame:
                    GameData.SetExtraFame(state.HouseIndex, false);
                    break;
                case Buff.CD:
                    GameData.SetExtraCD(state.HouseIndex, false);
                    break;
                case Buff.Speed:
                    GameData.SetExtraSpeed(state.HouseIndex, false);
                    break;
            }

            bool isOtherLeft = false;
            for (int j = 0; j < DataMgr.BuffList.Count; j++)
            {
                if (DataMgr.BuffList[j]._Buff == state._Buff)
                {
                    isOtherLeft = true;
                    break;
                }
            }
            if (!isOtherLeft)
            {
                SetBuffIconState(state._Buff, false);
            }
        }
    }

    #endregion

    #region Super star

    /// <summary>
    /// Schedules the super star button: it shows after 60 s, or 180 s after a reward was collected.
    /// </summary>
    public void InvokSuperStar(bool IsCollect)
    {
        SuperStarTimer = IsCollect ? 180f : 60f;
        IsSuperStarWaiting = true;
    }

    /// <summary>
    /// Shows the super star button when its wait is over and a star is unlocked; with none unlocked
    /// it waits another 60 s.
    /// </summary>
    private void UpdateSuperStarTimer()
    {
        if (!IsSuperStarWaiting)
            return;

        SuperStarTimer -= Time.deltaTime;
        if (SuperStarTimer <= 0)
        {
            IsSuperStarWaiting = false;
            if (GameManager._DataMgr.GetSuperStarID().Count > 0)
            {
                SuperStarBtn.SetActive(true);
            }
            else
            {
                InvokSuperStar(false);
            }
        }
    }

    public void CancleShowSuperStarBtn()
    {
        SuperStarBtn.SetActive(false);
    }

    public void OnSuperStarClick()
    {
        MusicController.Instance.PlayMusicEff("btn");
        GameManager._UiPanelManager.ShowUI(UiId.Super_star_Dialog);
    }

    /// <summary>
    /// Opens the super star panel in its reward state (after the state-01 ad).
    /// </summary>
    public void ReOpenSuperStatPanel()
    {
        GameManager._UiPanelManager.ShowUI(UiId.Super_star_Dialog, "Reward");
    }

    /// <summary>
    /// Shows the star's car arriving for 3 seconds.
    /// </summary>
    public void ShowSuperStarCar()
    {
        SuperStarCarGo.SetActive(true);
        StartCoroutine(HideSuperStarCar());
    }

    IEnumerator HideSuperStarCar()
    {
        yield return new WaitForSeconds(3f);
        SuperStarCarGo.SetActive(false);
    }

    #endregion

    #region Left buttons

    /// <summary>
    /// Shows the achievement, wheel and offline buttons from the house level thresholds.
    /// </summary>
    private void CheckLeftBtnState()
    {
        int houseLevel = GameManager._DataMgr._PlayerData.HouseLevel;
        LucklyRandom open = GameManager._DataMgr._LucklyRandom;
        SetLeftBtnState(AchimentBtn, houseLevel >= open.AchievementOpen, 0);
        SetLeftBtnState(LuckBtn, houseLevel >= open.DoubleOpen, 1);
        SetLeftBtnState(OfflineBtn, houseLevel >= open.ManagerOpen, 2);
    }

    /// <summary>
    /// The first time a left button opens, its bit in LeftBtnGuidState is set and its notice shows.
    /// </summary>
    private void SetLeftBtnState(GameObject btn, bool isOpen, int index)
    {
        btn.SetActive(isOpen);
        PlayerData data = GameManager._DataMgr._PlayerData;
        if (isOpen && (data.LeftBtnGuidState & (1 << index)) == 0)
        {
            data.LeftBtnGuidState |= 1 << index;
            GameManager._UiPanelManager.ShowUI(UiId.LeftBtsNotice_View, index.ToString());
        }
    }

    /// <summary>
    /// Re-checks the wheel button and shows its badge while there are diamonds or free spins
    /// (called after every diamond change).
    /// </summary>
    public void CheckIsShowLuckBtn()
    {
        PlayerData data = GameManager._DataMgr._PlayerData;
        SetLeftBtnState(LuckBtn, data.HouseLevel >= GameManager._DataMgr._LucklyRandom.DoubleOpen, 1);
        LuckRedGo.SetActive(data.PlayerDemond > 0 || data.FreePointCount > 0);
    }

    #endregion

    #region Panel buttons

    public void OnAchimentClick()
    {
        MusicController.Instance.PlayMusicEff("btn");
        GameManager._UiPanelManager.ShowUI(UiId.AchMent_View);
    }

    public void OnLuckClick()
    {
        MusicController.Instance.PlayMusicEff("btn");
        GameManager._UiPanelManager.ShowUI(UiId.LucklyRound_View);
    }

    public void OnProfitClick()
    {
        MusicController.Instance.PlayMusicEff("btn");
        GameManager._UiPanelManager.ShowUI(UiId.HouseProfit_View, StayHouse.ToString());
    }

    public void OnOfflineClick()
    {
        MusicController.Instance.PlayMusicEff("btn");
        GameManager._UiPanelManager.ShowUI(UiId.OffLineEx_View);
    }

    public void OnSettingClick()
    {
        MusicController.Instance.PlayMusicEff("btn");
        GameManager._UiPanelManager.ShowUI(UiId.Setting_Dialog);
    }

    public void OnShareClick()
    {
        MusicController.Instance.PlayMusicEff("btn");
        GameManager._UiPanelManager.ShowUI(UiId.Share_Dialog);
    }

    #endregion

    /// <summary>
    /// Flies a copy of a popup's icon to IconTarget, shrinking it, then removes the copy. Run on the
    /// main view so it outlives the popup.
    /// </summary>
    public IEnumerator NewCarOrFood_Icon_DoMove(Transform icon, Sprite sprite)
    {
        GameObject clone = Instantiate(icon.gameObject, transform);
        clone.transform.position = icon.position;
        clone.GetComponent<Image>().overrideSprite = sprite;
        clone.transform.DOMove(IconTarget.position, 0.6f);
        clone.transform.DOScale(Vector3.one * 0.3f, 0.6f);
        yield return new WaitForSeconds(0.6f);
        Destroy(clone);
    }
}
