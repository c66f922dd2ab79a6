/*
 * These tests drive the tutorial through clicks, taps and engine time, checking after each action
 * the step number saved under "GuidState" in PlayerPrefs. One walks every step from the intro to
 * the gold car dialog, one starts from a save at step 5 and leaves the gold car alone, and one
 * restarts mid-tutorial.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The tutorial.</summary>
public class TutorialTests
{
    [Fact]
    public void TheTutorialLeadsFromTheIntroToTheGoldCarAndSavesEachStep()
    {
        Boot.NewGame();
        // Guid is the game's tutorial class reached through its Instane field, not System.Guid,
        // since System is not imported.
        Guid g = Guid.Instane;
        Boot.Click(g.Guid_01.GetComponent<Button>());
        Assert.Equal(1, PlayerPrefs.GetInt("GuidState"));
        Engine.Run(0.5f);
        Boot.Click(g.Guid_02_Cell.GetComponent<Button>());
        // One tuple checks step 2, house level 2 and gold 400, so a failure shows all three
        // values.
        Assert.Equal((2, 2, 400ul), (PlayerPrefs.GetInt("GuidState"), Boot.Player.HouseLevel, Boot.Player.PlayerGolde));
        Engine.Run(1.5f);
        Boot.Click(g.Guid_03_Cell.GetComponent<Button>());
        // Step 3 spends 100 gold, from 400 down to 300, and raises the first car reward level to
        // 1.
        Assert.Equal((3, 1, 300ul), (PlayerPrefs.GetInt("GuidState"), DataMgr.HouseCarRewardLevel[0], Boot.Player.PlayerGolde));
        Engine.Run(1.5f);
        Boot.Click(g.LevelUp_Btn.GetComponent<Button>());
        Assert.True(Boot.Showing(UiId.Player_Level_up_View));
        Assert.Equal(4, PlayerPrefs.GetInt("GuidState"));
        UI_Player_LevelUp levelUp = Boot.Panel<UI_Player_LevelUp>(UiId.Player_Level_up_View);
        // The double button is hidden here, so collect is the only way on.
        Assert.False(levelUp.DoubButton.gameObject.activeSelf);
        levelUp.OnCollectClick();
        Assert.Equal(2, Boot.Player.PlayerLevel);
        Assert.True(g.ThreeD_Arrow.activeSelf);
        // The arrow and the enabled collider on house 0 set up the tap at step 5.
        Assert.True(GameManager._HouseMgr.HouseTrans[0].GetComponent<BoxCollider>().enabled);

        Engine.Run(1);
        Boot.TapHouse(0);
        Assert.Equal(5, PlayerPrefs.GetInt("GuidState"));
        // The wait stops once the first gold car is left of x 2.2; two more seconds must still
        // leave it between 1.9 and 2.2.
        Boot.RunUntil(() => SpawnMgr.GoldCarList.Count > 0 && SpawnMgr.GoldCarList[0].transform.position.x < 2.2f, 20);
        Car gold = SpawnMgr.GoldCarList[0];
        Engine.Run(2);
        Assert.InRange(gold.transform.position.x, 1.9f, 2.2f);
        Assert.True(GameManager.Instance.StopGoldCarGo == null);

        Boot.TapWorld(gold.transform.position + new Vector3(0, 0.4f, 0));
        Assert.True(Boot.Showing(UiId.Gold_car_Dialog));
        Assert.Equal(6, PlayerPrefs.GetInt("GuidState"));
        Boot.Click(Boot.Panel<UI_Gold_Car_Dialog>(UiId.Gold_car_Dialog).DoubleButton);
        Engine.Step();
        // Choosing double sets the gold car time to 180, compared to one decimal place.
        Assert.Equal(180f, SpawnMgr.GoldCarContinusTimes, 1);
        Boot.NoErrors();
    }

    [Fact]
    public void AGoldCarLeftAloneEndsTheTutorialAfterThirtySecondsAndCarsComeAgain()
    {
        string save = Boot.Folder();
        // Both keys are saved before Boot.Start so the game loads at step 5.
        PlayerPrefs.SetInt("SBVersion", 301);
        PlayerPrefs.SetInt("GuidState", 5);
        PlayerPrefs.Save();
        Boot.Start(save);
        Boot.RunUntil(() => SpawnMgr.GoldCarList.Count > 0, 5);
        Engine.Run(30);
        Assert.Equal((6, 0), (PlayerPrefs.GetInt("GuidState"), SpawnMgr.GoldCarList.Count));
        Boot.RunUntil(() => SpawnMgr.AllCarList.Any(c => c._CarType != CarType.Gold), 30);
        Boot.NoErrors();
    }

    [Fact]
    public void ARestartResumesTheTutorialAtTheSavedStep()
    {
        string save = Boot.NewGame();
        Boot.Click(Guid.Instane.Guid_01.GetComponent<Button>());
        Engine.Run(0.5f);
        Boot.Click(Guid.Instane.Guid_02_Cell.GetComponent<Button>());
        // The restart happens at step 2.
        Boot.Restart(save);
        Engine.Run(0.5f);
        Assert.True(Guid.Instane.Guid_03_Cell.gameObject.activeInHierarchy);
        Assert.False(Guid.Instane.Guid_01.gameObject.activeInHierarchy);
        Assert.False(GameManager._HouseMgr.HouseTrans[0].GetComponent<BoxCollider>().enabled);

        Boot.Game(1, 600);
        // After Boot.Game(1, 600) the tutorial instance is gone and house 0 can be tapped again.
        Assert.True(Guid.Instane == null);
        Assert.True(GameManager._HouseMgr.HouseTrans[0].GetComponent<BoxCollider>().enabled);
        Boot.NoErrors();
    }
}
