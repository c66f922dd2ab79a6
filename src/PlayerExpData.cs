/// <summary>
/// One row of Data/TimeLevel: what a player level needs and gives.
/// </summary>
public class PlayerExpData
{
    /**玩家等级*/
    public int ID;
    /**这一级解锁的功能（0无）*/
    public int Game_funtion;
    /**升级需要的经验（秒）*/
    public int Game_level;
    /**升级奖励的金币*/
    public int level_gold;
}
