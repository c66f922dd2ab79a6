using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One house's spawn point: while the house is owned it sends cars down its two lanes, counts down the cars
/// waiting at the cash point so they pay and drive off, and brings the gold car.
/// </summary>
public class SpawnCar : MonoBehaviour
{
    //车道路点，子物体依次为路点
    public Transform LeftLane;
    public Transform RightLane;
    //车道收银进度条
    public Image LeftCDImage;
    public Image RightCDImage;

    /// <summary>
    /// The buff marker waiting on this house; Null when there is none.
    /// </summary>
    [HideInInspector]
    public Buff _BuffState;
    [HideInInspector]
    public bool IsExiseGoldCar;
    [HideInInspector]
    public bool IsGenGoldCar;
    [HideInInspector]
    public List<Car> CarLeftQueueList = new List<Car>();
    [HideInInspector]
    public List<Car> CarRightQueueList = new List<Car>();

    int HouseIndex;
    GameObject NormalCarPrefab;
    GameObject SpecCarPrefab;
    //每条车道的出车倒计时
    float[] SpawnTimerArray = new float[2];
    //金币车的间隔
    float GoldCarCD = 60f;
    float GoldCarTimer = 60f;
    //从全部已解锁的车中抽取的几率，未拥有的特色车只在这里出现
    float SpecCarRate = 0.2f;

    private void Start()
    {
        HouseIndex = System.Array.IndexOf(GameManager._HouseMgr.HouseTrans, this);
        NormalCarPrefab = Resources.Load<GameObject>("Prefabs/Car/Car");
        SpecCarPrefab = Resources.Load<GameObject>("Prefabs/Car/SpecCar");
        InitSpwanTimerArray();
    }

    /// <summary>
    /// Restarts the lanes' countdowns from the house's fame (cars a minute over both lanes); the second lane
    /// starts half an interval later so the lanes take turns.
    /// </summary>
    public void InitSpwanTimerArray()
    {
        for (int i = 0; i < SpawnTimerArray.Length; i++)
        {
            SpawnTimerArray[i] = GetSpawnInterval() * (i + 1) / 2f;
        }
    }

    float GetSpawnInterval()
    {
        return 60f * SpawnTimerArray.Length / GameData.GetTotalFame(HouseIndex);
    }

    void Update()
    {
        UpdateLine(CarLeftQueueList);
        UpdateLine(CarRightQueueList);

        // The countdown runs every frame; the gold car takes the left lane, so only its spawn waits for room in the line.
        if (!IsExiseGoldCar && IsCallGoldCar() && CarLeftQueueList.Count < SpawnMgr.MaxLine)
        {
            SpawnGoldCar();
        }

        if (!SpawnMgr.IsAllowGenCar || SpawnMgr.IsZeroGenCar)
            return;
        for (int i = 0; i < SpawnTimerArray.Length; i++)
        {
            SpawnTimerArray[i] -= Time.deltaTime;
            // A full lane keeps its timer at zero and sends the next car as soon as there is room.
            if (SpawnTimerArray[i] <= 0 && GetLine(i == 0).Count < SpawnMgr.MaxLine)
            {
                SpawnTimerArray[i] = GetSpawnInterval();
                SpawnNormalCar(i == 0);
            }
        }
    }

    List<Car> GetLine(bool IsLeft)
    {
        return IsLeft ? CarLeftQueueList : CarRightQueueList;
    }

    /// <summary>
    /// Counts down the cars waiting at the cash point; at zero they pay and drive off. Cars that drove off have
    /// left the line and are dropped from it.
    /// </summary>
    void UpdateLine(List<Car> line)
    {
        for (int i = 0; i < line.Count; i++)
        {
            Car car = line[i];
            if (!car.IsStarCD)
                continue;
            car.QueueTimer -= Time.deltaTime;
            car.SetLineFileAmout();
            if (car.QueueTimer <= 0)
            {
                car.IsStarCD = false;
                car.LineEnd();
                car.SetCarStateByLine();
            }
        }
        line.RemoveAll(c => c.IsOutLine);
    }

