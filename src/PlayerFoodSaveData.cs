/*
 * Records one food item's saved state and the store spot it belongs to. The three-argument
 * constructor starts an item at level 1 with zero experience.
 */
using UnityEngine;
using _7766Lib;
using DG.Tweening;
using System.Xml.Serialization;

public class PlayerFoodSaveData
{
    /**食物的ID*/
    public int FoodID;
    /**食物的等级*/
    public int FoodLevel;
    /**食物的经验*/
    public int FoodExp;
    /**食物的的部门——增加的金钱百分比*/
    public float FoodIncreaseMoney;
    /**食物所属的店位ID*/
    public int OwnHouse;
    public PlayerFoodSaveData()
    {

    }
    public PlayerFoodSaveData(int _FoodID,float Money,int _OwnHouse)
    {
        FoodID = _FoodID;
        FoodLevel = 1;
        FoodExp = 0;
        FoodIncreaseMoney = Money;
        OwnHouse = _OwnHouse;
    }
}
