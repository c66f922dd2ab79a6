using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J4 cars earn money, J5 tap a house, J6 gold car, J7 unlock a special car.</summary>
public class CarTests
{
    static Car WaitingCar()
    {
        return SpawnMgr.AllCarList.FirstOrDefault(c => c && c.gameObject.activeSelf && c.IsStarCD && c.QueueTimer > 1f);
    }

    [Fact]
    public void CarsDriveInPayAtTheCashPointAndLeave()
    {
        Boot.Game(1, 600);
        Boot.RunUntil(() => WaitingCar() != null, 30);
        Car car = WaitingCar();
        Assert.True(GameManager._HouseMgr.HouseTrans[0].LeftCDImage.transform.parent.gameObject.activeSelf
            || GameManager._HouseMgr.HouseTrans[0].RightCDImage.transform.parent.gameObject.activeSelf);
        ulong gold = Boot.Player.PlayerGolde;
        Boot.RunUntil(() => !car.IsStarCD, 10);
        Assert.Equal(gold + (ulong)car.CarCash, Boot.Player.PlayerGolde);
        Assert.Equal(car.IsPopUp ? 15 : 10, car.CarCash);
        Transform money = Boot.Children(SpawnMgr._SpawnPool.transform).FirstOrDefault(t => t.GetComponent<AutoDestoryMoneyText>() && t.gameObject.activeSelf);
        Assert.NotNull(money);
        Boot.RunUntil(() => !money.gameObject.activeSelf, 3);
        Boot.RunUntil(() => !car.gameObject.activeSelf, 20);
        Assert.DoesNotContain(car, SpawnMgr.AllCarList);
        Boot.NoErrors();
    }
}
