/*
 * Drives the car loop of a started save the way a player would, through Boot: it waits for cars to
 * queue, taps houses and cars with simulated touches, and presses dialog buttons. It then asserts
 * on gold, queue timers, lane lists, spawn flags and the panels shown. Each test starts with
 * Boot.Game, which clears the game's static lists and flags and seeds Random with 7, so runs start
 * from the same state. CarTests covers paying at the cash point and lane queues, and CarTapTests
 * covers house taps, buffs, the gold car and special cars.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Cars earn money, tap a house, gold car, unlock a special car.</summary>
public class CarTests
{
    /// <summary>
    /// Returns the first car that is live, active and counting down (IsStarCD) with a QueueTimer
    /// above 1, so the caller can still watch it before it pays; null if there is none.
    /// </summary>
    static Car WaitingCar()
    {
        // The bare c test drops null list entries before any member is read.
        return SpawnMgr.AllCarList.FirstOrDefault(c => c && c.gameObject.activeSelf && c.IsStarCD && c.QueueTimer > 1f);
    }

    [Fact]
    public void CarsQueuePayAtTheCashPointAndLeave()
    {
        Boot.Game(1, 600);
        // The money label rises from where it spawns, wherever the pool stands.
        SpawnMgr._SpawnPool.transform.position = new Vector3(5, 0, 0);
        Boot.RunUntil(() => WaitingCar() != null, 30);
        Car car = WaitingCar();
        // While a car waits, at least one of house 0's two lane countdown images must be shown.
        Assert.True(GameManager._HouseMgr.HouseTrans[0].LeftCDImage.transform.parent.gameObject.activeSelf
            || GameManager._HouseMgr.HouseTrans[0].RightCDImage.transform.parent.gameObject.activeSelf);
        // Snapshot taken while the car still counts down, so the rise matches its payment alone,
        // e.g. 600 becomes 610.
        ulong gold = Boot.Player.PlayerGolde;
        Boot.RunUntil(() => !car.IsStarCD, 10);
        Assert.Equal(gold + (ulong)car.CarCash, Boot.Player.PlayerGolde);
        // At earning level 0 a car pays 10, or 15 if it popped up.
        Assert.Equal(car.IsPopUp ? 15 : 10, car.CarCash);
        // The active money label under the pool is the one spawned for this payment.
        Transform money = Boot.Children(SpawnMgr._SpawnPool.transform).FirstOrDefault(t => t.GetComponent<AutoDestoryMoneyText>() && t.gameObject.activeSelf);
        Assert.NotNull(money);
        Vector3 spawn = money.position;
        Engine.Run(2.1f);
        // After 2.1 s the label must sit within 0.1 of its spawn point plus (-0.25, 2.5, -0.5).
        Assert.True(Vector3.Distance(spawn + new Vector3(-0.25f, 2.5f, -0.5f), money.position) < 0.1f);
        Boot.RunUntil(() => !money.gameObject.activeSelf, 3);
        Boot.RunUntil(() => !car.gameObject.activeSelf, 20);
        // A car that has left must also be gone from AllCarList, not just hidden.
        Assert.DoesNotContain(car, SpawnMgr.AllCarList);
        Boot.NoErrors();
    }
    [Fact]
    public void ALongWaitQueuesCarsBehindEachOtherUpToSixALane()
    {
        Boot.Game(1, 600);
        // The test relies on this entry to make the wait at house 0 long enough for the left lane
        // to fill within 90 s.
        DataMgr.CDExtraArray[0] = -100;
        Engine.Run(90);
        SpawnCar spawn = GameManager._HouseMgr.HouseTrans[0];
        Assert.Equal(SpawnMgr.MaxLine, spawn.CarLeftQueueList.Count);
        float[] x = spawn.CarLeftQueueList.Select(c => c.transform.position.x).OrderBy(v => v).ToArray();
        // With x sorted, every gap between neighbours must exceed 0.5, so no two queued cars
        // overlap.
        for (int i = 1; i < x.Length; i++) Assert.True(x[i] - x[i - 1] > 0.5f, "cars overlap at " + x[i]);
        // Only the front car of the full lane counts down.
        Assert.Single(spawn.CarLeftQueueList, c => c.IsStarCD);
        Boot.NoErrors();
    }
}


public class CarTapTests
{
    [Fact]
    public void TappingAHouseHalvesTheWaitAndBouncesItsParts()
    {
        Boot.Game(5, 600);
        // A timer above 1.5 leaves room to see it halved.
        Boot.RunUntil(() => SpawnMgr.AllCarList.Any(c => c.IsStarCD && c.QueueTimer > 1.5f), 40);
        Car car = SpawnMgr.AllCarList.First(c => c.IsStarCD && c.QueueTimer > 1.5f);
        Transform part = GameManager._HouseMgr.HouseTrans[0].transform.GetChild(0);
        float y = part.position.y;
        // A Began touch 1.5 right of and 2.2 above the first house part, which lands on house 0.
        Input.SetTouches(new Touch { position = GameManager._CarmerMgr.MainCamera.WorldToScreenPoint(part.position + new Vector3(1.5f, 2.2f, 0)), phase = TouchPhase.Began });
        float before = car.QueueTimer;
        SpawnCar spawn = GameManager._HouseMgr.HouseTrans[0];
        Car mover = spawn.CarLeftQueueList.Concat(spawn.CarRightQueueList).FirstOrDefault(c => !c.IsStarCD && !c.IsConneted);
        Engine.Step();
        Input.SetTouches();
        // One frame with the touch, then one without, so the tap registers once.
        Engine.Step();
        // Halved, less up to 0.15 for frames of countdown, e.g. 3.0 must land in 1.35..1.5.
        Assert.InRange(car.QueueTimer, before / 2 - 0.15f, before / 2);
        // A moving lane car is sped up to 1.4 times its CarSpeed.
        Assert.True(mover == null || Mathf.Approximately(mover.CarSpeed * 1.4f, mover._SplineMove.speed));
        Engine.Run(0.1f);
        Assert.True(part.position.y > y);
        Engine.Run(1);
        // The part first rises, then returns to within 0.01 of its height a second later.
        Assert.InRange(part.position.y, y - 0.01f, y + 0.01f);
        Boot.NoErrors();
    }

    [Fact]
    public void ABuffOnTheLastHouseOpensItsPanelWhenTheHouseIsTapped()
    {
        Boot.Game(1, 600);
        // Puts a Fame buff on house 0 directly, without waiting for a drop.
        GameManager._HouseMgr.SetBuffActive(Buff.Fame, 0);
        Boot.TapHouse(0);
        Assert.True(Boot.Showing(UiId.BuffDrop_View));
        Assert.Equal("Cleaner", Boot.Panel<UI_BuffDrop_View>(UiId.BuffDrop_View).TitleText.text);
        // Opening the panel clears the house's buff state to Null.
        Assert.Equal(Buff.Null, GameManager._HouseMgr.HouseTrans[0]._BuffState);
    }

    /// <summary>
    /// Looks for a live, active car of the type with x strictly between -3 and 3.
    /// </summary>
    static Car Find(CarType type)
    {
        return SpawnMgr.AllCarList.FirstOrDefault(c => c && c.gameObject.activeSelf && c._CarType == type && c.transform.position.x < 3f && c.transform.position.x > -3f);
    }

    [Fact]
    public void TappingTheGoldCarGivesSixtySecondsOfTripleEarnings()
    {
        Boot.Game(1, 600);
        Boot.RunUntil(() => Find(CarType.Gold) != null, 90);
        // The tap lands 0.4 above the car's position.
        Boot.TapWorld(Find(CarType.Gold).transform.position + new Vector3(0, 0.4f, 0));
        Assert.True(Boot.Showing(UiId.Gold_car_Dialog));
        UI_Gold_Car_Dialog dialog = Boot.Panel<UI_Gold_Car_Dialog>(UiId.Gold_car_Dialog);
        Assert.Equal("60 seconds", dialog.DesText.text);
        // Tapping takes the gold car out of GoldCarList.
        Assert.Empty(SpawnMgr.GoldCarList);
        Boot.Click(dialog.CollectButton);
        Engine.Run(1);
        Assert.False(Boot.Showing(UiId.Gold_car_Dialog));
        Assert.True(SpawnMgr.IsGoldCarClick);
        // While the bonus runs, the main view's point rate is 3; after the 60 s it falls back to
        // 1.
        Assert.Equal(3f, UI_MainView.Instance.GetPointRate());
        Engine.Run(60);
        Assert.False(SpawnMgr.IsGoldCarClick);
        Assert.Equal(1f, UI_MainView.Instance.GetPointRate());
        Boot.NoErrors();
    }

    [Fact]
    public void ABusyHouseWhoseLaneIsOftenFullStillGetsItsGoldCar()
    {
        Boot.Game(15, 600);
        // Raises house 1's HouseCarRandomLevel to 5 so its left lane fills often.
        DataMgr.HouseCarRandomLevel[1] = 5;
        SpawnCar spawn = GameManager._HouseMgr.HouseTrans[1];
        int full = 0;
        // Steps for up to 75 s or until a gold car is queued, counting the frames in which house
        // 1's left lane holds MaxLine cars.
        for (float t = 0; t < 75 && SpawnMgr.GoldCarList.Count == 0; t += Engine.DeltaTime)
        {
            Engine.Step();
            if (spawn.CarLeftQueueList.Count == SpawnMgr.MaxLine) full++;
        }
        // More than 300 full frames shows the lane really was congested.
        Assert.True(full > 300, "the lane was full in " + full + " frames");
        Assert.Equal(1, Assert.Single(SpawnMgr.GoldCarList).HouseIndex);
        Boot.NoErrors();
    }

    [Fact]
    public void TheGoldCarDoubledByAnAdLastsThreeMinutesAndNeedsTheNetwork()
    {
        Boot.Game(1, 600);
        Boot.RunUntil(() => Find(CarType.Gold) != null, 90);
        Boot.TapWorld(Find(CarType.Gold).transform.position + new Vector3(0, 0.4f, 0));
        UI_Gold_Car_Dialog dialog = Boot.Panel<UI_Gold_Car_Dialog>(UiId.Gold_car_Dialog);
        // Without a network, the double button opens NetWarning_Dialog instead.
        Application.internetReachability = NetworkReachability.NotReachable;
        Boot.Click(dialog.DoubleButton);
        Assert.True(Boot.Showing(UiId.NetWarning_Dialog));
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Boot.Click(dialog.DoubleButton);
        Engine.Run(1);
        Assert.Equal("180 seconds", dialog.DesText.text);
        // The countdown has already started after the 1 s run, so 178..180 is accepted.
        Assert.InRange(SpawnMgr.GoldCarContinusTimes, 178f, 180f);
        Boot.NoErrors();
    }

    [Fact]
    public void TappingAnUnownedSpecialCarUnlocksItAndItsLaterVisitsPayItsBonus()
    {
        Boot.Game(1, 600);
        // Special cars are rare, so this waits up to 600 s.
        Boot.RunUntil(() => Find(CarType.Spec_NotHave) != null, 600);
        Car car = Find(CarType.Spec_NotHave);
        // Checks the car's third child is shown before the tap.
        Assert.True(car.transform.GetChild(2).gameObject.activeSelf);
        Boot.TapWorld(car.transform.position + new Vector3(0, 0.4f, 0));
        Assert.Equal(CarType.Spec_Have, car._CarType);
        // The tap turns the car into Spec_Have and records its prefab id as owned.
        Assert.Contains(car.LoadPrefabID, DataMgr.PlayerHaveCarList);
        Assert.True(Boot.Showing(UiId.Car_View));
        UI_Car_View view = Boot.Panel<UI_Car_View>(UiId.Car_View);
        Assert.Equal("GET NEW CAR", view.NewText.text);
        view.OnCloseClick();
        Engine.Run(0.1f);
        // Within 0.1 s of closing, a CarImage child appears under the main view.
        Assert.Contains(Boot.Children(UI_MainView.Instance.transform), t => t.name.StartsWith("CarImage"));
        Engine.Run(1);
        Assert.False(Boot.Showing(UiId.Car_View));

        // The car's addgold, truncated to int.
        int bonus = (int)GameManager._DataMgr.GetCarDataByID(car.LoadPrefabID).addgold;
        Boot.RunUntil(() => SpawnMgr.AllCarList.Any(c => c._CarType == CarType.Spec_Have && c.IsStarCD && !c.IsPopUp), 900);
        Car visit = SpawnMgr.AllCarList.First(c => c._CarType == CarType.Spec_Have && c.IsStarCD && !c.IsPopUp);
        // A later visit that did not pop up pays the base 10 plus the bonus, e.g. 10 + 5 = 15.
        Assert.Equal(10 + bonus, visit.CarCash);
        Boot.NoErrors();
    }
}
