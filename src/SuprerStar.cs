/*
 * One lucky-star entry: image number, description, required spot and coin-reward multiplier.
 */
using UnityEngine;
using _7766Lib;
using DG.Tweening;
using System.Xml.Serialization;
/**
 * 幸运星数据类
 * **/
public class SuprerStar
{
    /**幸运星的ID*/
    public int ID;
    public int desc_img;
    /**幸运星描述*/
    public string Desc;
    /**需要解锁的车位*/
    public int Lock_house;
    /**奖励金币倍数*/
    public float Ratio;
}
