/// <summary>
/// The player's saved state, as DataMgr loads it from and writes it to PlayerPrefs.
/// </summary>
public class PlayerData
{
    /**玩家等级*/
    public int PlayerLevel;
    /**玩家经验（按时间累计的秒数）*/
    public float PlayerExp;
    /**玩家金币数*/
    public ulong PlayerGolde;
    /**最后一次登录时间 "年_月_日_时_分_秒"*/
    public string LastLoginTime;
    /**店铺等级（十位是店铺索引，个位是店内等级）*/
    public int HouseLevel;
    /**每个店铺的等车时间等级 "n_n_…"*/
    public string CarTimeLevel_Str;
    /**每个店铺的车速等级*/
    public string CarSpeedLevel_Str;
    /**每个店铺的车辆运气等级*/
    public string CarRandomLevel_Str;
    /**每个店铺的收益等级*/
    public string CarRewardLevel_Str;
    /**客户运气等级*/
    public string PopRandomLevel_Str;
    /**客户金币收益等级*/
    public string PopReawdLevel_Str;
    /**每个店铺的离线收益等级*/
    public string OfflineLevel_Str;
    /**左侧按钮的引导状态*/
    public int LeftBtnGuidState;
    /**新手引导进度（GuidFirstState）*/
    public int GuidState;
    /**是否已经评价（1是0否）*/
    public int IsShare;
    /**今天是否已经弹出评价（1是0否）*/
    public int IsTodayShowShare;
    /**幸运转盘的收益加成*/
    public string PointRate;
    /**玩家钻石数*/
    public int PlayerDemond;
    /**免费转盘次数*/
    public int FreePointCount;
    /**拥有的食物 "ID|等级|经验|金钱|店铺_…"*/
    public string HaveFoodList;
    /**拥有的车ID "id_id_"*/
    public string HaveCarID;
    /**还没有点击查看的食物ID*/
    public string ClickFoodID;
    /**还没有点击查看的车ID*/
    public string ClickCarID;
    /**是否已经领取首次钻石（1是0否）*/
    public int IsFirstGetDemand;
    /**剩余的手型指引次数*/
    public int PlayerHandGuid;
    /**每个店铺的离线金币 "n_n_"*/
    public string HouseOffilneGoldArray;
    /**玩家拥有的离线时间（秒）*/
    public int PlayerHaveOfflineTime;
    /**玩家的Buff列表*/
    public string PlayerBuffList;
    /**食物研究的总次数*/
    public int PlayerFoodLevel;
    /**每个店铺的额外收益 "f_f_"*/
    public string ExtraEarning;
    /**每个店铺的额外人气*/
    public string ExtraFame;
    /**每个店铺的额外CD*/
    public string ExtraCD;
    /**每个店铺的额外车速*/
    public string ExtraSpeed;
    /**每个店铺的离线星级*/
    public string OfflineStar;
    /**存档版本*/
    public int SBVersion;
}
