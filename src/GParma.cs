/*
 * Defines the car types and a buff-rate record, plus GParma, a scene singleton of tuning values:
 * money text colours, buff timers, offline limits and per-slot maximum levels. Awake publishes
 * Instance and fills MaxSpeLevel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// In Car, Spec_NotHave cars show an arrow and pay nothing, Spec_Have cars add SpecCarAddGold, and
/// Gold cars skip the payout in LineEnd.
/// </summary>
public enum CarType
{
    Normal,
    Spec_NotHave,
    Spec_Have,
    Gold,
}

public class LucklyRate
{
    //暴击倍数
    public float Rate;
    public float LeftTimer;
}

public class GParma : MonoBehaviour {
    public static GParma Instance;

    public Color Money_Normal;
    public Color Money_Spec;
    public Color Money_Normal_PopUp;
    public Color Money_Spec_PopUp;
    public Color Shadow_Color;
    public Color OutLine_Color;

    [HideInInspector]
    public List<LucklyRate> LucklyRateList = new List<LucklyRate>();
    public System.Action ShowFoodAction;
    private void Awake()
    {
        Instance = this;
        // Each slot is two less than its table's level count, so 12 levels give 10; value_1_data
        // through value_10_data fill slots 0 to 9.
        MaxSpeLevel[0] = value_1_data.Level.Length - 2;
        MaxSpeLevel[1] = value_2_data.Level.Length - 2;
        MaxSpeLevel[2] = value_3_data.Level.Length - 2;
        MaxSpeLevel[3] = value_4_data.Level.Length - 2;
        MaxSpeLevel[4] = value_5_data.Level.Length - 2;
        MaxSpeLevel[5] = value_6_data.Level.Length - 2;
        MaxSpeLevel[6] = value_7_data.Level.Length - 2;
        MaxSpeLevel[7] = value_8_data.Level.Length - 2;
        MaxSpeLevel[8] = value_9_data.Level.Length - 2;
        MaxSpeLevel[9] = value_10_data.Level.Length - 2;
    }

    public static int[] MaxSpeLevel = new int[10];
    public Color EmisonColor;
    /// <summary>
    /// 36000 seconds, i.e. 10 hours.
    /// </summary>
    public const int MaxOfflineTime = 10 * 60 * 60;
    public static float OfflineLineRate = 6e-3f;
    public float PointBuffTimer = 7200f;
    public float CarReturnProfitRate = .3f;

    public int BuffNormalTimer = 60;
    public int BuffADTimer = 3000;
    public float BuffCDTimer = 120f;
    public float RecordCDBuffTimer = 120f;
}
