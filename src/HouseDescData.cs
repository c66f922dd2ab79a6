/*
 * Describes one parking spot by its ID, name and profit name.
 */
using UnityEngine;
using _7766Lib;
using DG.Tweening;
using System.Xml.Serialization;

public class HouseDescData
{
    /**车位的ID*/
    public int ID;
    /**车位的名*/
    public string Name;
    public string ProfitName;
}
