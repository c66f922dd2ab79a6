/*
 * Holds static state shared by all cars: the car lists, pooled prefabs, sprites and buff flags.
 * Start loads these from Resources and finds the pool, so despawning needs Start to have run
 * first. The other methods walk AllCarList and, against DataMgr.BuffList or the house the player
 * is at, change each car's speed, effect children or cooldown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

public class SpawnMgr : MonoBehaviour
{
    [HideInInspector]
    public static float CavaseScale = 0.0003f;
    /// <summary>
    /// 所有車輛List
    /// </summary>
    public static List<Car> AllCarList = new List<Car>();
    /// <summary>
    /// 特賞金車List
    /// </summary>
    public static List<Car> GoldCarList = new List<Car>();

    public static PathologicalGames.SpawnPool _SpawnPool;
    public static GameObject GoldCarPrefab;
    public static GameObject MoneyTextPrefab;
    public static GameObject SpecMoneyTextPrefab;

    public static List<Car> AllSpecCarList = new List<Car>();

    [HideInInspector]
    public static bool Is100GenCar = false;
    [HideInInspector]
    public static bool IsZeroGenCar = false;
    [HideInInspector]
    public static bool IsTouch = false;
    [HideInInspector]
    public static bool Is100PopUp = false;
    [HideInInspector]
    public static bool IsThreeTimeGold = false;
    [HideInInspector]
    public static bool IsZeroCD = false;
    [HideInInspector]
    public static bool IsFameUp = false;
    [HideInInspector]
    public static bool IsEarningDouble = false;
    [HideInInspector]
    public static bool IsFmaeDouble = false;
    [HideInInspector]
    public static bool IsCD_Double = false;
    [HideInInspector]
    public static bool IsSpeed_Double = false;

    /// <summary>
    /// 笑臉圖案
    /// </summary>
    public static Sprite SmileSprite;
    /// <summary>
    /// 愛心圖案
    /// </summary>
    public static Sprite LoveSprite;

    public static bool IsGoldCarClick = false;
    public static bool IsAllowGenCar = true;

    /// <summary>
    /// Scratch field reused by both speed methods for the car being checked.
    /// </summary>
    private static SWS.splineMove SplineMove;

    public static float[] CarOrgSpeed_Arry;

    public static int MaxLine = 6;

    public static float GoldCarContinusTimes = 0f;

    /// <summary>
    /// 自己產生的車id
    /// </summary>
    public static uint IncreaseCarID = 0;

	IEnumerator Start()
	{
        _SpawnPool = GameObject.Find("PoolMgr").GetComponent<PathologicalGames.SpawnPool>();
        GoldCarPrefab = Resources.Load<GameObject>("Prefabs/Car/Gold");
        MoneyTextPrefab = Resources.Load<GameObject>("Prefabs/Other/MoneyText");
        SpecMoneyTextPrefab = Resources.Load<GameObject>("Prefabs/Other/SpecMoneyText");
        SmileSprite = Resources.Load<Sprite>("Smile/Smile");
        LoveSprite = Resources.Load<Sprite>("Smile/Love");
        yield return null;
	}

    public static void RemoveGoldCar()
    {
        // Entries that were destroyed test false and are skipped, as are inactive ones, which
        // avoids despawning them twice.
        for (int i = 0; i < SpawnMgr.GoldCarList.Count; i++)
        {
            if (SpawnMgr.GoldCarList[i])
            {
                if (SpawnMgr.GoldCarList[i].gameObject.activeInHierarchy)
                {
                    SpawnMgr._SpawnPool.Despawn(SpawnMgr.GoldCarList[i].transform);
                }
            }
        }
        // The list is emptied even when some entries were skipped.
        SpawnMgr.GoldCarList.Clear();
    }

    /// <summary>
    /// For each car whose spline house matches any buff entry, passes half its current spline speed
    /// to ChangeCarSpeed, so a speed of 10 becomes 5, and shows the second effect object. The break
    /// makes a house listed in several buffs change only once.
    /// </summary>
    public static void SetHouseCarSpeedToDouble()
    {
        for (int i = 0; i < AllCarList.Count; i++)
        {
            SplineMove = AllCarList[i]._SplineMove;
            for (int j = 0; j < DataMgr.BuffList.Count; j++)
            {
                if (SplineMove)
                {
                    if (SplineMove.HouseID == DataMgr.BuffList[j].HouseIndex)
                    {
                        AllCarList[i].ChangeCarSpeed(SplineMove.speed / 2f);
                        ResetCarPar(SplineMove.transform, true);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reverses the other speed method by doubling the current speed, so 5 becomes 10. Because each
    /// method works on the current speed, they only cancel out when called in alternation.
    /// </summary>
    public static void SetHouseCarSpeedToNormal()
    {
        for (int i = 0; i < AllCarList.Count; i++)
        {
            SplineMove = AllCarList[i]._SplineMove;
            for (int j = 0; j < DataMgr.BuffList.Count; j++)
            {
                if (SplineMove)
                {
                    if (SplineMove.HouseID == DataMgr.BuffList[j].HouseIndex)
                    {
                        AllCarList[i].ChangeCarSpeed(SplineMove.speed * 2f);
                        ResetCarPar(SplineMove.transform, false);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Of the two objects under child 1's first child, exactly one ends up active: index 1 when
    /// sped up and index 0 otherwise.
    /// </summary>
    static void ResetCarPar(Transform trans, bool IsSpeedUp)
    {
        if(IsSpeedUp)
        {
            trans.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(false);
            trans.GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(true);
        }else{
            trans.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(true);
            trans.GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns true only when one buff entry matches both the house and the buff type.
    /// </summary>
    public static bool IsBuffStateDouble(int houseIndex, Buff _Buff)
    {
        for (int i = 0; i < DataMgr.BuffList.Count; i++)
        {
            if (DataMgr.BuffList[i].HouseIndex == houseIndex && DataMgr.BuffList[i]._Buff == _Buff)
            {
                return true;
            }
        }
        return false;
    }

    public static void SetCarCD()
    {
        for (int i = 0; i < AllCarList.Count; i++)
        {
            // Gold cars never get a cooldown.
            if (AllCarList[i]._CarType == CarType.Gold) { continue; }
            // Only cars at the current house that are not out of line are updated. Cars with
            // IsStarCD set get their own cooldown routine.
            if (AllCarList[i].HouseIndex == GameManager._HouseMgr.StayHouseIndex && !AllCarList[i].IsOutLine)
            {
                if (AllCarList[i].IsStarCD)
                {
                    AllCarList[i].SetCarCDByIsStarCD();
                }
                else
                {
                    AllCarList[i].SetCarCD();
                }
            }
        }
    }

    public static void SetCarSpeed()
    {
        for (int i = 0; i < AllCarList.Count; i++)
        {
            // Cars at other houses keep their speed until the player stays at their house.
            if (AllCarList[i].HouseIndex == GameManager._HouseMgr.StayHouseIndex)
            {
                AllCarList[i].SetCarSpeed();
            }
        }
    }
}
