/*
 * Loads, keeps and saves the player's progress and the game's static tables for a Unity scene.
 * ReadAllData starts one coroutine per source. ReadPlayerData reads PlayerPrefs keys into private
 * staging fields and copies them into _PlayerData through InitPlayerData. It then works out the
 * absence since the last save, expands the underscore-separated strings into the static lists and
 * per-house arrays, and saves at once. The table readers load JSON TextAssets from Resources with
 * LitJson into dictionaries for the lookup methods, and each sets its own ready flag.
 * SavePlayerData rebuilds the saved strings from the static lists and arrays, so
 * ChangePlayerStringToList must run before any save.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using LitJson;

/// <summary>
/// Instance fields hold the parsed tables, _PlayerData and the load-time staging values. The static
/// lists and arrays hold the player's collections and per-house levels, which any class can reach
/// without a DataMgr reference.
/// </summary>
public class DataMgr : MonoBehaviour
{
    /// <summary>
    /// 离线时间
    /// </summary>
    [HideInInspector]
    public int PlayerOffNetTime;

    /// <summary>
    /// 存储每个房子的离线金币
    /// </summary>
    [HideInInspector]
    public int[] HouseProfit;

    /// <summary>
    /// 玩家数据的本地数据
    /// </summary>
    [HideInInspector]
    public PlayerData _PlayerData = new PlayerData();

    /// <summary>
    /// 附加玩家数据
    /// </summary>
    [HideInInspector]
    public AddPlayerDate _AddPlayerData = new AddPlayerDate();

    /// <summary>
    /// 幸运转盘数据
    /// </summary>
    [HideInInspector]
    public LucklyRandom _LucklyRandom = new LucklyRandom();

    /// <summary>
    /// 玩家数据本地数据是否准备就绪
    /// </summary>
    [HideInInspector]
    public bool IsPlayerDataReady;

    /// <summary>
    /// 玩家经验表是否准备就绪
    /// </summary>
    [HideInInspector]
    public bool IsPlayExpDataReady;

    /// <summary>
    /// 房子的描述数据是否准备就绪
    /// </summary>
    [HideInInspector]
    public bool IsHouseDescDataReady;

    /// <summary>
    /// 明星数据是否准备就绪
    /// </summary>
    [HideInInspector]
    public bool IsSuperStarDataReady;

    /// <summary>
    /// 房子动画数据是否准备就绪
    /// </summary>
    [HideInInspector]
    public bool IsHouseAnimDataReady;

    /// <summary>
    /// 幸运转盘配置是否准备就绪
    /// </summary>
    [HideInInspector]
    public bool IsLuckRandomReady;

    /// <summary>
    /// 食物数据是否准备就绪
    /// </summary>
    [HideInInspector]
    public bool IsReadFoodDataReady;

    /// <summary>
    /// 车数据是否准备就绪
    /// </summary>
    [HideInInspector]
    public bool IsReadCarDataReady;

    /// <summary>
    /// True when PlayerPrefs still held the HaveFoodID key at load. ChangePlayerStringToList sets
    /// it, and ReadFoodData then rebuilds the owned food list from that key through
    /// SetFor112Version instead of from HaveFoodList.
    /// </summary>
    private bool Is112Version;

    /// <summary>
    /// Buff数据
    /// </summary>
    public static List<BuffState> BuffList = new List<BuffState>();

    /// <summary>
    /// 经验表
    /// </summary>
    private Dictionary<int, PlayerExpData> ExpDic = new Dictionary<int, PlayerExpData>(100);

    /// <summary>
    /// 房子的描述数据
    /// </summary>
    private Dictionary<int, HouseDescData> HouseDescDic = new Dictionary<int, HouseDescData>(10);

    /// <summary>
    /// 明星数据
    /// </summary>
    private Dictionary<int, SuprerStar> SuperStarDic = new Dictionary<int, SuprerStar>(22);

    /// <summary>
    /// 食物数据字典
    /// </summary>
    private Dictionary<int, FoodData> FoodDic = new Dictionary<int, FoodData>(30);

    /// <summary>
    /// 车的数据字典
    /// </summary>
    private Dictionary<int, CarData> CarDic = new Dictionary<int, CarData>(34);

    /// <summary>
    /// 存储食物精灵数据
    /// </summary>
    public static Dictionary<int, Sprite> FoodSpriteDic = new Dictionary<int, Sprite>(30);

    /// <summary>
    /// 存储食物新精灵数据
    /// </summary>
    public static Dictionary<int, Sprite> NewFoodSpriteDic = new Dictionary<int, Sprite>(30);

    /// <summary>
    /// 玩家等级
    /// </summary>
    private int PlayerLevel = 1; //注 尽量不要修改这个数值

    /// <summary>
    /// 经验值
    /// </summary>
    private float PlayerExp;

    /// <summary>
    /// 玩家的金币
    /// </summary>
    private ulong PlayerGolde = 600;//注 尽量不要修改这个数值

    /// <summary>
    /// 最后登录时间
    /// </summary>
    private string LastLoginTime;

    /// <summary>
    /// 房子等级
    /// </summary>
    private int HouseLevel = 1;//注 尽量不要修改这个数值

    /// <summary>
    /// 车的时间等级
    /// </summary>
    private string CarTimeLevel = "0_0_0_0_0_0_0_0_0_0_";

    /// <summary>
    /// 车的速度等级
    /// </summary>
    private string CarSpeedLevel = "0_0_0_0_0_0_0_0_0_0_";

    /// <summary>
    /// 车的随机率等级
    /// </summary>
    private string CarRandomLevel = "0_0_0_0_0_0_0_0_0_0_";

    /// <summary>
    /// 车的奖励等级
    /// </summary>
    private string CarRewardLevel = "0_0_0_0_0_0_0_0_0_0_";

    /// <summary>
    /// 名人随机率等级
    /// </summary>
    private string PopRandomLevel = "0_0_0_0_0_0_0_0_0_0_";

    /// <summary>
    /// 名人奖励等级
    /// </summary>
    private string PopReawdLevel = "0_0_0_0_0_0_0_0_0_0_";

    /// <summary>
    /// 离线金币
    /// </summary>
    private string OfflineLevel = "0_0_0_0_0_0_0_0_0_0_";

    /// <summary>
    /// 左边按钮引导状态
    /// </summary>
    private int LeftBtnGuidState;

    /// <summary>
    /// 引导状态
    /// </summary>
    private int GuidState;

    /// <summary>
    /// 是否分享
    /// </summary>
    private int IsShare = 0;

    /// <summary>
    /// 每天是否显示关注盒子
    /// </summary>
    private int IsTodayShowShare = 0;//注 每天置0

    /// <summary>
    /// 点击率
    /// </summary>
    private string PointRate = string.Empty;

    /// <summary>
    /// 需求的点击次数
    /// </summary>
    private int PlayerDemond;

    /// <summary>
    /// 免费抽奖的次数
    /// </summary>
    private int FreePointCount;

    /// <summary>
    /// 玩家拥有食物ID以及等级
    /// </summary>
    private string HaveFoodList = String.Empty;

    /// <summary>
    /// 玩家拥有的车ID
    /// </summary>
    private string HaveCarID = String.Empty;

    /// <summary>
    /// 玩家点击食物解锁的集合
    /// </summary>
    private string ClickFoodID = String.Empty;

    /// <summary>
    /// 玩家点击车解锁集合
    /// </summary>
    private string ClickCarID = String.Empty;

    /// <summary>
    /// 点击大于100的玩家获取100的需求量后,再点击就获得1
    /// </summary>
    private int IsFirstGetDemand = 0;

    /// <summary>
    /// 玩家手势引导
    /// </summary>
    private int PlayerHandGuid = 3;

    /// <summary>
    /// 玩家的离线收益
    /// </summary>
    private string HouseOffilneGoldArray = string.Empty;

    /// <summary>
    /// 玩家拥有的在线时长
    /// </summary>
    private int PlayerHaveOfflineTime = 0;

    /// <summary>
    /// 玩家拥有的Buff字符
    /// </summary>
    private string PlayerBuffList = String.Empty;

    /// <summary>
    /// 玩家需求等级
    /// </summary>
    private int PlayerFoodLevel = 0;

    /// <summary>
    /// 额外收益提成比例
    /// </summary>
    private string ExtraEarning = "0_0_0_0_0_0_0_0_0_0_";

    /// <summary>
    /// 额外名望提高比例
    /// </summary>
    private string ExtraFame = "0_0_0_0_0_0_0_0_0_0_";

    /// <summary>
    /// 额外CD提高比例
    /// </summary>
    private string ExtraCD = "0_0_0_0_0_0_0_0_0_0_";

    /// <summary>
    /// 额外速度提高比例
    /// </summary>
    private string ExtraSpeed = "0_0_0_0_0_0_0_0_0_0_";

    /// <summary>
    /// 房子离线明星几率
    /// </summary>
    private string OfflineStar = "0_0_0_0_0_0_0_0_0_0_";

    /// <summary>
    /// SB版本号
    /// </summary>
    private int SBVersion = 301;

    /// <summary>
    /// 存储每个房子当前解锁的食物
    /// </summary>
    private List<FoodData>[] FoodArray = new List<FoodData>[10];

    /// <summary>
    /// Car reward level for each house index 0 to 9. This array and the four below are static
    /// int[10] slots, filled in ChangePlayerStringToList from the matching underscore string and
    /// written back by SavePlayerData, so a default string of ten zeros gives ten zero levels.
    /// </summary>
    public static int[] HouseCarRewardLevel = new int[10];

    public static int[] HouseCarRandomLevel = new int[10];

    public static int[] HouseCarTimeLevel = new int[10];

    public static int[] HouseCarSpeedLevel = new int[10];

    /// <summary>
    /// Offline level per house, read from OfflineLevel_Str. The PopRandomLevel and PopReawdLevel
    /// strings have no such array and stay as strings in _PlayerData.
    /// </summary>
    public static int[] HouseOfflineLevel = new int[10];

    /// <summary>
    /// 提成比例
    /// </summary>
    public static float[] EarningExtraArray = new float[10];

    /// <summary>
    /// 名望比例
    /// </summary>
    public static float[] FameExtraArray = new float[10];

    /// <summary>
    /// CD比例
    /// </summary>
    public static float[] CDExtraArray = new float[10];

    /// <summary>
    /// 速度
    /// </summary>
    public static float[] SpeedExtraArray = new float[10];

    /// <summary>
    /// Per-house values from the OfflineStar string. Like the four float arrays above, each entry
    /// is read with float.Parse and written back with String.Format, and both use the current
    /// culture's number format.
    /// </summary>
    public static float[] OfflineStarArray = new float[10];

    // 玩家拥有的食物
    public static List<PlayerFoodSaveData> PlayerHaveFoodList = new List<PlayerFoodSaveData>();

    /// <summary>
    /// IDs of the cars the player owns, kept free of repeats when ChangePlayerStringToList fills
    /// it. SetNormalCarList and IsPlayerHaveThisCar read it, and SavePlayerData writes it under
    /// HaveCarID.
    /// </summary>
    public static List<int> PlayerHaveCarList = new List<int>();

    // 玩家点击的食物
    public static List<int> PlayerClickFoodList = new List<int>();
    /// <summary>
    /// IDs of the cars the player has clicked, saved under ClickCarID. CheckShowAchRedBtn hides the
    /// achievement red dot only when this list and PlayerClickFoodList are both empty.
    /// </summary>
    public static List<int> PlayerClickCarList = new List<int>();

    /// <summary>
    /// 读取所有的数据
    /// </summary>
    public void ReadAllData()
    {
        // Unity runs a started coroutine straight away up to its first yield, and every reader
        // here yields only at its end, so the loads finish one after another, in this order,
        // inside this call. ReadPlayerData must stay ahead of ReadFoodData because it sets
        // Is112Version, which ReadFoodData checks.
        StartCoroutine(ReadPlayerData());
        StartCoroutine(ReadPlayerExpData());
        StartCoroutine(ReadHouseDescData());
        StartCoroutine(ReadSuperStarData());
        StartCoroutine(ReadHosueAnimPosData());
        StartCoroutine(ReadIsLucklyRandomData());
        StartCoroutine(ReadFoodData());
        StartCoroutine(ReadCarData());
    }

    #region  读取玩家数据
    /// <summary>
    /// Loads the player's save in this order: an optional migration for saves older than SBVersion,
    /// then every key into the staging fields, then the absence and new-day handling, the list
    /// expansion and an immediate save. Keys missing from PlayerPrefs leave the field initialisers
    /// in place, and those are the new-player defaults.
    /// </summary>
    private IEnumerator ReadPlayerData()
    {
        //检测SB是否存在   

        if (!PlayerPrefs.HasKey("SBVersion") || PlayerPrefs.GetInt("SBVersion") < SBVersion)
        {
            // Migration branch. It runs when no SBVersion key exists, which includes a fresh
            // install, or when the stored value is below SBVersion. Only the keys read in this
            // block are copied into fields before the store is wiped. Everything else, such as
            // experience, car levels and food lists, falls back to its default.
            if (PlayerPrefs.HasKey("PlayerLevel"))
            {
                PlayerLevel = PlayerPrefs.GetInt("PlayerLevel");
            }
            if (PlayerPrefs.HasKey("PlayerGolde"))
            {
                PlayerGolde = ulong.Parse(PlayerPrefs.GetString("PlayerGolde"));
            }
            if (PlayerPrefs.HasKey("HouseLevel"))
            {
                HouseLevel = PlayerPrefs.GetInt("HouseLevel");
            }
            if (PlayerPrefs.HasKey("IsFirstGetDemand"))
            {
                IsFirstGetDemand = PlayerPrefs.GetInt("IsFirstGetDemand");
            }
            if (PlayerPrefs.HasKey("PlayerHandGuid"))
            {
                PlayerHandGuid = PlayerPrefs.GetInt("PlayerHandGuid");
            }
            if (PlayerPrefs.HasKey("LeftBtnGuidState"))
            {
                LeftBtnGuidState = PlayerPrefs.GetInt("LeftBtnGuidState");
            }
            else
            { //加上去的
                // When only the LeftBtnGuidStateGuidState key exists, its value moves to
                // LeftBtnGuidState and the old key is removed, so the next save writes the value
                // under the new name only.
                if (PlayerPrefs.HasKey("LeftBtnGuidStateGuidState"))     //拼写出错了，这里检测下原本已经设置值的话吧值取出来
                {
                    LeftBtnGuidState = PlayerPrefs.GetInt("LeftBtnGuidStateGuidState");
                    PlayerPrefs.DeleteKey("LeftBtnGuidStateGuidState");
                }
            }
            if (PlayerPrefs.HasKey("GuidState"))
            {
                GuidState = PlayerPrefs.GetInt("GuidState");
            }
            if (PlayerPrefs.HasKey("PlayerDemond"))
            {
                PlayerDemond = PlayerPrefs.GetInt("PlayerDemond");
            }
            if (PlayerPrefs.HasKey("IsShare"))
            {
                IsShare = PlayerPrefs.GetInt("IsShare");
            }

            // DeleteAll clears every PlayerPrefs key, not only the ones this class uses. The
            // HasKey checks that follow then all fail, so the fields keep the values copied above.
            // SavePlayerData, at the end of this method, writes the current SBVersion so this
            // branch does not run again.
            PlayerPrefs.DeleteAll();
        }

        //登录时间初始化        

        int CurYear = DateTime.Now.Year;
        int CurMonth = DateTime.Now.Month;
        int CurDay = DateTime.Now.Day;
        int CurHour = DateTime.Now.Hour;
        int CurMin = DateTime.Now.Minute;
        int CurSec = DateTime.Now.Second;
        // Default last-login string equal to now, in the form year_month_day_hour_minute_second
        // with no zero padding. If no LastLoginTime key is found below, the absence works out to
        // zero.
        LastLoginTime = String.Format("{0}_{1}_{2}_{3}_{4}_{5}", CurYear, CurMonth, CurDay, CurHour, CurMin, CurSec);

        // Each key below replaces its field only when present, so a partial save keeps the
        // defaults for the missing values.
        if (PlayerPrefs.HasKey("PlayerLevel"))
        {
            PlayerLevel = PlayerPrefs.GetInt("PlayerLevel");
        }
        if (PlayerPrefs.HasKey("PlayerExp"))
        {
            PlayerExp = PlayerPrefs.GetFloat("PlayerExp");
            // Experience outside the range 0 to 200000000 is treated as invalid and reset to 0.
            if (PlayerExp < 0 || PlayerExp > 200000000)
            {
                PlayerExp = 0;
            }
        }
        if (PlayerPrefs.HasKey("PlayerGolde"))
        {
            // Gold is stored as a string and parsed as a ulong, the type of the value in the save data.
            PlayerGolde = ulong.Parse(PlayerPrefs.GetString("PlayerGolde"));
        }

        if (PlayerPrefs.HasKey("LastLoginTime"))
        {
            LastLoginTime = PlayerPrefs.GetString("LastLoginTime");
        }
        if (PlayerPrefs.HasKey("HouseLevel"))
        {
            HouseLevel = PlayerPrefs.GetInt("HouseLevel");
        }
        // The car, celebrity and offline level strings each hold one underscore-terminated value
        // per house. ChangePlayerStringToList expands the car and offline strings into the static
        // arrays.
        if (PlayerPrefs.HasKey("CarTimeLevel_Str"))
        {
            CarTimeLevel = PlayerPrefs.GetString("CarTimeLevel_Str");
        }
        if (PlayerPrefs.HasKey("CarSpeedLevel_Str"))
        {
            CarSpeedLevel = PlayerPrefs.GetString("CarSpeedLevel_Str");
        }
        if (PlayerPrefs.HasKey("CarRandomLevel_Str"))
        {
            CarRandomLevel = PlayerPrefs.GetString("CarRandomLevel_Str");
        }
        if (PlayerPrefs.HasKey("CarRewardLevel_Str"))
        {
            CarRewardLevel = PlayerPrefs.GetString("CarRewardLevel_Str");
        }
        if (PlayerPrefs.HasKey("PopRandomLevel_Str"))
        {
            PopRandomLevel = PlayerPrefs.GetString("PopRandomLevel_Str");
        }
        if (PlayerPrefs.HasKey("PopReawdLevel_Str"))
        {
            PopReawdLevel = PlayerPrefs.GetString("PopReawdLevel_Str");
        }
        if (PlayerPrefs.HasKey("OfflineLevel_Str"))
        {
            OfflineLevel = PlayerPrefs.GetString("OfflineLevel_Str");
        }
        if (PlayerPrefs.HasKey("LeftBtnGuidState"))
        {
            LeftBtnGuidState = PlayerPrefs.GetInt("LeftBtnGuidState");
        }
        else
        { //加上去的
            if (PlayerPrefs.HasKey("LeftBtnGuidStateGuidState"))     //拼写出错了，这里检测下原本已经设置值的话吧值取出来
            {
                LeftBtnGuidState = PlayerPrefs.GetInt("LeftBtnGuidStateGuidState");
                PlayerPrefs.DeleteKey("LeftBtnGuidStateGuidState");
            }
        }
        if (PlayerPrefs.HasKey("GuidState"))
        {
            GuidState = PlayerPrefs.GetInt("GuidState");
        }
        if (PlayerPrefs.HasKey("IsShare"))
        {
            IsShare = PlayerPrefs.GetInt("IsShare");
        }
        // IsTodayShowShare is reset to 0 further down when the load falls on a new day.
        if (PlayerPrefs.HasKey("IsTodayShowShare"))
        {
            IsTodayShowShare = PlayerPrefs.GetInt("IsTodayShowShare");
        }
        if (PlayerPrefs.HasKey("PointRate"))
        {
            PointRate = PlayerPrefs.GetString("PointRate");
        }
        if (PlayerPrefs.HasKey("PlayerDemond"))
        {
            PlayerDemond = PlayerPrefs.GetInt("PlayerDemond");
        }
        if (PlayerPrefs.HasKey("PlayerFoodLevel"))
        {
            PlayerFoodLevel = PlayerPrefs.GetInt("PlayerFoodLevel");
        }
        if (PlayerPrefs.HasKey("FreePointCount"))
        {
            FreePointCount = PlayerPrefs.GetInt("FreePointCount");
        }
        // HaveFoodList entries have the form ID|Level|Exp|Money|House and are separated by
        // underscores. ChangePlayerStringToList parses them.
        if (PlayerPrefs.HasKey("HaveFoodList"))
        {
            HaveFoodList = PlayerPrefs.GetString("HaveFoodList");
        }
        if (PlayerPrefs.HasKey("HaveCarID"))
        {
            HaveCarID = PlayerPrefs.GetString("HaveCarID");
        }
        if (PlayerPrefs.HasKey("ClickFoodID"))
        {
            ClickFoodID = PlayerPrefs.GetString("ClickFoodID");
        }
        if (PlayerPrefs.HasKey("ClickCarID"))
        {
            ClickCarID = PlayerPrefs.GetString("ClickCarID");
        }
        if (PlayerPrefs.HasKey("IsFirstGetDemand"))
        {
            IsFirstGetDemand = PlayerPrefs.GetInt("IsFirstGetDemand");
        }
        if (PlayerPrefs.HasKey("PlayerHandGuid"))
        {
            PlayerHandGuid = PlayerPrefs.GetInt("PlayerHandGuid");
        }
        if (PlayerPrefs.HasKey("HouseOffilneGoldArray"))
        {
            HouseOffilneGoldArray = PlayerPrefs.GetString("HouseOffilneGoldArray");
        }
        if (PlayerPrefs.HasKey("PlayerHaveOfflineTime"))
        {
            PlayerHaveOfflineTime = PlayerPrefs.GetInt("PlayerHaveOfflineTime");
        }
        if (PlayerPrefs.HasKey("ExtraEarning"))
        {
            ExtraEarning = PlayerPrefs.GetString("ExtraEarning");
        }
        if (PlayerPrefs.HasKey("ExtraFame"))
        {
            ExtraFame = PlayerPrefs.GetString("ExtraFame");
        }
        if (PlayerPrefs.HasKey("ExtraCD"))
        {
            ExtraCD = PlayerPrefs.GetString("ExtraCD");
        }
        if (PlayerPrefs.HasKey("ExtraSpeed"))
        {
            ExtraSpeed = PlayerPrefs.GetString("ExtraSpeed");
        }
        if (PlayerPrefs.HasKey("OfflineStar"))
        {
            OfflineStar = PlayerPrefs.GetString("OfflineStar");
        }
        // Copies every staging field into _PlayerData by position. PlayerBuffList has no key read
        // above, so it goes in with its initial empty string.
        InitPlayerData(PlayerLevel, PlayerExp, PlayerGolde, LastLoginTime, HouseLevel, CarTimeLevel, CarSpeedLevel, CarRandomLevel, CarRewardLevel, PopRandomLevel, PopReawdLevel, OfflineLevel, LeftBtnGuidState, GuidState, IsShare, IsTodayShowShare, PointRate, PlayerDemond, FreePointCount, HaveFoodList, HaveCarID, ClickFoodID, ClickCarID, IsFirstGetDemand, PlayerHandGuid, HouseOffilneGoldArray, PlayerHaveOfflineTime, PlayerBuffList, PlayerFoodLevel, ExtraEarning, ExtraFame, ExtraCD, ExtraSpeed, OfflineStar, SBVersion);

        // Started after _PlayerData is filled. It waits for ADMgr.Instance in the background while
        // this method carries on.
        StartCoroutine(Send_Device());

        // CurTime starts as DateTime.Now but is replaced by the parsed whole-second value when
        // parsing succeeds, so the difference below has no sub-second part.
        DateTime CurTime = DateTime.Now;
        DateTime LastTime = new DateTime();

        // Both times are rebuilt from year-month-day hour:minute:second text, so parsing follows
        // DateTime.TryParse with the current culture. If the current time cannot be parsed, both
        // sides become now and the absence is zero.
        if (DateTime.TryParse(string.Format("{0}-{1}-{2} {3}:{4}:{5}", CurYear, CurMonth, CurDay, CurHour, CurMin, CurSec), out CurTime))
        {
            // LastLoginTime holds the saved value, or the current-time default when there was no
            // key. Fewer than six parts, or parts that do not parse, also fall back to now, which
            // gives zero absence.
            string[] time = _PlayerData.LastLoginTime.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
            if (!string.IsNullOrEmpty(_PlayerData.LastLoginTime) && time.Length >= 6)
            {
                if (!DateTime.TryParse(string.Format("{0}-{1}-{2} {3}:{4}:{5}", time[0], time[1], time[2], time[3], time[4], time[5]), out LastTime))
                {
                    LastTime = DateTime.Now;
                }
            }
            else
            {
                LastTime = DateTime.Now;
            }
        }
        else
        {
            LastTime = DateTime.Now;
            CurTime = DateTime.Now;
        }

        // Negative when the saved time is later than now; the Max below clamps that case.
        TimeSpan DifTime = CurTime.Subtract(LastTime);
        DebugMgr.LogMessage("玩家离线时间：" + DifTime.Days + "天" + DifTime.Hours + "小时" + DifTime.Minutes + "分钟" + DifTime.Seconds + "秒");

        // TotalSeconds is rebuilt from its parts, for example 1 day 2 h 3 min 4 s = 86400 + 7200 +
        // 180 + 4 = 93784. A clock moved backwards counts as no absence.
        int TempOfflineTime = Math.Max(0, DifTime.Days * 24 * 60 * 60 + DifTime.Hours * 60 * 60 + DifTime.Minutes * 60 + DifTime.Seconds);

        // Applied before the day check and the save, so the offline experience gain is part of the
        // first save.
        SetOffNetTime(TempOfflineTime);

        // A new day counts when the month or the day of month differs from the last save. PlayDay
        // goes up by one however many days have passed, and today's share-box flag is cleared.
        if (CurTime.Month != LastTime.Month)
        {
            _AddPlayerData.PlayDay += 1;
            _PlayerData.IsTodayShowShare = 0;
        }
        else if (CurTime.Day != LastTime.Day)
        {
            _AddPlayerData.PlayDay += 1;
            _PlayerData.IsTodayShowShare = 0;
        }

        // Must run before SavePlayerData, which serialises HouseProfit and the static lists that
        // this call fills.
        ChangePlayerStringToList();
        // Saving at once stamps LastLoginTime with now and, after a migration, writes the current
        // SBVersion.
        SavePlayerData();
        IsPlayerDataReady = true;
        Debug.Log("读取玩家数据完毕");

        yield return null;
    }

    /// <summary>
    /// Caps an absence of the given seconds by the offline rules, keeps it in PlayerOffNetTime and adds it to the
    /// experience. Used at load and when the game comes back from a pause.
    /// </summary>
    public void SetOffNetTime(int TempOfflineTime)
    {
        // Absences under 3 minutes skip all capping, leave the allowance untouched and count in
        // full. Example with an allowance of 1800: an absence of 3600 s gives 1800 + 7200 - 3600 =
        // 5400 > 0, so all 3600 s count. An absence of 10800 s gives -1800, so 9000 s count.
        if (TempOfflineTime >= 3 * 60)
        {
            // Between 3 minutes and 10 hours, the offline time is capped at 2 hours plus the stored
            // allowance whenever that does not exceed the absence. For example, an allowance of 0
            // and an absence of 3 h gives 0 + 7200 - 10800 < 0, so the value becomes 7200.
            // The allowance is reduced by the absence and floored at 0.
            if (TempOfflineTime <= GParma.MaxOfflineTime)
            {
                int LeftOfflineTime = _PlayerData.PlayerHaveOfflineTime + 2 * 60 * 60 - TempOfflineTime;
                _PlayerData.PlayerHaveOfflineTime -= TempOfflineTime;
                if (_PlayerData.PlayerHaveOfflineTime < 0)
                {
                    _PlayerData.PlayerHaveOfflineTime = 0;
                }
                if (LeftOfflineTime <= 0)
                {
                    TempOfflineTime += LeftOfflineTime;
                }
            }
            else
            {
                // Absences longer than GParma.MaxOfflineTime count as exactly that many seconds
                // and use up the whole allowance.
                TempOfflineTime = GParma.MaxOfflineTime;
                _PlayerData.PlayerHaveOfflineTime = 0;
            }
        }

        PlayerOffNetTime = TempOfflineTime;
        // Offline seconds are added one for one to the float experience. The clamp below catches a
        // negative total, for example one caused by a negative argument.
        _PlayerData.PlayerExp += PlayerOffNetTime;
        if (_PlayerData.PlayerExp < 0)
        {
            _PlayerData.PlayerExp = 0;
        }
    }

    /// <summary>
    /// 把玩家表中string转换为数据列表存储
    /// </summary>
    public void ChangePlayerStringToList()
    {
        //拥有的车
        if (!String.IsNullOrEmpty(_PlayerData.HaveCarID))
        {


            // IDs are stored with a trailing underscore, for example 3_7_12_, and
            // RemoveEmptyEntries drops the empty piece after the last one. int.Parse throws on any
            // non-numeric piece. Contains keeps the static list free of repeats even if this
            // method runs again.
            string[] haveCarArray = _PlayerData.HaveCarID.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < haveCarArray.Length; i++)
            {
                int _tempID = int.Parse(haveCarArray[i]);
                if (!PlayerHaveCarList.Contains(_tempID))
                {
                    PlayerHaveCarList.Add(_tempID);
                }
            }
        }

        if (!String.IsNullOrEmpty(_PlayerData.ClickFoodID))
        {
            string[] clickFoodArray = _PlayerData.ClickFoodID.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < clickFoodArray.Length; i++)
            {
                int _tempID = int.Parse(clickFoodArray[i]);
                if (!PlayerClickFoodList.Contains(_tempID))
                {
                    PlayerClickFoodList.Add(_tempID);
                }
            }
        }

        if (!String.IsNullOrEmpty(_PlayerData.ClickCarID))
        {
            string[] clickCarArray = _PlayerData.ClickCarID.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < clickCarArray.Length; i++)
            {
                int _tempID = int.Parse(clickCarArray[i]);
                if (!PlayerClickCarList.Contains(_tempID))
                {
                    PlayerClickCarList.Add(_tempID);
                }
            }
        }


        // A HaveFoodID key marks the older save format. In that case HaveFoodList is not parsed
        // here, and ReadFoodData rebuilds the food list once the food table is loaded.
        if (PlayerPrefs.HasKey("HaveFoodID"))
        {
            Is112Version = true;
        }
        else
        {
            if (PlayerPrefs.HasKey("HaveFoodList") && !String.IsNullOrEmpty(_PlayerData.HaveFoodList))
            {
                // Example: the entry 12|3|40|5.5|2 gives FoodID 12, level 3, exp 40, income 5.5
                // and house 2. Each entry needs all five fields. The money field is parsed in the
                // current culture, which matches how SavePlayerData formats it.
                string[] _haveFoodList = _PlayerData.HaveFoodList.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var item in _haveFoodList)
                {
                    PlayerFoodSaveData _tempData = new PlayerFoodSaveData();
                    string[] fields = item.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    _tempData.FoodID = int.Parse(fields[0]);
                    _tempData.FoodLevel = int.Parse(fields[1]);
                    _tempData.FoodExp = int.Parse(fields[2]);
                    _tempData.FoodIncreaseMoney = float.Parse(fields[3]);
                    _tempData.OwnHouse = int.Parse(fields[4]);
                    if (!PlayerHaveFoodList.Contains(_tempData))
                    {
                        PlayerHaveFoodList.Add(_tempData);
                    }
                }
            }
        }

        // Reallocated on every call, so houses missing from the saved string read as 0.
        HouseProfit = new int[10];
        if (!string.IsNullOrEmpty(_PlayerData.HouseOffilneGoldArray))
        {
            string[] houseOffilneGoldArray = _PlayerData.HouseOffilneGoldArray.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < houseOffilneGoldArray.Length; i++)
            {
                HouseProfit[i] = int.Parse(houseOffilneGoldArray[i]);
            }
        }

        // Each string fills its static array from index 0. With fewer than ten values, the
        // remaining slots keep whatever they already held.
        string[] values = _PlayerData.CarTimeLevel_Str.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < values.Length; i++)
        {
            HouseCarTimeLevel[i] = int.Parse(values[i]);
        }

        values = _PlayerData.CarSpeedLevel_Str.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < values.Length; i++)
        {
            HouseCarSpeedLevel[i] = int.Parse(values[i]);
        }

        values = _PlayerData.CarRandomLevel_Str.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < values.Length; i++)
        {
            HouseCarRandomLevel[i] = int.Parse(values[i]);
        }

        values = _PlayerData.CarRewardLevel_Str.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < values.Length; i++)
        {
            HouseCarRewardLevel[i] = int.Parse(values[i]);
        }

        values = _PlayerData.OfflineLevel_Str.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < values.Length; i++)
        {
            HouseOfflineLevel[i] = int.Parse(values[i]);
        }

        values = _PlayerData.ExtraEarning.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < values.Length; i++)
        {
            EarningExtraArray[i] = float.Parse(values[i]);
        }

        values = _PlayerData.ExtraFame.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < values.Length; i++)
        {
            FameExtraArray[i] = float.Parse(values[i]);
        }

        values = _PlayerData.ExtraCD.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < values.Length; i++)
        {
            CDExtraArray[i] = float.Parse(values[i]);
        }

        values = _PlayerData.ExtraSpeed.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < values.Length; i++)
        {
            SpeedExtraArray[i] = float.Parse(values[i]);
        }

        values = _PlayerData.OfflineStar.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < values.Length; i++)
        {
            OfflineStarArray[i] = float.Parse(values[i]);
        }
    }

    /// <summary>
    /// Waits frame by frame until ADMgr.Instance exists, using the UnityEngine.Object truth test,
    /// then sends the new-device event once for this load.
    /// </summary>
    private IEnumerator Send_Device()
    {

        yield return new WaitUntil(() => ADMgr.Instance);
        ADMgr.Instance.SendGameEven_New_Device();
    }

    /// <summary>
    /// 初底化玩家数据
    /// </summary>
    /// <param name="playerLevel">玩家等级</param>
    /// <param name="playerExp">玩家经验</param>
    /// <param name="playerGold">玩家金币</param>
    /// <param name="lastLoginTime">最后一次登录时间</param>
    /// <param name="houseLevel">房间等级</param>
    public void InitPlayerData(int playerLevel, float playerExp, ulong playerGold, string lastLoginTime, int houseLevel, string carTimeLevel, string carSpeedLevel, string carRandomLevel, string carRewardLevel, string popRandomLevel, string popReawdLevel, string offlineLevel, int leftBtnGuidState, int guidState, int isShare, int isTodayShowShare, string pointRate, int playerDemond, int freePointCount, string haveFoodList, string haveCarId, string clickFoodID, string clickCarID, int isFirstGetDemand, int playerHandGuid, string houseOffilneGoldArray, int _playerHaveOfflineTime, string _playerBuffList, int playerFoodLevel, string _ExtraEarning, string _ExtraFame, string _ExtraCD, string _ExtraSpeed, string _OfflineStar, int _SBVersion)
    {
        // A plain field copy with no validation. Parameters map to fields by position, so the
        // argument order in ReadPlayerData must match this parameter list.
        _PlayerData.PlayerLevel = playerLevel;
        _PlayerData.PlayerExp = playerExp;
        _PlayerData.PlayerGolde = playerGold;
        _PlayerData.LastLoginTime = lastLoginTime;
        _PlayerData.HouseLevel = houseLevel;
        _PlayerData.CarTimeLevel_Str = carTimeLevel;
        _PlayerData.CarSpeedLevel_Str = carSpeedLevel;
        _PlayerData.CarRandomLevel_Str = carRandomLevel;
        _PlayerData.CarRewardLevel_Str = carRewardLevel;
        _PlayerData.PopRandomLevel_Str = popRandomLevel;
        _PlayerData.PopReawdLevel_Str = popReawdLevel;
        _PlayerData.OfflineLevel_Str = offlineLevel;
        _PlayerData.LeftBtnGuidState = leftBtnGuidState;
        _PlayerData.GuidState = guidState;
        _PlayerData.IsShare = isShare;
        _PlayerData.IsTodayShowShare = isTodayShowShare;
        _PlayerData.PointRate = pointRate;
        _PlayerData.PlayerDemond = playerDemond;
        _PlayerData.FreePointCount = freePointCount;
        _PlayerData.HaveFoodList = haveFoodList;
        _PlayerData.HaveCarID = haveCarId;
        _PlayerData.ClickFoodID = clickFoodID;
        _PlayerData.IsFirstGetDemand = isFirstGetDemand;
        _PlayerData.PlayerHandGuid = playerHandGuid;
        _PlayerData.ClickCarID = clickCarID;
        _PlayerData.HouseOffilneGoldArray = houseOffilneGoldArray;
        _PlayerData.PlayerHaveOfflineTime = _playerHaveOfflineTime;
        _PlayerData.PlayerBuffList = _playerBuffList;
        _PlayerData.PlayerFoodLevel = playerFoodLevel;
        _PlayerData.ExtraEarning = _ExtraEarning;
        _PlayerData.ExtraFame = _ExtraFame;
        _PlayerData.ExtraCD = _ExtraCD;
        _PlayerData.ExtraSpeed = _ExtraSpeed;
        _PlayerData.OfflineStar = _OfflineStar;
        _PlayerData.SBVersion = _SBVersion;
    }
    #endregion

    #region  保存玩家数据

    /// <summary>
    /// Scratch fields for the save timestamp, used only inside SavePlayerData.
    /// </summary>
    int tempCurYear;
    int tempCurMonth;
    int tempCurDay;
    int tempCurHour;
    int tempCurMin;
    int tempCurSec;
    /// <summary>
    /// Writes the whole save to PlayerPrefs and flushes it. The lists and per-house arrays are
    /// written from the static collections, not from the string fields of _PlayerData, so a change
    /// must be made in the collections to be kept. HouseProfit must already be allocated.
    /// </summary>
    public void SavePlayerData()
    {
        if (UI_MainView.Instance)
        {
            // The null test lets a save run before the main view exists.
            UI_MainView.Instance.SetPlayerExp();
        }

        //登录时间初始化         
        tempCurYear = DateTime.Now.Year;
        tempCurMonth = DateTime.Now.Month;
        tempCurDay = DateTime.Now.Day;
        tempCurHour = DateTime.Now.Hour;
        tempCurMin = DateTime.Now.Minute;
        tempCurSec = DateTime.Now.Second;
        // Stamps the save time now, so the next load measures the absence from this save rather
        // than from the start of the session.
        _PlayerData.LastLoginTime = String.Format("{0}_{1}_{2}_{3}_{4}_{5}", tempCurYear, tempCurMonth, tempCurDay, tempCurHour, tempCurMin, tempCurSec);

        // Writing SBVersion on every save keeps ReadPlayerData's migration branch from running on
        // the next load.
        PlayerPrefs.SetInt("SBVersion", _PlayerData.SBVersion);
        PlayerPrefs.SetInt("PlayerLevel", _PlayerData.PlayerLevel);
        PlayerPrefs.SetFloat("PlayerExp", _PlayerData.PlayerExp);
        // Gold is a ulong, so it is kept as decimal text, because PlayerPrefs offers only int,
        // float and string setters.
        PlayerPrefs.SetString("PlayerGolde", _PlayerData.PlayerGolde.ToString());
        PlayerPrefs.SetString("LastLoginTime", _PlayerData.LastLoginTime);
        PlayerPrefs.SetInt("HouseLevel", _PlayerData.HouseLevel);
        PlayerPrefs.SetInt("LeftBtnGuidState", _PlayerData.LeftBtnGuidState);
        PlayerPrefs.SetInt("GuidState", _PlayerData.GuidState);
        PlayerPrefs.SetInt("IsShare", _PlayerData.IsShare);
        PlayerPrefs.SetInt("IsTodayShowShare", _PlayerData.IsTodayShowShare);
        PlayerPrefs.SetString("PointRate", _PlayerData.PointRate);
        PlayerPrefs.SetInt("PlayerDemond", _PlayerData.PlayerDemond);
        PlayerPrefs.SetInt("FreePointCount", _PlayerData.FreePointCount);
        PlayerPrefs.SetInt("IsFirstGetDemand", _PlayerData.IsFirstGetDemand);
        PlayerPrefs.SetInt("PlayerHandGuid", _PlayerData.PlayerHandGuid);
        PlayerPrefs.SetString("HouseOffilneGoldArray", _PlayerData.HouseOffilneGoldArray);
        PlayerPrefs.SetInt("PlayerHaveOfflineTime", _PlayerData.PlayerHaveOfflineTime);
        PlayerPrefs.SetInt("PlayerFoodLevel", _PlayerData.PlayerFoodLevel);
        string _tempString = string.Empty;
        for (int i = 0; i < PlayerHaveFoodList.Count; i++)
        {
            // Builds the same ID|Level|Exp|Money|House_ form that ChangePlayerStringToList parses.
            // The float is formatted by String.Format in the current culture.
            _tempString += String.Format("{0}|{1}|{2}|{3}|{4}_", PlayerHaveFoodList[i].FoodID, PlayerHaveFoodList[i].FoodLevel, PlayerHaveFoodList[i].FoodExp, PlayerHaveFoodList[i].FoodIncreaseMoney, PlayerHaveFoodList[i].OwnHouse);
        }
        PlayerPrefs.SetString("HaveFoodList", _tempString);

        _tempString = string.Empty;
        for (int i = 0; i < PlayerHaveCarList.Count; i++)
        {
            // ID lists are written with a trailing underscore; for example, owned cars 3 and 7
            // become 3_7_.
            _tempString += String.Format("{0}_", PlayerHaveCarList[i]);
        }
        PlayerPrefs.SetString("HaveCarID", _tempString);



        _tempString = string.Empty;
        for (int i = 0; i < PlayerClickFoodList.Count; i++)
        {
            _tempString += String.Format("{0}_", PlayerClickFoodList[i]);
        }
        PlayerPrefs.SetString("ClickFoodID", _tempString);

        _tempString = string.Empty;
        for (int i = 0; i < PlayerClickCarList.Count; i++)
        {
            _tempString += String.Format("{0}_", PlayerClickCarList[i]);
        }
        PlayerPrefs.SetString("ClickCarID", _tempString);

        _tempString = string.Empty;
        // Writes all ten house entries. This later write is the value stored for the
        // HouseOffilneGoldArray key.
        for (int i = 0; i < HouseProfit.Length; i++)
        {
            _tempString += String.Format("{0}_", HouseProfit[i]);
        }
        PlayerPrefs.SetString("HouseOffilneGoldArray", _tempString);

        _tempString = string.Empty;
        // Each per-house array has ten slots, so each of these strings has ten values; ten zero
        // levels give 0_0_0_0_0_0_0_0_0_0_.
        for (int i = 0; i < HouseCarTimeLevel.Length; i++)
        {
            _tempString += String.Format("{0}_", HouseCarTimeLevel[i]);
        }
        PlayerPrefs.SetString("CarTimeLevel_Str", _tempString);

        _tempString = string.Empty;
        for (int i = 0; i < HouseCarSpeedLevel.Length; i++)
        {
            _tempString += String.Format("{0}_", HouseCarSpeedLevel[i]);
        }
        PlayerPrefs.SetString("CarSpeedLevel_Str", _tempString);

        _tempString = string.Empty;
        for (int i = 0; i < HouseCarRandomLevel.Length; i++)
        {
            _tempString += String.Format("{0}_", HouseCarRandomLevel[i]);
        }
        PlayerPrefs.SetString("CarRandomLevel_Str", _tempString);

        _tempString = string.Empty;
        for (int i = 0; i < HouseCarRewardLevel.Length; i++)
        {
            _tempString += String.Format("{0}_", HouseCarRewardLevel[i]);
        }
        PlayerPrefs.SetString("CarRewardLevel_Str", _tempString);

        _tempString = string.Empty;
        for (int i = 0; i < HouseOfflineLevel.Length; i++)
        {
            _tempString += String.Format("{0}_", HouseOfflineLevel[i]);
        }
        PlayerPrefs.SetString("OfflineLevel_Str", _tempString);

        _tempString = string.Empty;
        for (int i = 0; i < EarningExtraArray.Length; i++)
        {
            _tempString += String.Format("{0}_", EarningExtraArray[i]);
        }
        PlayerPrefs.SetString("ExtraEarning", _tempString);

        _tempString = string.Empty;
        for (int i = 0; i < FameExtraArray.Length; i++)
        {
            _tempString += String.Format("{0}_", FameExtraArray[i]);
        }
        PlayerPrefs.SetString("ExtraFame", _tempString);

        _tempString = string.Empty;
        for (int i = 0; i < CDExtraArray.Length; i++)
        {
            _tempString += String.Format("{0}_", CDExtraArray[i]);
        }
        PlayerPrefs.SetString("ExtraCD", _tempString);

        _tempString = string.Empty;
        for (int i = 0; i < SpeedExtraArray.Length; i++)
        {
            _tempString += String.Format("{0}_", SpeedExtraArray[i]);
        }
        PlayerPrefs.SetString("ExtraSpeed", _tempString);

        _tempString = string.Empty;
        for (int i = 0; i < OfflineStarArray.Length; i++)
        {
            _tempString += String.Format("{0}_", OfflineStarArray[i]);
        }
        PlayerPrefs.SetString("OfflineStar", _tempString);

        // Flushes to disk. Until then, PlayerPrefs changes are held only in memory.
        PlayerPrefs.Save();
        DebugMgr.LogMessage("保存玩家数据");
    }
    #endregion

    #region 读取车的经验表、房子的数据表和明星数据表、幸运转盘、房子动画数据表
    /// <summary>
    /// Data/TimeLevel is a JSON array of objects, and each row becomes a PlayerExpData keyed by ID.
    /// The (int) casts throw if a column is missing or not an integer, and Add throws on a repeated
    /// ID.
    /// </summary>
    private IEnumerator ReadPlayerExpData()
    {
        TextAsset textAsset = Resources.Load("Data/TimeLevel") as TextAsset;
        JsonData data = JsonMapper.ToObject(textAsset.text);
        for (int i = 0; i < data.Count; i++)
        {
            PlayerExpData tempData = new PlayerExpData();
            tempData.ID = (int)data[i]["ID"];
            tempData.Game_funtion = (int)data[i]["Game_funtion"];
            tempData.Game_level = (int)data[i]["Game_level"];
            tempData.level_gold = (int)data[i]["level_gold"];
            ExpDic.Add(tempData.ID, tempData);
        }
        // Only the TextAsset is released; the parsed rows stay in ExpDic.
        Resources.UnloadAsset(textAsset);
        IsPlayExpDataReady = true;

        yield return null;
    }

    private IEnumerator ReadHouseDescData()
    {
        TextAsset textAsset = Resources.Load("Data/HouseDesc") as TextAsset;
        JsonData data = JsonMapper.ToObject(textAsset.text);
        for (int i = 0; i < data.Count; i++)
        {
            HouseDescData tempData = new HouseDescData();
            tempData.ID = (int)data[i]["ID"];
            tempData.Name = (string)data[i]["Name"];
            tempData.ProfitName = (string)data[i]["ProfitName"];
            HouseDescDic.Add(tempData.ID, tempData);
        }
        Resources.UnloadAsset(textAsset);
        IsHouseDescDataReady = true;

        yield return null;
    }

    private IEnumerator ReadSuperStarData()
    {
        TextAsset textAsset = Resources.Load("Data/SuperStar") as TextAsset;
        JsonData data = JsonMapper.ToObject(textAsset.text);
        for (int i = 0; i < data.Count; i++)
        {
            SuprerStar tempData = new SuprerStar();
            tempData.ID = (int)data[i]["ID"];
            tempData.desc_img = (int)data[i]["desc_img"];
            tempData.Lock_house = (int)data[i]["Lock_house"];
            tempData.Desc = (string)data[i]["Desc"];
            // Ratio may appear in the JSON as an integer or a decimal. Reading it through its text
            // lets float.Parse handle either form.
            tempData.Ratio = float.Parse(data[i]["Ratio"].ToString());
            SuperStarDic.Add(tempData.ID, tempData);
        }
        Resources.UnloadAsset(textAsset);
        IsSuperStarDataReady = true;

        yield return null;
    }

    /// <summary>
    /// Reads house base positions from a text file of x,y,z triples separated by underscores, such
    /// as 1.5,0,-2_3,0,-2_, and appends each one to GameManager._HouseMgr.HouseBasePos. Any
    /// exception, such as a missing asset or a bad number, is logged and the ready flag is still
    /// set. Positions parsed before the error stay in the list.
    /// </summary>
    private IEnumerator ReadHosueAnimPosData()
    {
        try
        {
            TextAsset textAsset = Resources.Load("MyConfig/RecordHouseAnim") as TextAsset;
            string[] houseBasePosArray = textAsset.text.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < houseBasePosArray.Length; i++)
            {
                string[] posArray = houseBasePosArray[i].Split(new char[] { ',' });
                float posX = float.Parse(posArray[0]);
                float posY = float.Parse(posArray[1]);
                float posZ = float.Parse(posArray[2]);
                GameManager._HouseMgr.HouseBasePos.Add(new Vector3(posX, posY, posZ));
            }
            Resources.UnloadAsset(textAsset);
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
        }

        IsHouseAnimDataReady = true;
        yield return null;
    }

    /// <summary>
    /// 读取幸运转盘
    /// </summary>
    private IEnumerator ReadIsLucklyRandomData()
    {
        // Deserialises every row directly into LucklyRandom objects but keeps only the first. An
        // empty array leaves _LucklyRandom at its defaults.
        TextAsset textAsset = Resources.Load("Data/LuckyRandom") as TextAsset;
        LucklyRandom[] rows = JsonMapper.ToObject<LucklyRandom[]>(textAsset.text);
        if (rows.Length > 0)
        {
            _LucklyRandom.gold1 = rows[0].gold1;
            _LucklyRandom.gold2 = rows[0].gold2;
            _LucklyRandom.gold3 = rows[0].gold3;
            _LucklyRandom.gold4 = rows[0].gold4;
            // Each addvalue keeps only its text before the first underscore; for example, 5_10
            // becomes 5.
            _LucklyRandom.addvalue1 = rows[0].addvalue1.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[0];
            _LucklyRandom.addvalue2 = rows[0].addvalue2.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[0];
            _LucklyRandom.addvalue3 = rows[0].addvalue3.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[0];
            _LucklyRandom.addvalue4 = rows[0].addvalue4.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[0];
            _LucklyRandom.AchievementOpen = rows[0].AchievementOpen;
            _LucklyRandom.HandOpen = rows[0].HandOpen;
            _LucklyRandom.UpDown = rows[0].UpDown;
            _LucklyRandom.ManagerOpen = rows[0].ManagerOpen;
            _LucklyRandom.DoubleOpen = rows[0].DoubleOpen;
            _LucklyRandom.FoodOpen = rows[0].FoodOpen;
        }
        Resources.UnloadAsset(textAsset);
        IsLuckRandomReady = true;
        yield return null;
    }

    /// <summary>
    /// 读取食物数据
    /// </summary>
    private IEnumerator ReadFoodData()
    {

        // Fills FoodDic, then handles the older save format, then groups foods by house and loads
        // the sprites. The Is112Version step must come after FoodDic is filled because it looks up
        // prices and houses there.
        TextAsset textAsset = Resources.Load("Data/Food") as TextAsset;
        JsonData data = JsonMapper.ToObject(textAsset.text);
        for (int i = 0; i < data.Count; i++)
        {
            FoodData tempData = new FoodData();
            tempData.ID = (int)data[i]["ID"];
            tempData.name = (string)data[i]["name"];
            tempData.desc = (string)data[i]["desc"];
            tempData.openlevel = (int)data[i]["openlevel"];
            tempData.houseOwned = (int)data[i]["houseOwned"];
            string foodExp = (string)data[i]["foodExp"];
            // foodExp holds one underscore-separated value per food level. IsFoodMaxLevel indexes
            // it by level minus one.
            string[] foodExpArray = foodExp.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
            tempData.foodExp = new int[foodExpArray.Length];
            for (int j = 0; j < foodExpArray.Length; j++)
            {
                tempData.foodExp[j] = int.Parse(foodExpArray[j]);
            }
            tempData.price = float.Parse(data[i]["price"].ToString());
            FoodDic.Add(tempData.ID, tempData);
        }

        if (Is112Version)
        {
            SetFor112Version();
        }

        InitFoodData();

        // LoadAll returns every Sprite under the Resources/Food and Resources/NewFood folders.
        // Each sprite name must parse as an int and be unique within its folder, or Parse or Add
        // throws.
        Sprite[] FoodSpriteArray = Resources.LoadAll<Sprite>("Food");
        Sprite[] NewFoodSpriteArray = Resources.LoadAll<Sprite>("NewFood");
        for (int i = 0; i < FoodSpriteArray.Length; i++)
        {
            FoodSpriteDic.Add(int.Parse(FoodSpriteArray[i].name), FoodSpriteArray[i]);
        }

        for (int i = 0; i < NewFoodSpriteArray.Length; i++)
        {
            NewFoodSpriteDic.Add(int.Parse(NewFoodSpriteArray[i].name), NewFoodSpriteArray[i]);
        }
        IsReadFoodDataReady = true;
        Resources.UnloadAsset(textAsset);
        yield return null;
    }

    /// <summary>
    /// Replaces the owned food list with the IDs stored under HaveFoodID. Each food starts at level
    /// 1 with no experience, takes its table price as income and takes its table house. An ID not
    /// in FoodDic gets income 0 and house -1. The key is then deleted, so later saves keep only the
    /// HaveFoodList form.
    /// </summary>
    private void SetFor112Version()
    {
        PlayerHaveFoodList.Clear();
        string[] _tempHaveFoodList = PlayerPrefs.GetString("HaveFoodID").Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < _tempHaveFoodList.Length; i++)
        {
            PlayerFoodSaveData tempSaveData = new PlayerFoodSaveData();
            int tempID = int.Parse(_tempHaveFoodList[i]);
            tempSaveData.FoodID = tempID;
            tempSaveData.FoodLevel = 1;
            tempSaveData.FoodExp = 0;
            tempSaveData.FoodIncreaseMoney = GetFoodOrgPrice(tempID);
            tempSaveData.OwnHouse = GetFoodOwnHouse(tempID);
            if (!PlayerHaveFoodList.Contains(tempSaveData))
            {
                PlayerHaveFoodList.Add(tempSaveData);
            }
        }

        PlayerPrefs.DeleteKey("HaveFoodID");
    }

    /// <summary>
    /// 读取车数据
    /// </summary>
    private IEnumerator ReadCarData()
    {

        // Each row becomes a CarData keyed by ID. ID_1 gets the same value, and SetNormalCarList
        // compares it with the owned car IDs. addgold is read through its text for the same
        // integer-or-decimal reason as the star ratio.
        TextAsset textAsset = Resources.Load("Data/Car") as TextAsset;
        JsonData data = JsonMapper.ToObject(textAsset.text);

        for (int i = 0; i < data.Count; i++)
        {
            CarData tempData = new CarData();
            tempData.ID = (int)data[i]["ID"];
            tempData.ID_1 = (int)data[i]["ID"];
            tempData.name = (string)data[i]["name"];
            tempData.desc = (string)data[i]["desc"];
            tempData.weight = (int)data[i]["weight"];
            tempData.addgold = float.Parse(data[i]["addgold"].ToString());
            tempData.openlevel = (int)data[i]["openlevel"];
            tempData.specialcar = (int)data[i]["specialcar"];
            CarDic.Add(tempData.ID, tempData);
        }
        Resources.UnloadAsset(textAsset);
        IsReadCarDataReady = true;
        yield return null;
    }


    /// <summary>
    /// 根据等级  获取当前等级所需要的经验值
    /// </summary>
    public PlayerExpData GetPlayerExpData()
    {
        // Looks up the row for the current _PlayerData.PlayerLevel. A level with no row, such as
        // one above the last ID in TimeLevel, returns null instead of throwing.
        PlayerExpData _PlayerExpData;
        if (ExpDic.TryGetValue(_PlayerData.PlayerLevel, out _PlayerExpData))
        {
            return _PlayerExpData;
        }
        else
        {
            DebugMgr.LogMessage("没有该ID对应的经验");
            return null;
        }
    }

    /// <summary>
    /// 获取当前解锁房间等级
    /// </summary>
    public PlayerExpData GetPlayerLevel_Gold(int HouseLevel)
    {
        // Uses the same table, keyed by the given house level instead of the player level.
        PlayerExpData _PlayerExpData;
        if (ExpDic.TryGetValue(HouseLevel, out _PlayerExpData))
        {
            return _PlayerExpData;
        }
        else
        {
            DebugMgr.LogMessage("没有该ID对应的经验");
            return null;
        }
    }

    /// <summary>
    /// 获取玩家不同等级下解锁的功能
    /// </summary>
    public int GetPlayerUnLockData(int PlayerLevel)
    {
        // Returns the Game_funtion column for that level, or -1 when the level has no row.
        PlayerExpData _PlayerExpData;
        if (ExpDic.TryGetValue(PlayerLevel, out _PlayerExpData))
        {
            return _PlayerExpData.Game_funtion;
        }
        else
        {
            DebugMgr.LogMessage("没有该ID对应的经验");
            return -1;
        }
    }

    /// <summary>
    /// 获取指定房间ID的描述数据
    /// </summary>
    public HouseDescData GetHouseDescData(int ID)
    {
        HouseDescData _HouseDescData;
        if (HouseDescDic.TryGetValue(ID, out _HouseDescData))
        {
            return _HouseDescData;
        }
        else
        {
            DebugMgr.LogMessage("没有该ID对应的房子描述数据");
            return null;
        }
    }

    /// <summary>
    /// Replaced by a new list on each GetSuperStarID call, so a list a caller already holds is not
    /// changed by later calls.
    /// </summary>
    private List<int> SuperStarIDList;

    /// <summary>
    /// 获取当前房子等级下已解锁的明星ID
    /// </summary>
    public List<int> GetSuperStarID()
    {
        SuperStarIDList = new List<int>();

        foreach (KeyValuePair<int, SuprerStar> item in SuperStarDic)
        {
            // A star is unlocked once the house level reaches its Lock_house. The scan stops at
            // the first star that is still locked, so stars after it in enumeration order are not
            // checked.
            if (_PlayerData.HouseLevel >= item.Value.Lock_house)
            {
                SuperStarIDList.Add(item.Value.ID);
            }
            else
            {
                break;
            }
        }

        return SuperStarIDList;
    }

    /// <summary>
    /// 获取明星数据
    /// </summary>
    public SuprerStar GetSuperData(int ID)
    {
        SuprerStar _SuperStar;
        if (SuperStarDic.TryGetValue(ID, out _SuperStar))
        {
            return _SuperStar;
        }
        else
        {
            DebugMgr.LogMessage("没有该ID对应的明星数据");
            return null;
        }
    }

    /// <summary>
    /// 通过房子ID获取房子名字
    /// </summary>
    public string GetHouseName(int HouseID)
    {
        // Goes through GameManager._DataMgr rather than this instance. An ID with no description
        // row makes GetHouseDescData return null, and reading Name then throws a
        // NullReferenceException.
        return GameManager._DataMgr.GetHouseDescData(HouseID).Name;
    }

    /// <summary>
    /// Running counters for InitFoodData. They start at 0 and keep their values after it returns.
    /// </summary>
    private int tempCount;
    private int tempIndex;

    /// <summary>
    /// 初始化解锁的食物数据
    /// </summary>
    private void InitFoodData()
    {
        // Groups foods three per house in FoodDic's enumeration order. While tempCount is 0 to 2
        // they go to FoodArray[0]; when tempCount reaches 3 the index moves to 1, and so on. With
        // ten slots, this layout holds up to 30 foods.
        FoodArray[tempIndex] = new List<FoodData>();
        foreach (KeyValuePair<int, FoodData> item in FoodDic)
        {
            if (tempCount % 3 == 0 && tempCount != 0)
            {
                tempIndex++;
                FoodArray[tempIndex] = new List<FoodData>();
            }
            FoodArray[tempIndex].Add(item.Value);
            tempCount++;
        }
    }

    /// <summary>
    /// 获取房间对应的受限食物
    /// </summary>
    public List<FoodData> GetCurFoodListByHouseIndex(int HouseIndex)
    {
        // Returns a new list of the house's foods whose openlevel is at or below the current house
        // level, in grouped order. HouseIndex is 0-based and must name a group that InitFoodData
        // filled.
        List<FoodData> _tempFoodList = new List<FoodData>();
        for (int i = 0; i < FoodArray[HouseIndex].Count; i++)
        {
            if (_PlayerData.HouseLevel >= FoodArray[HouseIndex][i].openlevel)
            {
                _tempFoodList.Add(FoodArray[HouseIndex][i]);
            }
        }
        return _tempFoodList;
    }

    /// <summary>
    /// 获取所有的食物数量
    /// </summary>
    public int GetTotalFoodCount()
    {
        return FoodDic.Count;
    }

    /// <summary>
    /// 获取专属车的总个数
    /// </summary>
    public int GetTotalSpecCarCount()
    {
        // Counts only cars with specialcar == 1; 0 and any other value are not counted.
        int count = 0;
        foreach (var item in CarDic)
        {
            if (item.Value.specialcar == 1)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// 获取食物数据
    /// </summary>
    public Dictionary<int, FoodData> GetFoodData()
    {
        // Returns the live dictionary, so a caller's changes alter the table that every lookup
        // here reads.
        return FoodDic;
    }

    /// <summary>
    /// 获取车数据
    /// </summary>
    public Dictionary<int, CarData> GetCarData()
    {
        return CarDic;
    }

    /// <summary>
    /// 通过食物ID获取对应的FoodData
    /// </summary>
    public FoodData GetFoodDataByID(int ID)
    {
        FoodData data;
        if (FoodDic.TryGetValue(ID, out data))
        {
            return data;
        }
        else
        {
            Debug.Log("找不到对应的食物");
            return null;
        }
    }

    /// <summary>
    /// 通过车ID获取对应的车数据
    /// </summary>
    public CarData GetCarDataByID(int ID)
    {
        CarData data;
        if (CarDic.TryGetValue(ID, out data))
        {
            return data;
        }
        else
        {
            Debug.Log("找不到对应的车");
            return null;
        }
    }

    /// <summary>
    /// 是否拥有该车
    /// </summary>
    public bool IsPlayerHaveThisCar(int CarID)
    {
        // Linear search over the owned car IDs.
        bool hasCar = false;
        for (int i = 0; i < PlayerHaveCarList.Count; i++)
        {
            if (CarID == PlayerHaveCarList[i])
            {
                hasCar = true;
                break;
            }
        }
        return hasCar;
    }



    /// <summary>
    /// Candidates and their summed weight for RandomCarByWeightCar, rebuilt by SetRandomCarList.
    /// </summary>
    private List<CarData> tempList_Spec = new List<CarData>();    //获取当前所有可解锁的车中类型
    private int totalWeight_Spec;

    /// <summary>
    /// 设置当前玩家可解锁的车列表
    /// </summary>
    public void SetRandomCarList()
    {
        // Keeps every car, special or not, whose openlevel the current house level has reached,
        // and sums their weights for the draw.
        tempList_Spec.Clear();
        totalWeight_Spec = 0;
        foreach (KeyValuePair<int, CarData> item in CarDic)
        {
            //将当前玩家可解锁的车列表筛选出来
            if (_PlayerData.HouseLevel >= item.Value.openlevel)
            {
                tempList_Spec.Add(item.Value);
                totalWeight_Spec += item.Value.weight;
            }
        }
    }

    /// <summary>
    /// Candidates and their summed weight for RanomCarByNormal, rebuilt by SetNormalCarList.
    /// </summary>
    private List<CarData> tempCarList_All = new List<CarData>();   //獲取當前所有权重的车中类型
    private int totalWeight_All;
    /// <summary>
    /// 设置普通车以及玩家拥有的专属车列表
    /// </summary>
    public void SetNormalCarList()
    {
        tempCarList_All.Clear();
        totalWeight_All = 0;
        foreach (KeyValuePair<int, CarData> item in CarDic)
        {
            // Normal cars (specialcar 0) always qualify. Special cars qualify only if their ID_1
            // is in PlayerHaveCarList. House level plays no part here.
            if (item.Value.specialcar == 0 || PlayerHaveCarList.Contains(item.Value.ID_1))
            {
                tempCarList_All.Add(item.Value);
                totalWeight_All += item.Value.weight;
            }
        }
    }

    /// <summary>
    /// 按权重随机出可解锁的车
    /// </summary>
    public CarData RandomCarByWeightCar()
    {
        // Range(0, total) with ints returns a value from 0 to total - 1, so each car is drawn by
        // its weight. Call SetRandomCarList first, because an empty list throws here.
        int randomWeight = UnityEngine.Random.Range(0, totalWeight_Spec);//随机一个权重数                   
        // Walks the cumulative weights. With weights 5, 3 and 2 (total 10), a draw of 0 to 4 picks
        // the first car, 5 to 7 the second, and 8 or 9 the third.
        int lastWeight = 0;
        int index = 0;
        for (int j = 0; j < tempList_Spec.Count; j++)
        {
            lastWeight += tempList_Spec[j].weight;//得到随机的概率集合                
            if (randomWeight < lastWeight)
            {
                index = j;
                break;
            }
        }

        // If no cumulative weight ever exceeds the draw, index stays 0 and the first candidate is
        // returned.
        if (tempList_Spec[index] != null)
            return tempList_Spec[index];
        else
        {
            Debug.Log("随机车遇到错误");
            return null;
        }
    }


    /// <summary>
    /// 随机车非专属
    /// </summary>
    public CarData RanomCarByNormal()
    {
        // Same cumulative-weight draw as RandomCarByWeightCar, over the list from
        // SetNormalCarList, which must be called first.
        int randomWeight = UnityEngine.Random.Range(0, totalWeight_All);//随机一个权重数                   
        int lastWeight = 0;
        int index = 0;
        for (int j = 0; j < tempCarList_All.Count; j++)
        {
            lastWeight += tempCarList_All[j].weight;//得到随机的概率集合                
            if (randomWeight < lastWeight)
            {
                index = j;
                break;
            }
        }

        if (tempCarList_All[index] != null)
            return tempCarList_All[index];
        else
        {
            Debug.Log("随机车遇到错误");
            return null;
        }
    }

    /// <summary>
    /// 查询当前玩家是否拥有这个食物
    /// </summary>
    public static bool IsPlayerHaveThisFood(int FoodID)
    {
        // Matches by FoodID only. The method is static, so it can be called without a DataMgr.
        for (int i = 0; i < PlayerHaveFoodList.Count; i++)
        {
            if (FoodID == PlayerHaveFoodList[i].FoodID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 查询当前玩家拥有的食物
    /// </summary>
    public static PlayerFoodSaveData GetPlayerHaveFoodItem(int FoodID)
    {
        // Returns the first entry with that FoodID, or logs and returns null.
        for (int i = 0; i < PlayerHaveFoodList.Count; i++)
        {
            if (FoodID == PlayerHaveFoodList[i].FoodID)
            {
                return PlayerHaveFoodList[i];
            }
        }
        Debug.Log("找不到对应的拥有的食物");
        return null;
    }

    /// <summary>
    /// 玩家拥有食物升级
    /// </summary>
    public static void PlayerHaveFoodLevelUp(int FoodID, int Level, int Exp, float IncreaseMoney)
    {
        // Updates only the first entry with that FoodID and does nothing if the food is not owned.
        // Income is rounded to one decimal; for example, 12.36 becomes 12.4.
        for (int i = 0; i < PlayerHaveFoodList.Count; i++)
        {
            if (FoodID == PlayerHaveFoodList[i].FoodID)
            {
                PlayerHaveFoodList[i].FoodLevel = Level;
                PlayerHaveFoodList[i].FoodExp = Exp;
                PlayerHaveFoodList[i].FoodIncreaseMoney = (float)Math.Round(IncreaseMoney, 1);
                break;
            }
        }
    }


    /// <summary>
    /// 遍历玩家拥有的Food 查看这个Food是否已经达到了满级
    /// </summary>
    public bool IsFoodMaxLevel(int FoodID)
    {
        for (int i = 0; i < PlayerHaveFoodList.Count; i++)
        {
            if (PlayerHaveFoodList[i].FoodID == FoodID)
            {
                FoodData foodData = GetFoodDataByID(FoodID);
                // Max level means a level of 10 or more with exp at or above that level's
                // threshold; at level 10 the threshold is foodExp[9]. GetFoodDataByID must find
                // the food, and foodExp must have at least FoodLevel entries.
                if (PlayerHaveFoodList[i].FoodLevel >= 10 && PlayerHaveFoodList[i].FoodExp >= foodData.foodExp[PlayerHaveFoodList[i].FoodLevel - 1])
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 传入需要的房间ID 获得这个房间食物的增值收益
    /// </summary>
    private int totalEarningMoney;
    /// <summary>
    /// Sums the rounded income of every owned food assigned to HouseID. Math.Round rounds halves to
    /// even, so 2.5 adds 2 and 3.5 adds 4.
    /// </summary>
    public int GetHouseFoodIncreseMoney(int HouseID)
    {
        totalEarningMoney = 0;
        for (int i = 0; i < PlayerHaveFoodList.Count; i++)
        {
            if (PlayerHaveFoodList[i].OwnHouse == HouseID)
            {
                totalEarningMoney += (int)Math.Round(PlayerHaveFoodList[i].FoodIncreaseMoney);
            }
        }
        return totalEarningMoney;
    }

    /// <summary>
    /// 传入需要的房间ID  和食物ID 得到当前食物的收益，用于购买食物或给食物升级的时候
    /// </summary>
    public int GetHouseFoodIncreseMoneyByOne(int HouseID, int FoodID)
    {
        // Mathf.RoundToInt also rounds halves to even. Returns 0 when the player does not own that
        // food in that house.
        for (int i = 0; i < PlayerHaveFoodList.Count; i++)
        {
            if (PlayerHaveFoodList[i].OwnHouse == HouseID && PlayerHaveFoodList[i].FoodID == FoodID)
            {
                return Mathf.RoundToInt(PlayerHaveFoodList[i].FoodIncreaseMoney);
            }
        }
        return 0;
    }

    /// <summary>
    /// 检查是否应该删除成就的红点
    /// </summary>
    public void CheckShowAchRedBtn()
    {
        // This method only hides the achievement red dot; it never shows it. UI_MainView.Instance
        // must exist when it is called.
        if (PlayerClickFoodList.Count <= 0 && PlayerClickCarList.Count <= 0)
            UI_MainView.Instance.AchimentRedBtn.SetActive(false);

    }


    /// <summary>
    /// Base price from the food table, or 0 for an unknown ID. SetFor112Version uses it for rebuilt
    /// foods.
    /// </summary>
    private float GetFoodOrgPrice(int FoodID)
    {
        if (FoodDic.TryGetValue(FoodID, out foundFood))
        {
            return foundFood.price;
        }
        return 0f;
    }

    /// <summary>
    /// The food's house from the table, or -1 when the ID is unknown.
    /// </summary>
    private int GetFoodOwnHouse(int FoodID)
    {
        if (FoodDic.TryGetValue(FoodID, out foundFood))
        {
            return foundFood.houseOwned;
        }
        return -1;
    }

    /// <summary>
    /// Scratch out-parameter shared by the two lookups above.
    /// </summary>
    private FoodData foundFood;

    /// <summary>
    /// 食物的图集
    /// </summary>
    public Sprite GetFoodSprite(int FoodID)
    {
        // Logs and returns null when no sprite was loaded under that ID.
        if (FoodSpriteDic.ContainsKey(FoodID))
        {
            return FoodSpriteDic[FoodID];
        }
        else
        {
            Debug.Log("找不到对应的ID");
            return null;
        }
    }

    /// <summary>
    /// 获取新的食物图片
    /// </summary>
    public Sprite GetNewFoodSprite(int FoodID)
    {
        if (NewFoodSpriteDic.ContainsKey(FoodID))
        {
            return NewFoodSpriteDic[FoodID];
        }
        else
        {
            Debug.Log("找不到对应的ID");
            return null;
        }
    }
    #endregion
}
