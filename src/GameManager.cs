using System.Collections;
using UnityEngine;

/// <summary>
/// The class the engine starts. Awake adds the managers, builds the world from its views and sets the fields a
/// scene would hold; Start loads the player data and sets the houses, the main view, the tutorial and the offline
/// reward going.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public static DataMgr _DataMgr;
    public static HouseMgr _HouseMgr;
    public static CarmerMgr _CarmerMgr;
    public static UiPanelManager _UiPanelManager;

    /// <summary>
    /// The tutorial's StopGoldCar trigger on the first house's lane.
    /// </summary>
    [HideInInspector]
    public GameObject StopGoldCarGo;
    /// <summary>
    /// An offline reward is due; the offline dialog clears it when it shows.
    /// </summary>
    [HideInInspector]
    public bool IsShowOfferLine;
    /// <summary>
    /// The next pause is timed; cleared while a pause is being timed, set again when the offline dialog hides.
    /// </summary>
    [HideInInspector]
    public bool IsFirstPauseTime = true;
    float PauseTime;

    private void Awake()
    {
        Instance = this;
        _DataMgr = gameObject.AddComponent<DataMgr>();
        _HouseMgr = gameObject.AddComponent<HouseMgr>();
        _CarmerMgr = gameObject.AddComponent<CarmerMgr>();
        _UiPanelManager = gameObject.AddComponent<UiPanelManager>();
        gameObject.AddComponent<SpawnMgr>();
        gameObject.AddComponent<SpawnController>();
        GParma parma = gameObject.AddComponent<GParma>();
        gameObject.AddComponent<ADController>();
        gameObject.AddComponent<MusicController>();
        gameObject.AddComponent<ADMgr>();

        parma.Money_Normal = new Color(1f, 1f, 1f, 1f);
        parma.Money_Normal_PopUp = new Color(1f, 0.85f, 0.2f, 1f);
        parma.Money_Spec_PopUp = new Color(1f, 0.5f, 0.1f, 1f);
        parma.Shadow_Color = new Color(0f, 0f, 0f, 1f);
        parma.OutLine_Color = new Color(0.2f, 0.1f, 0f, 1f);

        Transform world = Instantiate(Resources.Load<GameObject>("Prefabs/World/World")).transform;
        _CarmerMgr.MainCamera = world.Find("MainCamera").GetComponent<Camera>();
        _CarmerMgr.RenderCamer = world.Find("RenderCamera").GetComponent<Camera>();
        Transform balloons = world.Find("Balloons");
        _HouseMgr.QiQiuAnimArray = new Animation[balloons.childCount];
        for (int i = 0; i < balloons.childCount; i++)
        {
            _HouseMgr.QiQiuAnimArray[i] = balloons.GetChild(i).GetComponent<Animation>();
        }

        // The houses are this object's children: SpawnController takes child i as house i, 11.74 apart along -x.
        GameObject house = Resources.Load<GameObject>("Prefabs/World/House");
        _HouseMgr.HouseTrans = new SpawnCar[10];
        _HouseMgr.HouseAnima = new Animation[10];
        for (int i = 0; i < 10; i++)
        {
            Transform t = Instantiate(house, transform).transform;
            t.localPosition = new Vector3(i * -11.74f, 0, 0);
            _HouseMgr.HouseTrans[i] = t.GetChild(0).GetComponent<SpawnCar>();
            _HouseMgr.HouseAnima[i] = t.GetChild(0).GetComponent<Animation>();
        }
        StopGoldCarGo = transform.GetChild(0).Find("Lanes/StopGoldCar").gameObject;

        Instantiate(Resources.Load<GameObject>("Prefabs/UI/UIRoot")).AddComponent<GMTools>();
    }

    private IEnumerator Start()
    {
        _UiPanelManager.ShowUI(UiId.Loading_View);
        _DataMgr.ReadAllData();
        yield return new WaitUntil(() => _DataMgr.IsPlayerDataReady && _DataMgr.IsPlayExpDataReady && _DataMgr.IsHouseDescDataReady
            && _DataMgr.IsSuperStarDataReady && _DataMgr.IsHouseAnimDataReady && _DataMgr.IsLuckRandomReady
            && _DataMgr.IsReadFoodDataReady && _DataMgr.IsReadCarDataReady);
        _CarmerMgr.SetCameraOrgPos();
        SpawnController.Instance.InitSpawnCarAry();
        _HouseMgr.SetUpHouse();

        UI_MainView.Instance.GetPlayerExp();
        UI_MainView.Instance.UpdateTimeLevel();
        UI_MainView.Instance.UpdateGlodeText(0);
        UI_MainView.Instance.UpdateHouseName(_HouseMgr.StayHouseIndex, false);
        UI_MainView.Instance.CheckIsShowLuckBtn();

        ResumeGuid();
        IsShowOfferLine = _DataMgr.PlayerOffNetTime >= 3 * 60;
        ShowOffline();
    }

    /// <summary>
    /// The tutorial overlay until its gold car step is done, resumed at the saved step with the guide's own steps.
    /// </summary>
    void ResumeGuid()
    {
        int state = _DataMgr._PlayerData.GuidState;
        if (state >= (int)GuidFirstState.FirstGuid_Trun3D)
            return;
        Instantiate(Resources.Load<GameObject>("Prefabs/UI/Guid"), GameObject.FindGameObjectWithTag("UIRoot").transform);
        Guid.Instane.SetGuidsPos();
        switch (state)
        {
            case (int)GuidFirstState.FirstGuid_None:
                Guid.Instane.ShowGuid_01();
                break;
            case (int)GuidFirstState.FirstGuid_Run:
                Guid.Instane.ShowGuid_02();
                break;
            case (int)GuidFirstState.FirstGuid_Brick_LevelUp:
                Guid.Instane.StartCoroutine(Guid.Instane.LaterShow_Guid_03(false));
                break;
            case (int)GuidFirstState.FirstGuid_Supply:
                Guid.Instane.StartCoroutine(Guid.Instane.LaterShow_Guid04(false));
                break;
            default:
                // 4: the level-up dialog was opened, so the first house is next; 5: it was tapped, the gold car is next.
                Guid.Instane.OnJumpToState5();
                if (state == 5)
                    _HouseMgr.OnHouseClick(0);
                break;
        }
    }

    void ShowOffline()
    {
        if (IsShowOfferLine)
        {
            _UiPanelManager.ShowUI(UiId.Offline_Dialog, (_DataMgr.PlayerOffNetTime / 60f).ToString());
        }
    }

    private void OnApplicationPause(bool pause)
    {
        if (!_HouseMgr.IsSetUpHouseFinish)
            return;
        if (pause)
        {
            if (IsFirstPauseTime)
            {
                IsFirstPauseTime = false;
                PauseTime = Time.realtimeSinceStartup;
            }
            _DataMgr.SavePlayerData();
        }
        else
        {
            int seconds = (int)(Time.realtimeSinceStartup - PauseTime);
            if (!IsFirstPauseTime && seconds >= 3 * 60)
            {
                _DataMgr.SetOffNetTime(seconds);
                UI_MainView.Instance.GetPlayerExp();
                IsShowOfferLine = true;
                ShowOffline();
            }
            else
            {
                IsFirstPauseTime = true;
            }
        }
    }

    public bool IsHaveNet()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    /// <summary>
    /// A short money text: 950, 1.5K, 2.25M, 3B…; IsAddSymbol puts "$" in front (the callers that write "${0}" leave it
    /// off).
    /// </summary>
    public string MoneyExchange(double money, bool IsAddSymbol = false)
    {
        string[] units = { "", "K", "M", "B", "T", "Q" };
        int unit = 0;
        while (money >= 1000 && unit < units.Length - 1)
        {
            money /= 1000;
            unit++;
        }
        string text = unit == 0 ? ((long)money).ToString() : string.Format("{0:0.##}{1}", System.Math.Floor(money * 100) / 100, units[unit]);
        return IsAddSymbol ? "$" + text : text;
    }
}
