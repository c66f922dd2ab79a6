/*
 * Checks start-up and persistence: a fresh save, a save-and-restart round trip, saves from an
 * older SBVersion, offline earnings taken from LastLoginTime or a pause, and the GMTools buttons.
 * Tests write PlayerPrefs and then call Boot.Start or Boot.Restart on a save folder, so whatever
 * is saved just before a start is what that start reads. Results are read from Boot.Player, the
 * static DataMgr lists and the saved prefs.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>New game, save and reload, offline earnings, developer tools.</summary>
public class StartTests
{
    [Fact]
    public void NewGameStartsAtTheFirstHouseWithTheTutorial()
    {
        string save = Boot.NewGame();
        DataMgr d = GameManager._DataMgr;
        // All eight data tables must be ready after a new game.
        Assert.True(d.IsPlayerDataReady && d.IsPlayExpDataReady && d.IsHouseDescDataReady && d.IsSuperStarDataReady
            && d.IsHouseAnimDataReady && d.IsLuckRandomReady && d.IsReadFoodDataReady && d.IsReadCarDataReady);
        Assert.True(GameManager._HouseMgr.HouseTrans[0].gameObject.activeSelf);
        Assert.False(GameManager._HouseMgr.HouseTrans[1].gameObject.activeSelf);
        Assert.Equal("$600", UI_MainView.Instance.GoldText.text);
        Assert.Equal("LV1", UI_MainView.Instance.LevelText.text);
        Assert.Equal(d.GetHouseName(1), UI_MainView.Instance.HouseNameText.text);
        Assert.True(Guid.Instane.Guid_01.gameObject.activeInHierarchy);
        // The new save records SBVersion 301 in the PlayerPrefs.json file in its folder.
        Assert.Contains("\"SBVersion\": 301", File.ReadAllText(Path.Combine(save, "PlayerPrefs.json")));
        Boot.NoErrors();
    }

    [Fact]
    public void ProgressComesBackAfterARestart()
    {
        string save = Boot.Game(12, 5000);
        PlayerData p = Boot.Player;
        // These changes are made in memory; only SavePlayerData, called before the restart,
        // persists them.
        p.PlayerLevel = 3;
        p.PlayerDemond = 4;
        DataMgr.HouseCarRewardLevel[1] = 2;
        DataMgr.EarningExtraArray[0] = 1.5f;
        DataMgr.PlayerHaveFoodList.Add(new PlayerFoodSaveData(2, 10.5f, 1));
        DataMgr.PlayerClickFoodList.Add(2);
        DataMgr.PlayerHaveCarList.Add(101);
        DataMgr.PlayerClickCarList.Add(101);
        GameManager._DataMgr.HouseProfit[1] = 77;
        DataMgr.OfflineStarArray[1] = 1.5f;
        GameManager._DataMgr.SavePlayerData();

        Boot.Restart(save);
        p = Boot.Player;
        Assert.Equal(5000ul, p.PlayerGolde);
        Assert.Equal(3, p.PlayerLevel);
        Assert.Equal(12, p.HouseLevel);
        Assert.Equal(4, p.PlayerDemond);
        Assert.Equal(2, DataMgr.HouseCarRewardLevel[1]);
        Assert.Equal(1.5f, DataMgr.EarningExtraArray[0]);
        PlayerFoodSaveData food = Assert.Single(DataMgr.PlayerHaveFoodList);
        // The food keeps level 1 from the constructor and the income and owning house passed to
        // it.
        Assert.Equal((2, 1, 10.5f, 1), (food.FoodID, food.FoodLevel, food.FoodIncreaseMoney, food.OwnHouse));
        Assert.Equal(new[] { 2 }, DataMgr.PlayerClickFoodList);
        Assert.Equal(new[] { 101 }, DataMgr.PlayerHaveCarList);
        Assert.Equal(new[] { 101 }, DataMgr.PlayerClickCarList);
        Assert.Equal(77, GameManager._DataMgr.HouseProfit[1]);
        Assert.Equal(1.5f, DataMgr.OfflineStarArray[1]);
        Assert.True(GameManager._HouseMgr.HouseTrans[1].gameObject.activeSelf);
        Boot.NoErrors();
    }

    [Fact]
    public void AnOlderSaveKeepsOnlyTheCopiedValuesAndOldFoodIdsAreConverted()
    {
        // From a version 300 save, level, gold (stored as a string), house level and diamonds
        // carry over, but the HaveCarID list does not.
        string save = Boot.Folder();
        PlayerPrefs.SetInt("SBVersion", 300);
        PlayerPrefs.SetInt("PlayerLevel", 5);
        PlayerPrefs.SetString("PlayerGolde", "999");
        PlayerPrefs.SetInt("HouseLevel", 3);
        PlayerPrefs.SetInt("PlayerDemond", 2);
        PlayerPrefs.SetString("HaveCarID", "101_");
        PlayerPrefs.Save();
        Boot.Start(save);
        Assert.Equal((5, 999ul, 3, 2), (Boot.Player.PlayerLevel, Boot.Player.PlayerGolde, Boot.Player.HouseLevel, Boot.Player.PlayerDemond));
        Assert.Empty(DataMgr.PlayerHaveCarList);

        save = Boot.Folder();
        // In a version 301 save, the underscore-separated HaveFoodID "1_4_" is converted to food
        // records at level 1, with the table's price and houseOwned. The old key is then deleted.
        PlayerPrefs.SetInt("SBVersion", 301);
        PlayerPrefs.SetString("HaveFoodID", "1_4_");
        PlayerPrefs.Save();
        Boot.Start(save);
        Assert.Equal(new[] { 1, 4 }, DataMgr.PlayerHaveFoodList.ConvertAll(f => f.FoodID));
        FoodData four = GameManager._DataMgr.GetFoodDataByID(4);
        Assert.Equal((four.price, four.houseOwned, 1), (DataMgr.PlayerHaveFoodList[1].FoodIncreaseMoney, DataMgr.PlayerHaveFoodList[1].OwnHouse, DataMgr.PlayerHaveFoodList[1].FoodLevel));
        Assert.False(PlayerPrefs.HasKey("HaveFoodID"));
    }

    static void SetAway(string save, double minutes)
    {
        // Writes the login time as local year_month_day_hour_minute_second, shifted back by the
        // given minutes. The start that follows then sees an absence of that length.
        DateTime t = DateTime.Now.AddMinutes(-minutes);
        PlayerPrefs.SetString("LastLoginTime", string.Format("{0}_{1}_{2}_{3}_{4}_{5}", t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second));
        PlayerPrefs.Save();
        Boot.Start(save);
    }

    [Fact]
    public void AnAbsenceOfThirtyMinutesPaysOfflineEarnings()
    {
        string save = Boot.Game(1, 600);
        SetAway(save, 30);
        Assert.True(Boot.Showing(UiId.Offline_Dialog));
        // Thirty minutes is 1800 s. Offline time is at least that, and player exp also ends near
        // 1800.
        Assert.True(GameManager._DataMgr.PlayerOffNetTime >= 1800);
        Assert.InRange(Boot.Player.PlayerExp, 1799f, 1801f);
        UI_OffineDialog dialog = Boot.Panel<UI_OffineDialog>(UiId.Offline_Dialog);
        // The offered amount is parsed from the dialog after stripping the '$'.
        int money = int.Parse(dialog.MoneyText.text.TrimStart('$'));
        Assert.True(money > 0);
        Boot.Click(dialog.CollectButton);
        Assert.Equal(600ul + (ulong)money, Boot.Player.PlayerGolde);
        Engine.Run(1);
        Assert.False(Boot.Showing(UiId.Offline_Dialog));
        Assert.True(Boot.Showing(UiId.UI_AnimaView));

        // A second 30-minute absence offers the same amount, so the online double is expected to
        // add exactly twice it.
        SetAway(save, 30);
        dialog = Boot.Panel<UI_OffineDialog>(UiId.Offline_Dialog);
        ulong gold = Boot.Player.PlayerGolde;
        Application.internetReachability = NetworkReachability.NotReachable;
        Boot.Click(dialog.DoubleCollectButton);
        Assert.Equal("Ad Is Loading", Boot.Panel<UI_NetWarning>(UiId.NetWarning_Dialog).WaringText.text);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Boot.Click(dialog.DoubleCollectButton);
        Engine.Run(0.1f);
        // Collect tapped while the dialog hides pays nothing more.
        Boot.Click(dialog.CollectButton);
        Engine.Run(1);
        Assert.Equal(gold + 2ul * (ulong)money, Boot.Player.PlayerGolde);
        Boot.NoErrors();
    }

    [Fact]
    public void ALongAbsencePaysTwoHoursPlusTheBoughtHours()
    {
        string save = Boot.Game(1, 600);
        PlayerPrefs.SetInt("PlayerHaveOfflineTime", 3600);
        // 250 minutes away is 15000 s, but only 10800 is paid: 7200 plus the 3600 bought. The
        // bought hours are reset to 0.
        SetAway(save, 250);
        Assert.Equal((10800, 0), (GameManager._DataMgr.PlayerOffNetTime, Boot.Player.PlayerHaveOfflineTime));
        Boot.NoErrors();
    }

    [Fact]
    public void ShortAbsencesPayNothingAndAPauseIsTimedLikeAnAbsence()
    {
        string save = Boot.Game(1, 600);
        // Two minutes away shows no dialog.
        SetAway(save, 2);
        Assert.False(Boot.Showing(UiId.Offline_Dialog));

        // A 60 s pause shows nothing. A 20-minute pause shows the dialog with exactly 1200 s.
        Engine.Pause(60);
        Assert.False(Boot.Showing(UiId.Offline_Dialog));
        Engine.Pause(20 * 60);
        Assert.True(Boot.Showing(UiId.Offline_Dialog));
        Assert.Equal(1200, GameManager._DataMgr.PlayerOffNetTime);
        Boot.NoErrors();
    }

    [Fact]
    public void DeveloperToolsChangeLevelsGoldAndResetTheGame()
    {
        string save = Boot.Game(1, 600);
        Transform tools = GameObject.FindGameObjectWithTag("UIRoot").transform.Find("GMTools");
        // Each InfiGole tap adds 1,500,000,000: 600 + 2 × 1,500,000,000 = 3,000,000,600.
        Boot.Click(Boot.Button(tools, "InfiGole"));
        Boot.Click(Boot.Button(tools, "InfiGole"));
        Assert.Equal(3000000600ul, Boot.Player.PlayerGolde);
        // +10 and +1 give level 12. Two -10 taps give 2 and then 1, so the level does not go below
        // 1.
        Boot.Click(Boot.Button(tools, "Add_10_TimeLevel"));
        Boot.Click(Boot.Button(tools, "Add_1_TimeLevel"));
        Assert.Equal(12, Boot.Player.PlayerLevel);
        Boot.Click(Boot.Button(tools, "M_10_TimeLevel"));
        Boot.Click(Boot.Button(tools, "M_10_TimeLevel"));
        Assert.Equal(1, Boot.Player.PlayerLevel);
        Boot.Click(Boot.Button(tools, "Add_1_HouseLevel"));
        Assert.Equal(2, Boot.Player.HouseLevel);

        // Gold above int.MaxValue is saved and read back.
        Boot.Restart(save);
        Assert.Equal(3000000600ul - 200ul, Boot.Player.PlayerGolde);

        // The restart builds new objects, so the tools are looked up again.
        tools = GameObject.FindGameObjectWithTag("UIRoot").transform.Find("GMTools");
        Boot.Click(Boot.Button(tools, "ResetPlayerData"));
        Engine.Step();
        // Waits up to 5 s for house setup. The reset then shows 600 gold, house and level 1, guide
        // state 0, and the first guide step.
        Boot.RunUntil(() => GameManager._HouseMgr.IsSetUpHouseFinish, 5);
        Assert.Equal((600ul, 1, 1, 0), (Boot.Player.PlayerGolde, Boot.Player.HouseLevel, Boot.Player.PlayerLevel, Boot.Player.GuidState));
        Assert.True(Guid.Instane.Guid_01.gameObject.activeInHierarchy);
        Boot.NoErrors();
    }
}
