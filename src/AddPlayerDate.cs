/*
 * Holds one player's saved progress as public fields: level, coin total, upgrade levels for the
 * store, car, customer and offline features, plus spending and play counters and a bonus switch.
 * No behavior is attached.
 */
using UnityEngine;
using _7766Lib;
using DG.Tweening;
using System.Xml.Serialization;

public class AddPlayerDate
{
    /**玩家等级*/
    public int PlayerLevel;
    /**玩家金币数*/
    public ulong PlayerGolde;
    /**玩家拥有的店面等级*/
    public int HouseLevel;
    /**玩家拥有的等车时间长短等级*/
    public int CarTimeLevel;
    /**玩家拥有的车辆速度等级*/
    public int CarSpeedLevel;
    /**玩家拥有的车辆运气等级*/
    public int CarRandomLevel;
    /**玩家拥有的车辆状态收益加成等级*/
    public int CarRewardLevel;
    /**玩家拥有的客户运气收益等级*/
    public int PopRandomLevel;
    /**玩家拥有的客户金币收益等级*/
    public int PopReawdLevel;
    /**玩家拥有的离线时间等级*/
    public int OfflineLevel;
    /**玩家花费金币的总量*/
    public int CoinSpend;
    /**玩家游戏的总天数*/
    public int PlayDay;
    /**玩家游戏的总时间*/
    public int PlayTime;
    /**是否开启奖励加成功能（1是、0否）*/
    public int Bonus;
}
