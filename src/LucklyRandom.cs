/*
 * Holds one lucky-coin row: four gold values and four bonus multipliers, all kept as strings that
 * callers must parse, plus 1/0 flags switching six features on.
 */
using UnityEngine;
using _7766Lib;
using DG.Tweening;
using System.Xml.Serialization;

/**
 * 幸运金币类
 * **/
public class LucklyRandom
{
    /**幸运金币的ID*/
    public int ID;
    /**金币随机数*/
    public string gold1;
    public string gold2;
    public string gold3;
    public string gold4;
    /**金钱加成倍数*/
    public string addvalue1;
    public string addvalue2;
    public string addvalue3;
    public string addvalue4;
    /**是否解锁成就系统（1是0否）*/
    public int AchievementOpen;
    /**是否解锁人工客服（1是0否）*/
    public int HandOpen;
    /**是否解锁店员（1是0否）*/
    public int UpDown;
    /**是否解锁管理员（1是0否）*/
    public int ManagerOpen;
    /**是否解锁双倍收成（1是0否）*/
    public int DoubleOpen;
    /**是否解锁食物系统（1是0否）*/
    public int FoodOpen;

}
