using UnityEngine;

/// <summary>
/// The house stats cars and upgrades use, worked out from the upgrade levels in DataMgr, the extras
/// bought with ads, the timed buffs and the earning tables. A house index is 0-based; -1 means the
/// house in view.
/// </summary>
public static class GameData
{
    /// <summary>
    /// The +20% of a hired buff, and the share of a total that a watched ad adds for good.
    /// </summary>
    public static float Rate = 0.2f;

    //每个店铺的收益表
    private static int[][][] LevelTables =
    {
        value_1_data.Level,
        value_2_data.Level,
        value_3_data.Level,
        value_4_data.Level,
        value_5_data.Level,
        value_6_data.Level,
        value_7_data.Level,
        value_8_data.Level,
        value_9_data.Level,
        value_10_data.Level,
    };

    /// <summary>
    /// Money a car pays at the house's cash point: the table earning of its earning level plus the
    /// extra, +20% while the Earning buff runs, doubled while SpawnMgr.IsEarningDouble.
    /// </summary>
    public static float GetTotalEarning(int houseIndex = -1)
    {
        int h = GetHouseIndex(houseIndex);
        float earning = GetLevelTable(h)[DataMgr.HouseCarRewardLevel[h]][0] + DataMgr.EarningExtraArray[h];
        if (SpawnMgr.IsBuffStateDouble(h, Buff.Earning))
        {
            earning *= 1f + Rate;
        }
        if (SpawnMgr.IsEarningDouble)
        {
            earning *= 2f;
        }
        return earning;
    }

    /// <summary>
    /// Cars a minute at the house: 20, +10% for each of the house's own levels, +2 a car-luck level,
    /// plus the extra; +20% while the Fame buff runs, doubled while SpawnMgr.IsFmaeDouble.
    /// </summary>
    public static float GetTotalFame(int houseIndex = -1)
    {
        int h = GetHouseIndex(houseIndex);
        int subLevel = Mathf.Clamp(GameManager._DataMgr._PlayerData.HouseLevel - 10 * h, 0, 10);
        float fame = 20f * (1f + 0.1f * subLevel) + 2f * DataMgr.HouseCarRandomLevel[h] + DataMgr.FameExtraArray[h];
        if (SpawnMgr.IsBuffStateDouble(h, Buff.Fame))
        {
            fame *= 1f + Rate;
        }
        if (SpawnMgr.IsFmaeDouble)
        {
            fame *= 2f;
        }
        return fame;
    }

    /// <summary>
    /// Seconds a car waits at the cash point: 3, less 0.1 a car-time level and the extra, at least
    /// 0.2; -20% while the CD buff runs, halved while SpawnMgr.IsCD_Double, 0 while SpawnMgr.IsZeroCD.
    /// </summary>
    public static float GetTotalCD(int houseIndex = -1)
    {
        int h = GetHouseIndex(houseIndex);
        if (SpawnMgr.IsZeroCD)
        {
            return 0f;
        }
        float cd = Mathf.Max(3f - 0.1f * DataMgr.HouseCarTimeLevel[h] - DataMgr.CDExtraArray[h], 0.2f);
        if (SpawnMgr.IsBuffStateDouble(h, Buff.CD))
        {
            cd *= 1f - Rate;
        }
        if (SpawnMgr.IsCD_Double)
        {
            cd /= 2f;
        }
        return cd;
    }

    /// <summary>
    /// Car speed at the house: 1.5, +0.1 a speed level, plus the extra; +20% while the Speed buff
    /// runs, doubled while SpawnMgr.IsSpeed_Double.
    /// </summary>
    public static float GetTotalTraffice(int houseIndex = -1)
    {
        int h = GetHouseIndex(houseIndex);
        float speed = 1.5f + 0.1f * DataMgr.HouseCarSpeedLevel[h] + DataMgr.SpeedExtraArray[h];
        if (SpawnMgr.IsBuffStateDouble(h, Buff.Speed))
        {
            speed *= 1f + Rate;
        }
        if (SpawnMgr.IsSpeed_Double)
        {
            speed *= 2f;
        }
        return speed;
    }

    /// <summary>
    /// Share of each payout the house keeps as profit (cars add twice this): 0.05, +0.01 an
    /// offline level.
    /// </summary>
    public static float GetToatlOffline(int houseIndex)
    {
        return 0.05f + 0.01f * DataMgr.HouseOfflineLevel[houseIndex];
    }

    /// <summary>
    /// Cost of the house upgrade from the given house level: 200, +15% a level.
    /// </summary>
    public static int GetHouseUpgradeMoney_Basic(int houseLevel)
    {
        return Mathf.RoundToInt(200f * Mathf.Pow(1.15f, houseLevel - 1));
    }

    /// <summary>
    /// Cost of the house's next earning level, read at the level the key names.
    /// </summary>
    public static int GetHouseUpgrade1_Property(int houseIndex, int key)
    {
        return GetLevelTable(houseIndex)[GetKeyLevel(houseIndex, key)][1];
    }

    /// <summary>
    /// Earning the house's next earning level adds, read at the level the key names; 0 at the last
    /// level.
    /// </summary>
    public static int GetHouseEarning_Property(int houseIndex, int key)
    {
        int[][] table = GetLevelTable(houseIndex);
        int level = GetKeyLevel(houseIndex, key);
        if (level + 1 >= table.Length)
        {
            return 0;
        }
        return table[level + 1][0] - table[level][0];
    }

    /// <summary>
    /// Called when the house's Earning buff (a BuffState in DataMgr.BuffList) starts or ends:
    /// refreshes the earning shown.
    /// </summary>
    public static void SetExtraEarning(int houseIndex, bool isOn)
    {
        UI_MainView.Instance.UpdateEarningState();
    }

    /// <summary>
    /// Called when the house's Fame buff starts or ends: rebuilds its spawn timers and refreshes the
    /// fame shown.
    /// </summary>
    public static void SetExtraFame(int houseIndex, bool isOn)
    {
        SpawnController.Instance.GetSpawnCar(houseIndex).InitSpwanTimerArray();
        UI_MainView.Instance.UpdateFameState();
    }

    /// <summary>
    /// Called when the house's CD buff starts or ends: resets the waiting cars' CDs and refreshes
    /// the CD shown.
    /// </summary>
    public static void SetExtraCD(int houseIndex, bool isOn)
    {
        SpawnMgr.SetCarCD();
        UI_MainView.Instance.UpdateSpeed_CD_State();
    }

    /// <summary>
    /// Called when the house's Speed buff starts or ends: resets the cars' speeds and refreshes the
    /// speed shown.
    /// </summary>
    public static void SetExtraSpeed(int houseIndex, bool isOn)
    {
        SpawnMgr.SetCarSpeed();
        UI_MainView.Instance.UpdateTrifficState();
    }

    /// <summary>
    /// The house index, or the house in view for -1.
    /// </summary>
    private static int GetHouseIndex(int houseIndex)
    {
        return houseIndex < 0 ? GameManager._HouseMgr.StayHouseIndex : houseIndex;
    }

    /// <summary>
    /// The earning table of the house: row L is { money a car pays, cost of the next level }.
    /// </summary>
    private static int[][] GetLevelTable(int houseIndex)
    {
        return LevelTables[houseIndex];
    }

    /// <summary>
    /// The table row the key names. TaskKey.HouseLevel, the only key, is the house's current earning
    /// level.
    /// </summary>
    private static int GetKeyLevel(int houseIndex, int key)
    {
        return DataMgr.HouseCarRewardLevel[houseIndex];
    }
}
