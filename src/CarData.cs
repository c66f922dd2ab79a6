/// <summary>
/// One row of Data/Car: a normal or special car.
/// </summary>
public class CarData
{
    /**车的ID*/
    public int ID;
    /**车的ID（图鉴用的副本）*/
    public int ID_1;
    /**车的名字*/
    public string name;
    /**车的描述*/
    public string desc;
    /**随机出车的权重*/
    public int weight;
    /**特殊车增加的金币*/
    public float addgold;
    /**解锁需要的店铺等级*/
    public int openlevel;
    /**是否是特殊车（1是0否）*/
    public int specialcar;
}
