/// <summary>
/// One row of Data/Food: a dish of a house.
/// </summary>
public class FoodData
{
    /**食物的ID*/
    public int ID;
    /**食物的名字*/
    public string name;
    /**食物的描述*/
    public string desc;
    /**解锁需要的店铺等级*/
    public int openlevel;
    /**食物所属的店铺ID（从1开始）*/
    public int houseOwned;
    /**每一级升级需要的经验*/
    public int[] foodExp;
    /**食物增加的金钱*/
    public float price;
}