    /// <summary>
    /// The tutorial asks for the first house's gold car; after the tutorial's gold car step the house in view
    /// gets one every GoldCarCD seconds while no gold car bonus is running; a call that is due stays due until
    /// SpawnGoldCar restarts the countdown.
    /// </summary>
    bool IsCallGoldCar()
    {
        if (IsGenGoldCar || (HouseIndex == 0 && Guid.Instane && Guid.Instane.IsGenGoldCarNow && SpawnMgr.IsZeroGenCar))
            return true;
        if (Guid.Instane && !Guid.Instane.IsGuid_GoldCar_Click)
            return false;
        if (HouseIndex != GameManager._HouseMgr.StayHouseIndex || SpawnMgr.GoldCarContinusTimes > 0)
            return false;
        GoldCarTimer -= Time.deltaTime;
        return GoldCarTimer <= 0;
    }

    void SpawnGoldCar()
    {
        bool IsGuidCar = Guid.Instane && Guid.Instane.IsGenGoldCarNow;
        IsGenGoldCar = false;
        GoldCarTimer = GoldCarCD;
        Car car = SpawnMgr._SpawnPool.Spawn(SpawnMgr.GoldCarPrefab).GetComponent<Car>();
        car._CarType = CarType.Gold;
        car.IsPopUp = false;
        car.SpecCarAddGold = 0;
        IsExiseGoldCar = true;
        SpawnMgr.GoldCarList.Add(car);
        StartCar(car, true);
        if (IsGuidCar)
        {
            // The tutorial's gold car waits at the StopGoldCar trigger; after 30 s the guide completes the step itself.
            Guid.Instane.IsGenGoldCarNow = false;
            Guid.Instane.StartCoroutine("DelayToDestoryGoldCar");
        }
    }

    void SpawnNormalCar(bool IsLeft)
    {
        CarData data;
        if (Random.value < SpecCarRate)
        {
            GameManager._DataMgr.SetRandomCarList();
            data = GameManager._DataMgr.RandomCarByWeightCar();
        }
        else
        {
            GameManager._DataMgr.SetNormalCarList();
            data = GameManager._DataMgr.RanomCarByNormal();
        }
        bool IsSpec = data.specialcar == 1;
        Car car = SpawnMgr._SpawnPool.Spawn(IsSpec ? SpecCarPrefab : NormalCarPrefab).GetComponent<Car>();
        car.CarID = car.LoadPrefabID = data.ID;
        car.SpecCarAddGold = (int)data.addgold;
        if (!IsSpec)
        {
            car._CarType = CarType.Normal;
        }
        else
        {
            car._CarType = GameManager._DataMgr.IsPlayerHaveThisCar(data.ID) ? CarType.Spec_Have : CarType.Spec_NotHave;
            SpawnMgr.AllSpecCarList.Add(car);
        }
        // The food bubble's chance grows with the house's random level.
        car.IsPopUp = SpawnMgr.Is100PopUp || Random.value < 0.3f + 0.05f * DataMgr.HouseCarRandomLevel[HouseIndex];
        StartCar(car, IsLeft);
    }

    /// <summary>
    /// Puts the car on the lane's waypoints and in the lane's line; it queues behind the cars already there.
    /// </summary>
    void StartCar(Car car, bool IsLeft)
    {
        Transform lane = IsLeft ? LeftLane : RightLane;
        Vector3[] points = new Vector3[lane.childCount];
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = lane.GetChild(i).position;
        }
        car._SplineMove.waypoints = points;
        car._SplineMove.HouseID = HouseIndex;
        car.HouseIndex = HouseIndex;
        car.IsLeft = IsLeft;
        SpawnMgr.AllCarList.Add(car);
        // Later cars get a higher MoveIndex, which makes them the ones that wait in a queue.
        SpawnMgr.IncreaseCarID++;
        car.StartMove(GetLine(IsLeft).Count, IsLeft ? LeftCDImage : RightCDImage);
        GetLine(IsLeft).Add(car);
    }

    /// <summary>
    /// Takes the gold car with that MoveIndex off its lane and back to the pool.
    /// </summary>
    public void RemoveGoldCar(uint MoveIndex, bool IsLeft)
    {
        GetLine(IsLeft).RemoveAll(c => c.MoveIndex == MoveIndex);
        Car car = SpawnMgr.GoldCarList.Find(c => c && c.MoveIndex == MoveIndex);
        if (car == null)
            return;
        SpawnMgr.GoldCarList.Remove(car);
        SpawnMgr.AllCarList.Remove(car);
        if (car.gameObject.activeInHierarchy)
        {
            SpawnMgr._SpawnPool.Despawn(car.transform);
        }
    }
}
