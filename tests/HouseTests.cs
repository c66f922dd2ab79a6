/*
 * Exercises camera gestures, house and earning upgrades, buffs, house profit and buff arithmetic
 * on saves started through Boot.Game. It feeds synthetic touches through Input.SetTouches and
 * steps Engine one frame at a time, or calls panel handlers and buttons directly. Finger builds
 * each touch with deltaTime set to Engine.DeltaTime, and Drag strings touches into a Began, Moved
 * and Ended sequence. Assertions read PlayerData, DataMgr's static arrays and lists, the GameData
 * totals and which UiId panels are showing. Every test ends with Boot.NoErrors, so any error
 * logged by the engine fails it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Camera, house upgrade, earning upgrade, buffs, house profit.</summary>
public class HouseTests
{
    /// <summary>
    /// A touch for one finger with its own id, position, per-frame delta and phase.
    /// </summary>
    static Touch Finger(int id, Vector2 pos, Vector2 delta, TouchPhase phase)
    {
        return new Touch { fingerId = id, position = pos, deltaPosition = delta, deltaTime = Engine.DeltaTime, phase = phase };
    }

    /// <summary>A one-finger drag of that many frames, each moving by delta.</summary>
    static void Drag(Vector2 delta, int frames)
    {
        // Every drag starts from the same screen point, (540, 960).
        Vector2 p = new Vector2(540, 960);
        Input.SetTouches(Finger(0, p, Vector2.zero, TouchPhase.Began));
        Engine.Step();
        for (int i = 0; i < frames; i++)
        {
            p += delta;
            // The Moved touch reports the same delta that was added to its position.
            Input.SetTouches(Finger(0, p, delta, TouchPhase.Moved));
            Engine.Step();
        }
        Input.SetTouches(Finger(0, p, Vector2.zero, TouchPhase.Ended));
        Engine.Step();
        Input.SetTouches();
        // Runs 4 s after release before the caller asserts.
        Engine.Run(4);
    }

    [Fact]
    public void DraggingPansToTheNextHouseWithinBoundsAndPinchingZooms()
    {
        // At level 12 a second house exists for the camera to pan to.
        Boot.Game(12, 600);
        Transform cam = GameManager._CarmerMgr.MainCamera.transform;
        float y = cam.position.y;
        // Thirty frames of -60 px make an 1800 px drag to the left.
        Drag(new Vector2(-60, 0), 30);
        // Camera x must land in -13.75..-10.74.
        Assert.InRange(cam.position.x, -11.74f - 2.01f, -11.74f + 1f);
        Assert.Equal(1, GameManager._HouseMgr.StayHouseIndex);
        // The label for stay index 1 shows GetHouseName(2).
        Assert.Equal(GameManager._DataMgr.GetHouseName(2), UI_MainView.Instance.HouseNameText.text);
        // A vertical drag moves over the ground, within the bounds, at the camera's height.
        Drag(new Vector2(0, 40), 80);
        // Up 80 × 40 = 3200 px, then down 160 × 40 = 6400 px; y must match to 2 decimals.
        Drag(new Vector2(0, -40), 160);
        Assert.Equal(y, cam.position.y, 2);

        Camera camera = GameManager._CarmerMgr.MainCamera;
        for (int i = 0; i < 40; i++)
        {
            // The fingers spread apart: their distance is 100 + 10i, from 100 up to 490 on the
            // last frame.
            Input.SetTouches(Finger(0, new Vector2(500 - i * 5, 900), Vector2.zero, TouchPhase.Moved), Finger(1, new Vector2(600 + i * 5, 900), Vector2.zero, TouchPhase.Moved));
            Engine.Step();
        }
        // The spreading pinch leaves the field of view at exactly 45.
        Assert.Equal(45f, camera.fieldOfView);
        // A new pinch starts without the last one's distance: its first frame does not zoom.
        Input.SetTouches();
        Engine.Step();
        Input.SetTouches(Finger(0, new Vector2(450, 900), Vector2.zero, TouchPhase.Moved), Finger(1, new Vector2(650, 900), Vector2.zero, TouchPhase.Moved));
        Engine.Step();
        Assert.Equal(45f, camera.fieldOfView);
        for (int i = 0; i < 40; i++)
        {
            // Here the distance shrinks from 500 to 110, and the field of view ends at 65.
            Input.SetTouches(Finger(0, new Vector2(300 + i * 5, 900), Vector2.zero, TouchPhase.Moved), Finger(1, new Vector2(800 - i * 5, 900), Vector2.zero, TouchPhase.Moved));
            Engine.Step();
        }
        Input.SetTouches();
        Assert.Equal(65f, camera.fieldOfView);
        Boot.NoErrors();
    }

    [Fact]
    public void UpgradingTheHouseSpendsGoldShowsTheNextPartAndUnlocksItsDish()
    {
        Boot.Game(1, 10000);
        UI_MainView main = UI_MainView.Instance;
        Boot.Click(main.HouseLevelUpBtn);
        // Level 2 costs 200 here: 10000 falls to 9800.
        Assert.Equal((2, 9800ul), (Boot.Player.HouseLevel, Boot.Player.PlayerGolde));
        Assert.True(GameManager._HouseMgr.HouseTrans[0].transform.GetChild(2).gameObject.activeSelf);
        Assert.Contains(DataMgr.PlayerHaveFoodList, f => f.FoodID == 1);
        Assert.Contains(1, DataMgr.PlayerClickFoodList);
        Assert.True(Boot.Showing(UiId.Food_View));
        // The new level is also written to PlayerPrefs.
        Assert.Equal(2, PlayerPrefs.GetInt("HouseLevel"));

        Boot.Player.PlayerGolde = 100;
        // Refreshing the gold label re-evaluates the button, and 100 is below the 200 cost.
        main.UpdateGlodeText(0);
        Assert.False(main.HouseLevelUpBtn.interactable);
        // The handler is called directly to bypass the button's interactable check; it must still
        // change nothing.
        main.OnHouseLevelUpClick();
        Assert.Equal((2, 100ul), (Boot.Player.HouseLevel, Boot.Player.PlayerGolde));
        Boot.NoErrors();
    }

    [Fact]
    public void TheTenthLevelCheersAndTheEleventhMovesToTheNextHouse()
    {
        Boot.Game(9, 100000);
        Boot.Click(UI_MainView.Instance.HouseLevelUpBtn);
        Assert.True(Boot.Showing(UiId.CheerView));
        // Level 10 shows CheerView and house part 10; the cheer hides within 2 s.
        Assert.True(GameManager._HouseMgr.HouseTrans[0].transform.GetChild(10).gameObject.activeSelf);
        Engine.Run(2);
        Assert.False(Boot.Showing(UiId.CheerView));

        Boot.Click(UI_MainView.Instance.HouseLevelUpBtn);
        Assert.True(Boot.Showing(UiId.house_Level_up_Dialog));
        UI_House_Level_Up dialog = Boot.Panel<UI_House_Level_Up>(UiId.house_Level_up_Dialog);
        // A first press on the dialog's own button does not reveal house 1 yet.
        dialog.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Assert.False(GameManager._HouseMgr.HouseTrans[1].gameObject.activeSelf);
        Engine.Run(1.6f);
        // After 1.6 s a second press reveals house 1 and moves the camera's stay index to it.
        dialog.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Assert.True(GameManager._HouseMgr.HouseTrans[1].gameObject.activeSelf);
        Assert.Equal(1, GameManager._HouseMgr.StayHouseIndex);
        Engine.Run(1);
        Assert.False(Boot.Showing(UiId.house_Level_up_Dialog));
        Boot.RunUntil(() => SpawnMgr.AllCarList.Any(c => c.HouseIndex == 1 && c.gameObject.activeSelf), 20);
        Boot.NoErrors();
    }

    [Fact]
    public void UpgradingEarningsSpendsGoldAndRaisesWhatCarsPay()
    {
        Boot.Game(1, 150);
        UI_MainView main = UI_MainView.Instance;
        Boot.Click(main.EarningLevelUpBtn);
        // The first earning upgrade costs 100 of the 150, leaving 50, too little for the next.
        Assert.Equal((1, 50ul), (DataMgr.HouseCarRewardLevel[0], Boot.Player.PlayerGolde));
        Assert.False(main.EarningLevelUpBtn.interactable);
        // Called directly to bypass the disabled button; level and gold must stay as they are.
        main.OnEarningLevelUpClick();
        Assert.Equal((1, 50ul), (DataMgr.HouseCarRewardLevel[0], Boot.Player.PlayerGolde));
        Boot.RunUntil(() => SpawnMgr.AllCarList.Any(c => c.IsStarCD && !c.IsPopUp), 30);
        // A car that did not pop up now pays value_1_data.Level[1][0].
        Assert.Equal(value_1_data.Level[1][0], SpawnMgr.AllCarList.First(c => c.IsStarCD && !c.IsPopUp).CarCash);
        Boot.NoErrors();
    }

    [Fact]
    public void AHiredBuffRaisesTheHouseForAMinuteAndAnAdAddsForGood()
    {
        Boot.Game(1, 600);
        // Waiting one second past BuffCDTimer lets a buff drop on house 0.
        Engine.Run(GParma.Instance.BuffCDTimer + 1);
        Buff buff = GameManager._HouseMgr.HouseTrans[0]._BuffState;
        Assert.NotEqual(Buff.Null, buff);
        Assert.True(GameManager._HouseMgr.BuffNoticeGoArray[0].activeSelf);
        Boot.TapHouse(0);
        UI_BuffDrop_View view = Boot.Panel<UI_BuffDrop_View>(UiId.BuffDrop_View);
        Assert.True(Boot.Showing(UiId.BuffDrop_View));
        view.OnHireClick();
        // Hiring twice must still leave a single BuffState.
        view.OnHireClick();
        BuffState state = Assert.Single(DataMgr.BuffList);
        Assert.Equal((buff, 0, 60f), (state._Buff, state.HouseIndex, state.BuffCurTimer));
        // Icon slots are indexed by the Buff value minus 1.
        Assert.True(UI_MainView.Instance.BuffIconArray[(int)buff - 1].activeSelf);
        Assert.True(SpawnMgr.IsBuffStateDouble(0, buff));
        Assert.False(GameManager._HouseMgr.BuffNoticeGoArray[0].activeSelf);
        // After 61 s the 60 s buff has expired, and its entry and icon are gone.
        Engine.Run(61);
        Assert.Empty(DataMgr.BuffList);
        Assert.False(UI_MainView.Instance.BuffIconArray[(int)buff - 1].activeSelf);

        GameManager._HouseMgr.SetBuffActive(Buff.Earning, 0);
        Boot.TapHouse(0);
        // The video reward adds a lasting extra, 10 × GameData.Rate, instead of a timed BuffState.
        view.OnVideoClick();
        Engine.Step();
        Assert.Equal(10f * GameData.Rate, DataMgr.EarningExtraArray[0], 3);
        Assert.Equal(12f, GameData.GetTotalEarning(0), 3);
        Assert.Empty(DataMgr.BuffList);
        Boot.NoErrors();
    }

    [Fact]
    public void NoBuffDropsWhileTheBuffPanelIsOpenSoTheNextOneShowsItsMarker()
    {
        Boot.Game(1, 600);
        Engine.Run(GParma.Instance.BuffCDTimer + 1);
        Boot.TapHouse(0);
        // While the panel stays open a whole cooldown, no new buff drops.
        Engine.Run(GParma.Instance.BuffCDTimer + 1);
        Assert.Equal(Buff.Null, GameManager._HouseMgr.HouseTrans[0]._BuffState);
        // Hiring ends the open panel's turn; after another cooldown a buff drops and its marker
        // shows.
        Boot.Panel<UI_BuffDrop_View>(UiId.BuffDrop_View).OnHireClick();
        Engine.Run(GParma.Instance.BuffCDTimer + 1);
        Assert.NotEqual(Buff.Null, GameManager._HouseMgr.HouseTrans[0]._BuffState);
        Assert.True(GameManager._HouseMgr.BuffNoticeGoArray[0].activeSelf);
        Boot.NoErrors();
    }

    [Fact]
    public void ProfitOfACompleteHouseIsCollectedOnceAndItsBackgroundLocksBriefly()
    {
        // Level 10 gives house 0 the profit background.
        Boot.Game(10, 600);
        Boot.RunUntil(() => GameManager._DataMgr.HouseProfit[0] > 0, 40);
        UI_MainView main = UI_MainView.Instance;
        Assert.True(main.ProfitBG.activeSelf);
        Boot.Click(main.ProfitBG.GetComponent<UnityEngine.UI.Button>());
        UI_HouseProfit view = Boot.Panel<UI_HouseProfit>(UiId.HouseProfit_View);
        Assert.True(Boot.Showing(UiId.HouseProfit_View));
        view.OnCloseClick();
        Engine.Run(0.5f);
        // Closing within the lock is ignored: 0.5 s later the view still shows.
        Assert.True(Boot.Showing(UiId.HouseProfit_View));
        // Stops spawning so no profit is added between reading and collecting.
        SpawnMgr.IsAllowGenCar = false;
        Engine.Run(1.2f);
        int profit = GameManager._DataMgr.HouseProfit[0];
        ulong gold = Boot.Player.PlayerGolde;
        view.OnCollectClick();
        // Collect zeroes the profit at once and pays it within the second.
        Assert.Equal(0, GameManager._DataMgr.HouseProfit[0]);
        Engine.Run(1);
        Assert.Equal(gold + (ulong)profit, Boot.Player.PlayerGolde);
        Assert.False(Boot.Showing(UiId.HouseProfit_View));

        GameManager._DataMgr.HouseProfit[0] = 50;
        Boot.Click(main.ProfitBG.GetComponent<UnityEngine.UI.Button>());
        Engine.Step();
        gold = Boot.Player.PlayerGolde;
        view.OnDoubleClick();
        Engine.Run(0.1f);
        // Collect tapped while the view hides takes nothing from the doubled payout.
        view.OnCollectClick();
        Engine.Run(1);
        // Doubling 50 pays exactly 100.
        Assert.Equal(gold + 100ul, Boot.Player.PlayerGolde);
        Boot.NoErrors();
    }

    [Fact]
    public void TheProfitViewDrawsTheNewHalfStarAfterTheNewFullStars()
    {
        Boot.Game(10, 600);
        DataMgr.HouseCarRewardLevel[0] = 11;
        DataMgr.HouseCarRandomLevel[0] = 11;
        DataMgr.HouseCarTimeLevel[0] = 5;
        // Starts the house at one stored star, with levels set so it earns more.
        DataMgr.OfflineStarArray[0] = 1;
        Boot.RunUntil(() => UI_MainView.Instance.ProfitBG.activeSelf, 40);
        Boot.Click(UI_MainView.Instance.ProfitBG.GetComponent<UnityEngine.UI.Button>());
        UI_HouseProfit view = Boot.Panel<UI_HouseProfit>(UiId.HouseProfit_View);
        // One star animates at a time: the half star first, then the new full star.
        Engine.Run(0.6f);
        // After 0.6 s, animation slot 2 is active and slot 1 is not.
        Assert.Equal((false, true), (view.UIAnimationFinalArray[1].gameObject.activeSelf, view.UIAnimationFinalArray[2].gameObject.activeSelf));
        Engine.Run(2.4f);
        Assert.Equal(new[] { "Normal", "Normal", "Half", "None", "None" }, view.StarImageArray.Select(i => i.overrideSprite.name));
        // The sprites end at Normal, Normal, Half, and the stored rating at 2.5.
        Assert.Equal(2.5f, DataMgr.OfflineStarArray[0]);
        Boot.NoErrors();
    }

    [Fact]
    public void TimedBuffsChangeOnlyTheirHouseByRate()
    {
        Boot.Game(12, 600);
        // Baselines taken before any buff, so each check compares like with like.
        float earning = GameData.GetTotalEarning(0), fame = GameData.GetTotalFame(0), cd = GameData.GetTotalCD(0), speed = GameData.GetTotalTraffice(0);
        float other = GameData.GetTotalEarning(1);
        foreach (Buff buff in new[] { Buff.Earning, Buff.Fame, Buff.CD, Buff.Speed })
        {
            // Entries added straight to BuffList, bypassing drops and panels.
            DataMgr.BuffList.Add(new BuffState { _Buff = buff, HouseIndex = 0, BuffCurTimer = 60 });
        }
        Assert.Equal(earning * 1.2f, GameData.GetTotalEarning(0), 3);
        Assert.Equal(fame * 1.2f, GameData.GetTotalFame(0), 3);
        // CD shrinks by 0.8 while earning, fame and speed grow by 1.2; house 1's earning stays
        // unchanged.
        Assert.Equal(cd * 0.8f, GameData.GetTotalCD(0), 3);
        Assert.Equal(speed * 1.2f, GameData.GetTotalTraffice(0), 3);
        Assert.Equal(other, GameData.GetTotalEarning(1));
        Boot.NoErrors();
    }
}
