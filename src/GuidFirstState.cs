/// <summary>
/// Tutorial steps saved in PlayerData.GuidState. Steps 4 and 5 (player level-up, house tap) are
/// written as literals by their callers.
/// </summary>
public enum GuidFirstState
{
    /**新存档，引导还没开始*/
    FirstGuid_None = 0,
    /**点击了开场引导*/
    FirstGuid_Run = 1,
    /**升级了店铺*/
    FirstGuid_Brick_LevelUp = 2,
    /**升级了收益*/
    FirstGuid_Supply = 3,
    /**完成了金币车（引导结束）*/
    FirstGuid_Trun3D = 6,
}
