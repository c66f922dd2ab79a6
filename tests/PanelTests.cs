/*
 * Drives the main view's side panels through the shared Boot and Engine helpers. Each test starts
 * a game, taps buttons by field or by child path, advances simulated time, and then asserts on
 * text, active flags, player data and saved PlayerPrefs. The static helpers wrap the repeated
 * steps: relaunching at a preset level, opening a panel from a main-view button, reading the
 * network warning, and checking that a panel closes on schedule. Network loss is simulated by
 * setting Application.internetReachability before an ad or double button is tapped. Every test
 * ends with Boot.NoErrors.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Player level, collection book, dish research, wheel, offline hours, super star,
/// settings, rating, small popups.</summary>
public class PanelTests
{
    /// <summary>
    /// Main and P are properties, so they are evaluated on each access. After Relaunch or Boot.Game
    /// they point at the new game rather than at an instance cached before the restart.
    /// </summary>
    static UI_MainView Main { get { return UI_MainView.Instance; } }

    static PlayerData P { get { return Boot.Player; } }

    /// <summary>Launches the save again at a player level with that much exp.</summary>
    static void Relaunch(string save, int level, float exp)
    {
        // The level and exp must be written and saved before Boot.Start, because the launch reads
        // them. The save folder is the string that Boot.Game returns.
        PlayerPrefs.SetInt("PlayerLevel", level);
        PlayerPrefs.SetFloat("PlayerExp", exp);
        PlayerPrefs.Save();
        Boot.Start(save);
    }

    /// <summary>Presses the main view's button and returns the panel it opens.</summary>
    static T Open<T>(string button, UiId id) where T : UIBase
    {
        // The button is looked up by its child path under the main view. The panel is then fetched
        // by its UiId and cast to T.
        Boot.Click(Boot.Button(Main, button));
        return Boot.Panel<T>(id);
    }

    static string Warning()
    {
        // WaringText is the field name as it stands. The warning dialog must already be showing
        // when this is called.
        return Boot.Panel<UI_NetWarning>(UiId.NetWarning_Dialog).WaringText.text;
    }

    static UI_Player_LevelUp OpenLevelUp()
    {
        // This tap opens the level-up view only when rating is already done. The tests that call
        // this helper set P.IsShare = 1 first; the rating test taps the button directly and gets
        // the share dialog instead.
        Boot.Click(Main.TimeLevelUpBtn);
        return Boot.Panel<UI_Player_LevelUp>(UiId.Player_Level_up_View);
    }

    static UI_Animation Anim()
    {
        return Boot.Panel<UI_Animation>(UiId.UI_AnimaView);
    }

    static bool Active(Component root, string path)
    {
        // This reads activeSelf, so a child that is hidden only by an inactive parent still counts
        // as active. A wrong path makes Find return null, and the test fails with a null
        // reference.
        return root.transform.Find(path).gameObject.activeSelf;
    }

    /// <summary>The panel still shows shortly before the seconds and is gone shortly after.</summary>
    static void ClosesAfter(UiId id, float seconds)
    {
        // The check brackets the deadline with 0.1 s on each side. For 1.2 s, the panel must still
        // show at 1.1 s and be gone by 1.3 s.
        Engine.Run(seconds - 0.1f);
        Assert.True(Boot.Showing(id));
        Engine.Run(0.2f);
        Assert.False(Boot.Showing(id));
    }

    /// <summary>The collection book's item of the dish.</summary>
    static Transform Dish(int id)
    {
        // Book items are matched by FoodID.CurFoodID, not by child order. First throws if no item
        // carries the id.
        return Boot.Children(UI_AchMent_View.Instance.FoodParent).First(t => t.GetComponent<FoodID>().CurFoodID == id);
    }

    [Fact]
    public void ExpFillsInSixtySecondsAndCollectPaysTheLevelGoldWithAnAnimation()
    {
        // This starts at house level 1 with 600 gold, matching the parameter order used by
        // OpenDish.
        Boot.Game(1, 600);
        // Marking the rating as done makes the level-up button open the level-up view directly.
        P.IsShare = 1;
        // The button is still hidden at 58 s, and at 61 s the bar reads 60/60. Level 1 therefore
        // fills in about sixty seconds, at roughly one exp per second.
        Engine.Run(58);
        Assert.False(Main.TimeLevelUpBtn.gameObject.activeSelf);
        Engine.Run(3);
        Assert.Equal("60/60", Main.ExpText.text);
        UI_Player_LevelUp view = OpenLevelUp();
        Assert.Equal("$150", view.CollectText.text);
        ulong gold = P.PlayerGolde;
        Boot.Click(Boot.Button(view, "Body/CollectBtn"));
        Assert.Equal(gold + 150, P.PlayerGolde);
        // Level 2 is written to PlayerPrefs immediately. The bar restarts at 0/120, the need for
        // level 2.
        Assert.Equal((2, 2, "LV2", "0/120"), (P.PlayerLevel, PlayerPrefs.GetInt("PlayerLevel"), Main.LevelText.text, Main.ExpText.text));
        Assert.False(Boot.Showing(UiId.Player_Level_up_View) || Main.TimeLevelUpBtn.gameObject.activeSelf);
        // A plain collect shows the Gold child of the animation and hides its AD child.
        Assert.Equal(("+150", true, false), (Anim().MoneyText.text, Active(Anim(), "Gold"), Active(Anim(), "AD")));
        ClosesAfter(UiId.UI_AnimaView, 1.2f);
        Boot.NoErrors();
    }

    [Fact]
    public void DoubleNeedsTheNetworkAndPaysTwiceAndANewFeatureShowsTheArrow()
    {
        // Level 2 with 120 exp is a full bar, so the level-up view can be opened at once.
        Relaunch(Boot.Game(1, 600), 2, 120);
        P.IsShare = 1;
        UI_Player_LevelUp view = OpenLevelUp();
        // While offline, the double button only shows the ad-loading warning.
        Application.internetReachability = NetworkReachability.NotReachable;
        Boot.Click(view.DoubButton);
        Assert.Equal("Ad Is Loading", Warning());
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        ulong gold = P.PlayerGolde;
        Boot.Click(view.DoubButton);
        Assert.False(Boot.Showing(UiId.NetWarning_Dialog));
        // The doubled reward arrives one Engine.Step after the online tap, not during the tap
        // itself.
        Engine.Step();
        // The animation reads +600 with its AD child on. The gold check below uses >= so that
        // income arriving during the step does not break it.
        Assert.Equal((3, "$600", "+600", true), (P.PlayerLevel, view.CollectText.text, Anim().MoneyText.text, Active(Anim(), "AD")));
        Assert.True(P.PlayerGolde >= gold + 600);
        // Reaching level 3 opens the arrow view, and its close takes about 0.4 s.
        Boot.Click(Boot.Button(Boot.Panel<UI_ArrowView>(UiId.Arrow_View), "Body/CloseBtn"));
        ClosesAfter(UiId.Arrow_View, 0.4f);
        Boot.NoErrors();
    }

    [Fact]
    public void TheLastLevelShowsTheMaxMarkerAndStopsTheExp()
    {
        // The exp needs seen here are 60 times the level: 60 at level 1, 120 at level 2, 5940 at
        // level 99 and 6000 at level 100. This line starts with a full bar at level 99.
        Relaunch(Boot.Game(1, 600), 99, 5940);
        P.IsShare = 1;
        Boot.Click(Boot.Button(OpenLevelUp(), "Body/CollectBtn"));
        Assert.Equal((100, true), (P.PlayerLevel, Main.MaxTimeLevelGo.activeSelf));
        // Two seconds later the bar still reads 0/6000, so at level 100 exp stops accruing.
        Engine.Run(2);
        Assert.Equal("0/6000", Main.ExpText.text);
        Boot.NoErrors();
    }

    [Fact]
    public void TheCollectionBookPaysADiamondOncePerUnlockThenOpensTheDetails()
    {
        Boot.Game(1, 600);
        // Takes the first car flagged specialcar == 1 and marks it both owned and clicked, so it
        // appears unlocked in the car tab.
        int car = GameManager._DataMgr.GetCarData().Values.First(c => c.specialcar == 1).ID_1;
        DataMgr.PlayerHaveCarList.Add(car);
        DataMgr.PlayerClickCarList.Add(car);
        // After the house upgrade the book counts 1 dish unlocked out of GetTotalFoodCount.
        Boot.Click(Main.HouseLevelUpBtn);
        UI_AchMent_View book = Open<UI_AchMent_View>("AchimentBtn", UiId.AchMent_View);
        Assert.Equal("1/" + GameManager._DataMgr.GetTotalFoodCount(), book.ProgramText.text);
        Button dish = Dish(1).GetComponent<Button>();
        // An unlocked dish shows a gem until its first tap, and that tap pays one diamond.
        Assert.True(Active(dish, "Unlocked/Gem"));
        Boot.Click(dish);
        Assert.Equal(1, P.PlayerDemond);
        Assert.False(Active(dish, "Unlocked/Gem"));
        // The book's diamond label catches up after a second rather than on the tap.
        Engine.Run(1);
        Assert.Equal("1", book.DemondText.text);
        // Further taps pay no diamond and open the details panel, shown here for dish 2.
        Boot.Click(dish);
        Boot.Click(Dish(2).GetComponent<Button>());
        Assert.Equal((1, "Cheeseburger"), (P.PlayerDemond, Boot.Panel<UI_FoodLevel_View>(UiId.Food_Level_View).NameText.text));

        // The car tab's progress counts special cars only, so one owned car reads 1 of
        // GetTotalSpecCarCount.
        Boot.Click(Boot.Button(book, "CarToggle"));
        Assert.Equal("1/" + GameManager._DataMgr.GetTotalSpecCarCount(), book.ProgramText.text);
        Button carItem = Boot.Children(book.CarParent).First(t => t.GetComponent<UICarID>().CarID == car).GetComponent<Button>();
        // A car's first tap also pays one diamond (1 → 2); its second tap pays nothing and opens
        // the car view.
        Boot.Click(carItem);
        Assert.Equal(2, P.PlayerDemond);
        Boot.Click(carItem);
        Assert.Equal((2, true), (P.PlayerDemond, Boot.Showing(UiId.Car_View)));
        Boot.Click(Boot.Button(book, "CloseBtn"));
        Assert.False(Boot.Showing(UiId.AchMent_View) || Main.AchimentRedBtn.activeSelf);
        // After closing, the diamond count 2 is saved, and the ClickFoodID and ClickCarID prefs
        // read back as empty strings.
        Assert.Equal((2, "", ""), (PlayerPrefs.GetInt("PlayerDemond"), PlayerPrefs.GetString("ClickFoodID"), PlayerPrefs.GetString("ClickCarID")));
        Boot.NoErrors();
    }

    /// <summary>A game owning the dish, with its research view opened from the collection book.</summary>
    static UI_FoodLevel_View OpenDish(int houseLevel, ulong gold, PlayerFoodSaveData dish)
    {
        // The dish is added straight to the owned list before the book opens, so its item shows as
        // owned. The Engine.Step lets the details panel appear.
        Boot.Game(houseLevel, gold);
        DataMgr.PlayerHaveFoodList.Add(dish);
        Boot.Click(Boot.Button(Main, "AchimentBtn"));
        Boot.Click(Dish(dish.FoodID).GetComponent<Button>());
        Engine.Step();
        return Boot.Panel<UI_FoodLevel_View>(UiId.Food_Level_View);
    }

    [Fact]
    public void ResearchSpendsGoldAndLevelsTheDishAtItsThreshold()
    {
        // Judging by the reload test, the constructor takes id, income and owning house, and the
        // level starts at 1.
        PlayerFoodSaveData dish = new PlayerFoodSaveData(1, 5, 1);
        UI_FoodLevel_View view = OpenDish(5, 5000, dish);
        Assert.Equal(("100", "LV1", "0/100"), (view.ResearchText.text, view.CurLevelText.text, view.ProgramText.text));
        ulong gold = P.PlayerGolde;
        int clicks = 0;
        // Research is clicked until the level changes. The cap of 10 stops the loop if no
        // threshold is reached. Each click costs 100 at level 1, so gold falls by 100 per click.
        for (; dish.FoodLevel == 1 && clicks < 10; clicks++) Boot.Click(view.ResearchBtn);
        Assert.Equal(gold - 100ul * (ulong)clicks, P.PlayerGolde);
        // At level 2 the income reads 6.0$ (up from 5), research costs 200, and the bar's need
        // rises to 150.
        Assert.Equal(("LV2", "6.0$", "200", 1), (view.CurLevelText.text, view.IncreaseMoneyText.text, view.ResearchText.text, P.PlayerFoodLevel));
        // Exp left over from the last click carries into the new bar, which is why the expected
        // text uses dish.FoodExp rather than 0.
        Assert.Equal(dish.FoodExp + "/150", view.ProgramText.text);
        Boot.Click(Boot.Button(view, "Body/CloseBtn"));
        Engine.Run(0.5f);
        Assert.False(Boot.Showing(UiId.Food_Level_View));
        // The owned-food pref starts with the dish id and its new level, separated by '|'.
        Assert.StartsWith("1|2|", PlayerPrefs.GetString("HaveFoodList"));
        // Shown again for a dish the player does not own, research stays off.
        Boot.Click(Dish(2).GetComponent<Button>());
        // The same view object is reused for dish 2, so the old reference sees that dish's
        // research button.
        Engine.Run(2);
        Assert.False(view.ResearchBtn.interactable);
        Boot.NoErrors();
    }

    [Fact]
    public void TheLastResearchAtLevelTenShowsMaxAndTheNewSprite()
    {
        // Starts at level 10 with 540 exp and 9.5 income. One research fills 550/550, shows Max,
        // disables the button and sets the income to 10.0$.
        UI_FoodLevel_View view = OpenDish(4, 5000, new PlayerFoodSaveData(1, 9.5f, 1) { FoodLevel = 10, FoodExp = 540 });
        Boot.Click(view.ResearchBtn);
        Assert.Equal(("Max", false, "550/550", "LV10", "10.0$"), (view.ResearchText.text, view.ResearchBtn.interactable, view.ProgramText.text, view.CurLevelText.text, view.IncreaseMoneyText.text));
        Sprite full = GameManager._DataMgr.GetNewFoodSprite(1);
        // Both the panel icon and the book item's first grandchild image switch to
        // GetNewFoodSprite(1).
        Assert.Same(full, view.FoodIcon.overrideSprite);
        Assert.Same(full, Dish(1).GetChild(0).GetChild(0).GetComponent<Image>().overrideSprite);
        Boot.NoErrors();
    }

    [Fact]
    public void ResearchIsOffBelowTheOpeningHouseLevelAndWithoutTheGold()
    {
        // House level 3 is below dish 1's opening level, so the cost text becomes REQ.LV4 and
        // research is off. With 0 gold at house 4, the cost of 100 shows but the button stays off.
        UI_FoodLevel_View view = OpenDish(3, 5000, new PlayerFoodSaveData(1, 5, 1));
        Assert.Equal(("REQ.LV4", false), (view.ResearchText.text, view.ResearchBtn.interactable));
        view = OpenDish(4, 0, new PlayerFoodSaveData(1, 5, 1));
        Assert.Equal(("100", false), (view.ResearchText.text, view.ResearchBtn.interactable));
        // Gold above int.MaxValue still pays for research.
        view = OpenDish(4, 3000000000, new PlayerFoodSaveData(1, 5, 1));
        Assert.True(view.ResearchBtn.interactable);
        Boot.NoErrors();
    }

    [Fact]
    public void TheWheelVideoRefillsThreeFreeSpinsAndASpinPaysItsSlot()
    {
        Boot.Game(3, 600);
        // The wheel opens with no free spins.
        UI_LucklyRound wheel = Open<UI_LucklyRound>("LuckBtn", UiId.LucklyRound_View);
        Application.internetReachability = NetworkReachability.NotReachable;
        // AD_State_Btn_01 is the video refill. While offline it leaves the spins at 0 and shows
        // the warning.
        Boot.Click(Boot.Button(wheel, "AD_State_Btn_01"));
        Engine.Run(0.1f);
        Assert.Equal((0, "Ad Is Loading"), (P.FreePointCount, Warning()));
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Boot.Click(Boot.Button(wheel, "AD_State_Btn_01"));
        Engine.Run(0.1f);
        Assert.Equal((3, "(3/3)"), (P.FreePointCount, wheel.FreeAmountText.text));
        Assert.Equal("Earningx1.00", wheel.RateText.text);
        // Seed 7 lands on slot 7, earnings x3; seed 2 on slot 4, a third of the house upgrade cost.
        Random.InitState(7);
        // AD_State_Btn_02 spends one free spin, so 3 → 2.
        Boot.Click(Boot.Button(wheel, "AD_State_Btn_02"));
        Assert.Equal(2, P.FreePointCount);
        // The pointer makes its 8 or 9 full turns before it lands.
        float turned = 0, last = 0;
        // Steps frame by frame for about 4.9 s, just short of the landing.
        for (float t = 0; t < 4.9f; t += Engine.DeltaTime)
        {
            Engine.Step();
            // Each frame's change is unwrapped into a step between -180 and 180, so passing 0/360
            // is not a jump. For example, z going from 10 to 350 gives (340 + 540) % 360 - 180 =
            // -20.
            turned += (wheel.Pointer.eulerAngles.z - last + 540f) % 360f - 180f;
            last = wheel.Pointer.eulerAngles.z;
        }
        // A sum below -2880 means more than eight whole turns toward decreasing z.
        Assert.True(turned < -8 * 360, turned.ToString());
        // At 4.9 s the rate has not been applied yet, and no reward animation shows.
        Assert.False(Main.LucklyTotalRate > 1 || Boot.Showing(UiId.UI_AnimaView));
        Engine.Run(0.2f);
        // After landing, exactly one rate entry exists, with about 7200 s (two hours) left.
        Assert.InRange(GParma.Instance.LucklyRateList.Single().LeftTimer, 7199f, 7200f);
        Engine.Run(1);
        // The x3 reaches the main view and the wheel about a second later, and GetPointRate
        // returns 3.
        Assert.Equal((3f, "x3", "Earning x 3.00"), (Main.LucklyTotalRate, Main.RateText.text, wheel.RateText.text));
        Assert.Equal(3f, Main.GetPointRate());
        Random.InitState(2);
        Boot.Click(Boot.Button(wheel, "AD_State_Btn_02"));
        // The cash slot pays after about 5.1 s, shown as a third of GetHouseUpgradeMoney_Basic(3).
        Engine.Run(5.1f);
        Assert.Equal("+" + GameData.GetHouseUpgradeMoney_Basic(3) / 3, Anim().MoneyText.text);
        // Two spins used out of three leaves 1, and that count is saved.
        Assert.Equal(1, PlayerPrefs.GetInt("FreePointCount"));
        Boot.NoErrors();
    }

    [Fact]
    public void ADiamondSpinNeedsADiamondAndItsWarningHidesAfterThreeSecondsOrOnATap()
    {
        Boot.Game(3, 600);
        UI_LucklyRound wheel = Open<UI_LucklyRound>("LuckBtn", UiId.LucklyRound_View);
        // The player has no diamonds here, so each tap of this spin button shows the warning.
        Button spin = Boot.Button(wheel, "DemondSpinBtn");
        Boot.Click(spin);
        Assert.Equal("No Diamonds", Warning());
        ClosesAfter(UiId.NetWarning_Dialog, 3);
        Boot.Click(spin);
        Engine.Run(1);
        // A tap on the warning itself hides it before its three seconds are up.
        Boot.Click(Boot.Panel<UI_NetWarning>(UiId.NetWarning_Dialog).GetComponent<Button>());
        Assert.False(Boot.Showing(UiId.NetWarning_Dialog));
        Boot.Click(spin);
        Engine.Run(2);
        // A repeated tap restarts the countdown. The warning is still showing 2.9 s after the
        // later tap, although 4.9 s have passed since the earlier one.
        Boot.Click(spin);
        ClosesAfter(UiId.NetWarning_Dialog, 3);

        // With 2 diamonds the first spin costs one. The tap a second later, while the wheel turns,
        // spends nothing, leaving 1.
        P.PlayerDemond = 2;
        Boot.Click(spin);
        Engine.Run(1);
        Boot.Click(spin);
        Assert.Equal((1, "1"), (P.PlayerDemond, wheel.DemondText.text));
        Boot.NoErrors();
    }

    [Fact]
    public void DiamondsAndAdsBuyOfflineHoursUpToEight()
    {
        Boot.Game(5, 600);
        UI_OffLineEx_View view = Open<UI_OffLineEx_View>("OfflineBtn", UiId.OffLineEx_View);
        Button diamond = Boot.Button(view, "Body/DemondBtn"), video = Boot.Button(view, "Body/VideoBtn");
        // With no diamonds, no hours are bought and the warning shows.
        Boot.Click(diamond);
        Assert.Equal((0, "No Diamonds"), (P.PlayerHaveOfflineTime, Warning()));
        P.PlayerDemond = 2;
        // One diamond buys 3600 s, which is saved to PlayerPrefs at once.
        Boot.Click(diamond);
        Assert.Equal((1, 3600, 3600), (P.PlayerDemond, P.PlayerHaveOfflineTime, PlayerPrefs.GetInt("PlayerHaveOfflineTime")));
        // Each video adds 7200 s: 3600 + 3 × 7200 = 25200. A fourth would reach 32400, but the
        // total is capped at 28800 (eight hours).
        for (int i = 0; i < 3; i++)
        {
            Boot.Click(video);
            Engine.Step();
        }
        Assert.Equal((25200, 25200), (P.PlayerHaveOfflineTime, PlayerPrefs.GetInt("PlayerHaveOfflineTime")));
        Boot.Click(video);
        Engine.Step();
        Assert.Equal(28800, P.PlayerHaveOfflineTime);
        // At the cap a diamond tap spends nothing (still 1) and shows the maximum warning.
        Boot.Click(diamond);
        Assert.Equal((28800, 1, "Offline business hours have been the maximum!"), (P.PlayerHaveOfflineTime, P.PlayerDemond, Warning()));
        Boot.NoErrors();
    }

    [Fact]
    public void TheSuperStarAdOffersADoubleRewardThatCanBeGivenUp()
    {
        Boot.Game(1, 600);
        // The super star button is still hidden at 59 s and shows by 61 s.
        Engine.Run(59);
        Assert.False(Main.SuperStarBtn.activeSelf);
        Engine.Run(2);
        UI_SuperStar_Dialog dialog = Open<UI_SuperStar_Dialog>("SuperStarBtn", UiId.Super_star_Dialog);
        // The dialog's text comes from GetSuperData(1) and is compared to its Desc.
        SuprerStar star = GameManager._DataMgr.GetSuperData(1);
        Assert.Equal(star.Desc, dialog.DescText.text);
        Application.internetReachability = NetworkReachability.NotReachable;
        // While offline, the ad tap keeps the dialog and its ad button and shows the warning.
        Boot.Click(Boot.Button(dialog, "Body/AdBtn"));
        Engine.Step();
        Assert.Equal((true, true, "Ad Is Loading"), (Boot.Showing(UiId.Super_star_Dialog), dialog.AdBtn.activeSelf, Warning()));
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // Online, the dialog hides on the tap and returns one step later in its reward state, with
        // the main button hidden.
        Boot.Click(Boot.Button(dialog, "Body/AdBtn"));
        Assert.False(Boot.Showing(UiId.Super_star_Dialog));
        Engine.Step();
        Assert.Equal((true, false), (Boot.Showing(UiId.Super_star_Dialog), Main.SuperStarBtn.activeSelf));
        // The reward is star.Ratio times GetHouseUpgradeMoney_Basic(1), rounded to the nearest
        // int.
        int money = Mathf.RoundToInt(star.Ratio * GameData.GetHouseUpgradeMoney_Basic(1));
        Assert.Equal("$" + money, dialog.GoldText.text);
        ulong gold = P.PlayerGolde;
        Application.internetReachability = NetworkReachability.NotReachable;
        // While offline, the double keeps both the dialog and the warning and pays nothing.
        Boot.Click(Boot.Button(dialog, "Body/DoubleBtn"));
        Engine.Step();
        Assert.Equal((true, true, gold), (Boot.Showing(UiId.Super_star_Dialog), Boot.Showing(UiId.NetWarning_Dialog), P.PlayerGolde));
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Boot.Click(Boot.Button(dialog, "Body/DoubleBtn"));
        Engine.Step();
        // Online, the double pays at least twice the reward and shows a car for about three
        // seconds.
        Assert.True(P.PlayerGolde >= gold + 2ul * (ulong)money);
        Assert.Equal("+" + 2 * money, Anim().MoneyText.text);
        Assert.True(Main.SuperStarCarGo.activeSelf);
        Engine.Run(3.1f);
        Assert.False(Main.SuperStarCarGo.activeSelf);
        // The button is still hidden 178.1 s after the reward and shows again by 181.1 s.
        Engine.Run(175);
        Assert.False(Main.SuperStarBtn.activeSelf);
        Engine.Run(3);
        Assert.True(Main.SuperStarBtn.activeSelf);

        // Closing the reward state gives the reward up; the close locks the other buttons.
        Boot.Click(Boot.Button(Main, "SuperStarBtn"));
        Boot.Click(Boot.Button(dialog, "Body/AdBtn"));
        Engine.Step();
        Boot.Click(Boot.Button(dialog, "Body/CloseBtn"));
        Boot.Click(Boot.Button(dialog, "Body/DoubleBtn"));
        Engine.Run(0.5f);
        // After the close, the double tap pays nothing: no animation and no car.
        Assert.False(Boot.Showing(UiId.Super_star_Dialog) || Boot.Showing(UiId.UI_AnimaView) || Main.SuperStarCarGo.activeSelf);
        // The button stays hidden 170.5 s later, so giving the reward up still starts the wait.
        Engine.Run(170);
        Assert.False(Main.SuperStarBtn.activeSelf);
        Boot.NoErrors();
    }

    [Fact]
    public void SettingsMuteAndUnmuteAndContactOpensAMail()
    {
        Boot.Game(1, 600);
        UI_Setting_Dialog dialog = Open<UI_Setting_Dialog>("SettingBtn", UiId.Setting_Dialog);
        Button music = Boot.Button(dialog, "Body/MusicRow"), effects = Boot.Button(dialog, "Body/EffectRow");
        // Each row toggles its own audio source; both are muted after one tap each.
        Boot.Click(music);
        Boot.Click(effects);
        Assert.True(MusicController.Instance.BGAudioSource.mute && MusicController.Instance.EffectAudioSource.mute);
        // A muted row shows its Off child and hides On.
        Assert.Equal((false, true), (Active(music, "On"), Active(music, "Off")));
        // Unmuting music leaves effects muted, so the two rows are independent.
        Boot.Click(music);
        Assert.Equal((false, true, true), (MusicController.Instance.BGAudioSource.mute, MusicController.Instance.EffectAudioSource.mute, Active(music, "On")));
        Boot.Click(effects);
        Assert.False(MusicController.Instance.EffectAudioSource.mute);
        Boot.Click(Boot.Button(dialog, "Body/ContactBtn"));
        // The contact button opens a mailto: URL.
        Assert.StartsWith("mailto:", Application.OpenedURL);
        Boot.Click(dialog.CloseButton);
        ClosesAfter(UiId.Setting_Dialog, 0.52f);
        Boot.NoErrors();
    }

    [Fact]
    public void FourStarsOpenTheStorePageButThreeDoNot()
    {
        Boot.Game(1, 600);
        UI_Share_Dialog dialog = Open<UI_Share_Dialog>("ShareBtn", UiId.Share_Dialog);
        // Star2 lights the first three stars, indexes 0 to 2.
        Boot.Click(Boot.Button(dialog, "Body/Stars/Star2"));
        Assert.Equal(new[] { true, true, true, false, false }, dialog.StarArray.Select(s => s.activeSelf));
        Boot.Click(Boot.Button(dialog, "Body/ConfirmBtn"));
        // Confirming three stars opens no URL, leaves IsShare at 0 and closes the dialog.
        Assert.Equal((null, 0, false), (Application.OpenedURL, P.IsShare, Boot.Showing(UiId.Share_Dialog)));

        Boot.Click(Boot.Button(Main, "ShareBtn"));
        // A one-star confirm here also opens nothing, and the dialog is then opened again.
        Boot.Click(Boot.Button(dialog, "Body/Stars/Star0"));
        Boot.Click(Boot.Button(dialog, "Body/ConfirmBtn"));
        Boot.Click(Boot.Button(Main, "ShareBtn"));
        Boot.Click(Boot.Button(dialog, "Body/Stars/Star0"));
        Assert.True(dialog.StarArray[0].activeSelf);
        // Tapping the only lit star a second time clears every star.
        Boot.Click(Boot.Button(dialog, "Body/Stars/Star0"));
        Assert.DoesNotContain(dialog.StarArray, s => s.activeSelf);
        // Four stars (Star3) open the store page and set IsShare to 1. Opened from the main view,
        // no level-up view follows.
        Boot.Click(Boot.Button(dialog, "Body/Stars/Star3"));
        Boot.Click(Boot.Button(dialog, "Body/ConfirmBtn"));
        Assert.Contains("play.google.com", Application.OpenedURL);
        Engine.Run(0.6f);
        Assert.Equal((1, false), (P.IsShare, Boot.Showing(UiId.Player_Level_up_View)));
        Boot.NoErrors();
    }

    [Fact]
    public void TheFirstLevelUpOfTheDayAsksForARatingAndThenOpensTheLevelUpView()
    {
        // Level 1 with 60 exp is a full bar, and rating is not done yet, so the level-up tap shows
        // the share dialog first.
        Relaunch(Boot.Game(1, 600), 1, 60);
        Boot.Click(Main.TimeLevelUpBtn);
        Assert.Equal((true, false), (Boot.Showing(UiId.Share_Dialog), Boot.Showing(UiId.Player_Level_up_View)));
        UI_Share_Dialog dialog = Boot.Panel<UI_Share_Dialog>(UiId.Share_Dialog);
        Boot.Click(Boot.Button(dialog, "Body/Stars/Star1"));
        // Even a two-star confirm sets IsShare and IsTodayShowShare to 1 without opening a URL.
        Boot.Click(Boot.Button(dialog, "Body/ConfirmBtn"));
        Assert.Equal((null, 1, 1), (Application.OpenedURL, P.IsShare, P.IsTodayShowShare));
        // The level-up view follows between 0.4 s and 0.6 s after the confirm.
        Engine.Run(0.4f);
        Assert.False(Boot.Showing(UiId.Player_Level_up_View));
        Engine.Run(0.2f);
        Assert.True(Boot.Showing(UiId.Player_Level_up_View));
        Boot.NoErrors();
    }

    [Fact]
    public void LoadingNoticeAndCheerCloseOnTime()
    {
        Boot.Game(9, 5000);
        // Launching at house level 9 shows the notice and the loading view together.
        Assert.True(Boot.Showing(UiId.LeftBtsNotice_View) && Boot.Showing(UiId.Loading_View));
        Button background = Boot.Panel<UI_LeftBtsNotice_View>(UiId.LeftBtsNotice_View).GetComponent<Button>();
        // While loading is still up, a tap on the notice does not close it.
        Boot.Click(background);
        Engine.Run(0.5f);
        Assert.True(Boot.Showing(UiId.LeftBtsNotice_View));
        // Loading closes at about two seconds, within 1.95 to 2.1 s of Time.time. After that, the
        // same tap closes the notice within 0.5 s.
        Boot.RunUntil(() => !Boot.Showing(UiId.Loading_View), 2);
        Assert.InRange(Time.time, 1.95f, 2.1f);
        Boot.Click(background);
        Engine.Run(0.5f);
        Assert.False(Boot.Showing(UiId.LeftBtsNotice_View));

        // A house upgrade shows the cheer, playing "good" on track 0 in one of four skins, and it
        // closes after 1.5 s.
        Boot.Click(Main.HouseLevelUpBtn);
        Spine.Unity.SkeletonGraphic cheer = Boot.Panel<UI_Cheer>(UiId.CheerView)._SkeletonGraphic;
        Assert.Equal("good", cheer.AnimationState.GetCurrent(0).Animation.Name);
        Assert.Contains(cheer.Skeleton.Skin, new[] { "default", "red", "blue", "green" });
        ClosesAfter(UiId.CheerView, 1.5f);
        Boot.NoErrors();
    }
}
