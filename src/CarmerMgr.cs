/*
 * Lets touch input pan, zoom and pick objects in the 3D store scene. Single-finger drags in
 * FixedUpdate move an invisible target transform, and the main camera eases toward it, with the
 * target's x clamped between RightMax_PosX and a left limit and its z kept within 1.5 units of the
 * start. SetCameraOrgPos must run before SetMaxPosX, which measures the right limit from the
 * recorded origin. Two-finger pinches step the field of view between 45 and 65, and in Update a
 * single tap raycasts to open a house, claim a gold car or unlock a special car. All of this
 * pauses while the first touch is over UI.
 */
using DG.Tweening;
using GameUtils;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CarmerMgr : MonoBehaviour
{
    public Camera MainCamera;
    public Camera RenderCamer;
    [HideInInspector]
    public Vector3 MainCameraOrgPos;
    [HideInInspector]
    public Vector3 RenderCameraOrgPos;
    [HideInInspector]
    public Transform MainCarmerTrans;

    /// <summary>
    /// Lower x bound for the target when clamping, so panning toward negative x reveals further
    /// houses. It stays 0 until SetMaxPosX runs.
    /// </summary>
    [HideInInspector]
    public float RightMax_PosX;
    /// <summary>
    /// Upper x bound, set in Start to 2 units beyond the camera's starting x.
    /// </summary>
    float LeftMin_PosX = 0;
    /// <summary>
    /// Despite the Y in their names, these two bound the target's z, set in Start to 1.5 units
    /// either side of the starting z.
    /// </summary>
    float TopMax_PosY;
    float BottomMin_PosY;
    private static float Smooth = 6.0f;
    /// <summary>
    /// Velocity state that SmoothDamp reads and writes between steps. It starts at 6 on each axis,
    /// so the first follow begins with that speed rather than from rest.
    /// </summary>
    Vector3 SmoothVec = Vector3.one * Smooth;

    private Ray ray;
    private RaycastHit raycastHit;
    [HideInInspector]
    public Transform TargetCamerTrans;
    /// <summary>
    /// Last touch position. A Moved touch at the same spot is skipped so no zero-length move is
    /// applied.
    /// </summary>
    Vector2 lastPos;
    Touch CurentTouch;
    float SpeedX;
    float SpeedY;
    float newDistance = 0;
    float oldDistance = 0;
    Vector3 pos1;
    Vector3 pos2;

    /// <summary>
    /// Records both cameras' current positions. SetMaxPosX measures from MainCameraOrgPos, so this
    /// must be called first.
    /// </summary>
    public void SetCameraOrgPos()
    {
        MainCameraOrgPos = MainCamera.transform.position;
        RenderCameraOrgPos = RenderCamer.transform.position;
    }
    public void SetResolutions()
    {
    }

    // Use this for initialization
    void Start()
    {
        MainCarmerTrans = MainCamera.transform;
        // The bounds come from wherever the camera sits when Start runs, so it must already be at
        // its starting view.
        LeftMin_PosX = MainCarmerTrans.position.x + 2f;
        TopMax_PosY = MainCarmerTrans.position.z - 1.5f;
        BottomMin_PosY = MainCarmerTrans.position.z + 1.5f;
        // A target created here has no rotation, so Translate's local axes match world axes. A
        // target assigned beforehand is kept as is.
        if (TargetCamerTrans==null)
        {
            TargetCamerTrans = new GameObject("TargetTrans").transform;
            TargetCamerTrans.position = MainCarmerTrans.position;
        }

    }
    public void SetMaxPosX(int HouseIndex)
    {
        // Example: with the origin at x = 0 and HouseIndex 3, the bound is 0 - 3 × 11.74 - 2 =
        // -37.22. Each extra house extends panning by 11.74 units.
        RightMax_PosX = MainCameraOrgPos.x - HouseIndex * 11.74f - 2f;
    }

    // Update is called once per frame
    void Update()
    {
        // Skips picking for the frame while the first touch is over a UI element, so taps on
        // buttons don't also hit scene objects.
        if (Input.touchCount > 0)
        {
            if (EventSystem.current.IsPointerOverGameObject(Input.touches[0].fingerId))
            {
                return;
            }
        }

        OnMouseRay();
    }

    void FixedUpdate()
    {
        // Same UI check. Returning here also pauses the camera's easing toward the target for that
        // step.
        if (Input.touchCount > 0)
        {
            if (EventSystem.current.IsPointerOverGameObject(Input.touches[0].fingerId))
            {
                return;
            }
        }

        MoveCamera();
        ScaleCamera();
    }


    private void OnMouseRay()
    {
        // Only a single finger's first contact counts as a tap, so drags and pinches never pick.
        if (Input.touchCount == 1)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                ray = MainCamera.ScreenPointToRay(Input.touches[0].position);
                if (Physics.Raycast(ray, out raycastHit))
                {
                    if (EventSystem.current.IsPointerOverGameObject()) return;
                    // Index 0 is passed for every house hit, whichever house collider was struck.
                    if (raycastHit.transform.tag.Equals("House"))
                    {
                        GameManager._HouseMgr.OnHouseClick(0);
                    }
                    else if (raycastHit.transform.tag.Equals("GoldCar"))
                    {
                        Car car = raycastHit.transform.GetComponent<Car>();
                        // Only cars still of type Gold react, and the dialog receives the car's
                        // house index as a string.
                        if (car._CarType == CarType.Gold)
                        {
                            SpawnController.Instance.SetGoldCarGenState(car.HouseIndex, car);
                            GameManager._UiPanelManager.ShowUI(UiId.Gold_car_Dialog, car.HouseIndex.ToString());
                        }
                    }
                    else if (raycastHit.transform.tag.Equals("SpecCar"))
                    {
                        Car car = raycastHit.transform.GetComponent<Car>();
                        if (car == null) return;
                        // Unlocking adds the ID to the owned list without a duplicate check,
                        // unlike the click list, and calls SetNormalCarList. Then every spawned
                        // special car sharing that prefab ID is marked owned, has its arrow
                        // stopped and its third child hidden, before the data is saved and the car
                        // view opens.
                        if (car._CarType == CarType.Spec_NotHave)
                        {
                            DataMgr.PlayerHaveCarList.Add(car.LoadPrefabID);
                            if (!DataMgr.PlayerClickCarList.Contains(car.LoadPrefabID))
                                DataMgr.PlayerClickCarList.Add(car.LoadPrefabID);
                            GameManager._DataMgr.SetNormalCarList();
                            for (int i = 0; i < SpawnMgr.AllSpecCarList.Count; i++)
                            {
                                if (SpawnMgr.AllSpecCarList[i]
                                    && SpawnMgr.AllSpecCarList[i].LoadPrefabID == car.LoadPrefabID)
                                {
                                    SpawnMgr.AllSpecCarList[i]._CarType = CarType.Spec_Have;
                                    SpawnMgr.AllSpecCarList[i].StopArrowDoMove();
                                    SpawnMgr.AllSpecCarList[i].transform.GetChild(2).gameObject.SetActive(false);
                                }
                            }
                            GameManager._DataMgr.SavePlayerData();
                            // The view key is the prefab ID followed by "_Main", so ID 5 becomes
                            // "5_Main".
                            GameManager._UiPanelManager.ShowUI(UiId.Car_View, car.LoadPrefabID + "_Main");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Mouse counterpart of OnMouseRay with the same tag handling. It also reports a special-car
    /// unlock through ADMgr, and it sets the car type after hiding the arrow rather than before.
    /// </summary>
    private void OnEditorTest()
    {
        if (Input.GetMouseButtonDown(0))
        {
            ray = MainCamera.ScreenPointToRay(Input.mousePosition);
            // 发射射线，并储存射线结果
            if (Physics.Raycast(ray, out raycastHit) && !EventSystem.current.IsPointerOverGameObject())
            {
                if (raycastHit.transform.tag.Equals("GoldCar"))
                {
                    if (EventSystem.current.IsPointerOverGameObject()) return;
                    Car car = raycastHit.transform.GetComponent<Car>();
                    if (car._CarType == CarType.Gold)
                    {
                        SpawnController.Instance.SetGoldCarGenState(car.HouseIndex, car);
                        GameManager._UiPanelManager.ShowUI(UiId.Gold_car_Dialog, car.HouseIndex.ToString());
                    }
                }
                else if (raycastHit.transform.tag.Equals("House"))
                {
                    GameManager._HouseMgr.OnHouseClick(0);
                }
                else if (raycastHit.transform.tag.Equals("SpecCar"))
                {

                    Car car = raycastHit.transform.GetComponent<Car>();
                    if (car == null) return;
                    if (car._CarType == CarType.Spec_NotHave)
                    {
                        DataMgr.PlayerHaveCarList.Add(car.LoadPrefabID);
                        if (!DataMgr.PlayerClickCarList.Contains(car.LoadPrefabID))
                            DataMgr.PlayerClickCarList.Add(car.LoadPrefabID);
                        GameManager._DataMgr.SetNormalCarList();
                        for (int i = 0; i < SpawnMgr.AllSpecCarList.Count; i++)
                        {
                            if (SpawnMgr.AllSpecCarList[i]
                                && SpawnMgr.AllSpecCarList[i].LoadPrefabID == car.LoadPrefabID)
                            {
                                SpawnMgr.AllSpecCarList[i].StopArrowDoMove();
                                SpawnMgr.AllSpecCarList[i].transform.GetChild(2).gameObject.SetActive(false);
                                SpawnMgr.AllSpecCarList[i]._CarType = CarType.Spec_Have;

                            }
                        }
                        GameManager._DataMgr.SavePlayerData();
                        GameManager._UiPanelManager.ShowUI(UiId.Car_View, car.LoadPrefabID + "_Main");
                        ADMgr.Instance.SendGameEven_Car_Unlock(car.LoadPrefabID);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Drags move the target, not the camera. The follow step below runs on every call, whether or
    /// not a finger is down.
    /// </summary>
    private void MoveCamera()
    {
        if (Input.touches.Length == 1)
        {
            CurentTouch = Input.touches[0];
            if (CurentTouch.phase == TouchPhase.Began)
            {
                lastPos = CurentTouch.position;
            }
            else if (CurentTouch.phase == TouchPhase.Moved && CurentTouch.phase != TouchPhase.Stationary)
            {
                if (lastPos != CurentTouch.position)
                {
                    // Speed grows with finger speed, so displacement scales with the square of the
                    // drag. Example: a 20-pixel move over 0.016 s gives 20 / 0.016 / 1900 ≈ 0.66.
                    // With a 0.02 s fixed step the target then moves 20 × 0.66 × 0.02 ≈ 0.26
                    // units.
                    SpeedX = Mathf.Abs(CurentTouch.deltaPosition.x / CurentTouch.deltaTime / MoveRate);
                    SpeedY = Mathf.Abs(CurentTouch.deltaPosition.y / CurentTouch.deltaTime / MoveRate);
                    // Screen x maps to the target's local x and screen y to its local z, leaving
                    // height unchanged.
                    TargetCamerTrans.Translate(new Vector3(CurentTouch.deltaPosition.x * SpeedX, 0, CurentTouch.deltaPosition.y * SpeedY) * Time.fixedDeltaTime);
                }
                lastPos = CurentTouch.position;
                if (UI_MainView.Instance)
                {
                    // The house label updates live during the drag.
                    UI_MainView.Instance.UpdateHouseName(GetCurHouseIndex(), false);
                }
            }
            if (CurentTouch.phase == TouchPhase.Ended)
            {
                // Started by name, once for each lifted finger. Earlier runs keep going, so quick
                // successive drags stack several.
                StartCoroutine("LateCacultateHouseName");
            }
        }
        // The 0.005 threshold stops SmoothDamp once the camera is effectively on the target. The
        // target is clamped after the camera's step, so for one step the camera can ease toward an
        // out-of-bounds point.
        if (Vector3.Distance(MainCarmerTrans.position, TargetCamerTrans.position) > 0.005f)
        {
            // The camera eases toward TargetCamerTrans with SmoothDamp over SmoothTime (0.25 s), so a drag
            // moves the target and the view follows it.
            MainCarmerTrans.position = Vector3.SmoothDamp(MainCarmerTrans.position, TargetCamerTrans.position, ref SmoothVec, SmoothTime);
            TargetCamerTrans.position = new Vector3(Mathf.Clamp(TargetCamerTrans.position.x, RightMax_PosX, LeftMin_PosX), TargetCamerTrans.position.y, Mathf.Clamp(TargetCamerTrans.position.z, TopMax_PosY, BottomMin_PosY));
        }

    }
    /// <summary>
    /// Re-reads the nearest house 0.5, 1.5, 3, 5 and 7.5 seconds after the finger lifts, so the
    /// label and StayHouseIndex follow the target once later clamping steps have moved it.
    /// </summary>
    IEnumerator LateCacultateHouseName()
    {
        yield return new WaitForSeconds(0.5f);
        UI_MainView.Instance.UpdateHouseName(GetCurHouseIndex(), false);
        yield return new WaitForSeconds(1f);
        UI_MainView.Instance.UpdateHouseName(GetCurHouseIndex(), false);
        yield return new WaitForSeconds(1.5f);
        UI_MainView.Instance.UpdateHouseName(GetCurHouseIndex(), false);
        yield return new WaitForSeconds(2);
        UI_MainView.Instance.UpdateHouseName(GetCurHouseIndex(), false);
        yield return new WaitForSeconds(2.5f);
        UI_MainView.Instance.UpdateHouseName(GetCurHouseIndex(), false);

    }
    /// <summary>
    /// Picks the house whose x is nearest the target's x, and ties keep the lower index.
    /// HouseTransPosXList must hold at least one entry. Example: target x -12 with houses at 0,
    /// -11.74 and -23.48 gives distances 12, 0.26 and 11.48, so index 1. As a side effect, it
    /// writes StayHouseIndex.
    /// </summary>
    public int GetCurHouseIndex()
    {
        int HouseIndex = 0;
        float mindis = Mathf.Abs(TargetCamerTrans.transform.position.x - GameManager._HouseMgr.HouseTransPosXList[0]);
        for (int i = 1; i < GameManager._HouseMgr.HouseTransPosXList.Count; i++)
        {
            float mindistemp = Mathf.Abs(TargetCamerTrans.transform.position.x - GameManager._HouseMgr.HouseTransPosXList[i]);
            if (mindistemp < mindis)
            {
                mindis = mindistemp;
                HouseIndex = i;
            }
        }
        GameManager._HouseMgr.StayHouseIndex = HouseIndex;
        return HouseIndex;
    }
    /// <summary>
    /// Zoom moves in fixed steps of ScaleRate degrees per physics step, whatever the pinch speed.
    /// Fingers closing raise the field of view and spreading lowers it, always within 45 to 65.
    /// </summary>
    private void ScaleCamera()
    {
        if (Input.touches.Length > 1)
        {
            // Only the first two touches are measured, so extra fingers are ignored.
            if (Input.touches[0].phase == TouchPhase.Moved || Input.touches[1].phase == TouchPhase.Moved)
            {
                //记录两个手指坐标点
                pos1 = Input.touches[0].position;
                pos2 = Input.touches[1].position;

                //返回两点之间的距离
                newDistance = Vector2.Distance(pos1, pos2);
                //判断是否oldDistance 不为0，如果它等于0 那么不会缩放屏幕
                if (oldDistance != 0)
                {
                    if (newDistance < oldDistance)//缩小
                    {
                        MainCamera.fieldOfView = Mathf.Clamp(MainCamera.fieldOfView + ScaleRate, 45, 65);

                    }
                    if (newDistance > oldDistance)
                    {
                        MainCamera.fieldOfView = Mathf.Clamp(MainCamera.fieldOfView - ScaleRate, 45, 65);
                    }
                }
                //刷新oldDistance的值
                oldDistance = newDistance;
            }

        }
        else
        {
            // The pinch has ended, so the next one starts without an old distance.
            oldDistance = 0;
        }
    }
    float SmoothTime = 0.25f;
    /// <summary>
    /// Divides finger speed in MoveCamera, so a larger value slows panning.
    /// </summary>
    int MoveRate = 1900;
    /// <summary>
    /// Field-of-view change in degrees for each pinch step.
    /// </summary>
    float ScaleRate = 1;
}
