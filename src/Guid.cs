/*
 * Runs a step-by-step tutorial overlay: panels Guid_01 to Guid_04 slide in from the right to a
 * resting spot and out to the left over 0.3 seconds. Each outgoing panel is destroyed once it has
 * slid out. Clicks move the steps along in a fixed order: OnGuidClick, Guid_02_HouseLevel,
 * OnGainLevelUp_Click, then OnPlayerLevel_Up_Click or OnJumpToState5. Each of the first three
 * saves GuidState through GameManager._DataMgr and sends a guide event through ADMgr. Awake must
 * run before any show method, because it computes the slide positions that all of them use.
 * Bouncing arrows and a pulsing button run as coroutines, and their loops end when the target is
 * destroyed, stopped by name or its flag is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;

public class Guid : MonoBehaviour
{
    [Header("Guid_01")]
    public Transform Guid_01;

    [Header("Guid_02")]
    public Transform Guid_02;
    public Transform Guid_02_Cell;
    public Transform Guid_02_Arrow;
    public Text HouseLevelText;
    public Text HouseCostText;

    [Header("Guid_03")]
    public Transform Guid_03;
    public Transform Guid_03_Cell;
    public Transform Guid_03_Arrow;
    public Text GainLevelText;
    public Text GainCostText;

    [Header("Guid_04")]
    public Transform Guid_04;
    public Transform LevelUp_Btn;

    [Header("Guid_05")]
    public Transform Guid_05;

    [Header("3D_Arrow")]
    public GameObject ThreeD_Arrow;


    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static Guid Instane;

    private float TransWidth;
    private Vector3 OrgVec3;
    private Vector3 StatyVec;
    private Vector3 TargetVec3;
    private Transform BG;

    [HideInInspector]
    public bool IsFirstGenGoldCar=true;

    [HideInInspector]
    public bool IsGuid_Finish_PlayerLevelUp;

    [HideInInspector]
    public bool IsGuid_GoldCar_Click;

    [HideInInspector]
    public bool IsGuid_Finish_3D_Arrow;
    /// <summary>
    /// Set to true by ShowGoldCar, together with SpawnMgr.IsZeroGenCar, and never cleared in this
    /// class.
    /// </summary>
    public bool IsGenGoldCarNow;

    private Vector3 RecordGuid_02_Pos;
    private Vector3 Guid_03_ArrowPos;
    private Vector3 ThreeD_ArrowJumpPos;

    private void Awake()
    {

        // Keeps the first house from being tapped until OnJumpToState5 turns its collider back on.
        GameManager._HouseMgr.HouseTrans[0].transform.GetComponent<BoxCollider>().enabled = false;
        Instane = this;
        //Set Anim
        TransWidth = transform.GetComponent<RectTransform>().rect.width;
        // The start point lies off-screen one panel width plus 10 units to the right. For example,
        // with x 0 and width 400, OrgVec3.x is 410 and TargetVec3.x is -410.
        OrgVec3 = new Vector3(10 + transform.localPosition.x + TransWidth, transform.localPosition.y, 0);
        TargetVec3 = new Vector3(transform.localPosition.x - TransWidth - 10, transform.localPosition.y, 0);
        // StatyVec is the panel's resting position as laid out in the scene.
        StatyVec = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        // BG must be the first child. It is hidden once step 4 is dismissed.
        BG = transform.GetChild(0);
    }
    /// <summary>
    /// On Guid Click
    /// </summary>
    public void OnGuidClick()
    {

       

        ADMgr.Instance.SendGameEven_User_Guide("main_enter");
        // The state is saved right away, so progress is persisted before the next panel appears.
        GameManager._DataMgr._PlayerData.GuidState = (int)GuidFirstState.FirstGuid_Run;
        GameManager._DataMgr.SavePlayerData();
        ShowGuid_02();

    }

    /// <summary>
    /// Parks the four step panels (Guid_05 is not included) at the right-hand start so that the
    /// show methods slide them in. It needs Awake to have run first.
    /// </summary>
    public void SetGuidsPos()
    {
        Guid_01.transform.localPosition = OrgVec3;
        Guid_02.transform.localPosition = OrgVec3;
        Guid_03.transform.localPosition = OrgVec3;
        Guid_04.transform.localPosition = OrgVec3;
    }
    /// <summary>
    /// Show Guid01
    /// </summary>
    public void ShowGuid_01()
    {
        Guid_01.gameObject.SetActive(true);
        Guid_01.DOLocalMove(StatyVec, 0.3f);
    }
    /// <summary>
    /// Show Guid_02
    /// </summary>
    public void ShowGuid_02()
    {
        Guid_02.gameObject.SetActive(true);
        //Set Guid01 anim
        Guid_01.DOLocalMove(TargetVec3, 0.3f).SetEase(Ease.Linear).OnComplete(delegate()
        {
            Destroy(Guid_01.gameObject);
          
        }) ;
        // The step's cell, texts and arrow appear only once the slide has finished.
        Guid_02.DOLocalMove(StatyVec, 0.3f).SetEase(Ease.Linear).OnComplete(SetGuid_02_Show_State);
    }
    /// <summary>
    /// Show Guid_02 Elements
    /// </summary>
    private void SetGuid_02_Show_State()
    {
        Guid_02_Cell.gameObject.SetActive(true);
        HouseLevelText.text = string.Format("LEVEL{0}", GameManager._DataMgr._PlayerData.HouseLevel);
        // The cost shown is always the level-1 basic upgrade money, whatever HouseLevel is
        // displayed above it.
        HouseCostText.text = GameManager.Instance.MoneyExchange(GameData.GetHouseUpgradeMoney_Basic(1));

        Guid_02_Arrow.gameObject.SetActive(true);
        // Started by name so that Guid_02_HouseLevel can stop it with StopCoroutine using the same
        // string.
        StartCoroutine("Guid_02_ArrowJump");

    }
    /// <summary>
    /// Guid_02_ArrowJump
    /// </summary>
    /// <returns></returns>
    IEnumerator Guid_02_ArrowJump()
    {
        // The start is recorded once. Every jump ends 4 units above it, with power 50 and 3 hops
        // over 1.5 seconds, and the 1.5-second wait makes each jump begin as the last one ends.
        // The loop exits when the arrow is destroyed.
        RecordGuid_02_Pos = Guid_02_Arrow.position;
        while (Guid_02_Arrow!=null)
        {
            Guid_02_Arrow.DOJump(RecordGuid_02_Pos + new Vector3(0, 4, 0), 50, 3, 1.5f) ;
            yield return new WaitForSeconds(1.5f);

        }
    }
   
    /// <summary>
    /// After the house upgrade is clicked, move on to the next step
    /// </summary>
    public void Guid_02_HouseLevel()
    {
        // The state is saved before the real house upgrade is triggered through UI_MainView, and
        // the next panel follows one second later.
        GameManager._DataMgr._PlayerData.GuidState = (int)GuidFirstState.FirstGuid_Brick_LevelUp;
        GameManager._DataMgr.SavePlayerData();
        StopCoroutine("Guid_02_ArrowJump");
        Guid_02_Arrow.gameObject.SetActive(false);
        Guid_02_Cell.gameObject.SetActive(false);
        ADMgr.Instance.SendGameEven_User_Guide("upgrade_house");
        UI_MainView.Instance.OnHouseLevelUpClick();

        StartCoroutine(LaterShow_Guid_03(true));
    }

    public  IEnumerator LaterShow_Guid_03(bool IsDelay)
    {
        // Passing false shows step 3 without the one-second pause.
        if (IsDelay)
        {
            yield return new WaitForSeconds(1);
        }

        Guid_03.gameObject.SetActive(true);
        Guid_02.DOLocalMove(TargetVec3, 0.3f).OnComplete(delegate() { Destroy(Guid_02.gameObject); });
        Guid_03.DOLocalMove(StatyVec, 0.3f).OnComplete(SetGuid_03_Show_State);

    }
    /// <summary>
    /// Show Guid_03 Element
    /// </summary>
    private void SetGuid_03_Show_State()
    {
        Guid_03_Cell.gameObject.SetActive(true);
        Guid_03_Arrow.gameObject.SetActive(true);
        // The earning and the cost both read row 0 with TaskKey.HouseLevel as the key, and the
        // earning is prefixed with "+".
        GainLevelText.text = string.Format("+{0}", GameManager.Instance.MoneyExchange(GameData.GetHouseEarning_Property(0, (int)TaskKey.HouseLevel)));


        GainCostText.text = GameManager.Instance.MoneyExchange(GameData.GetHouseUpgrade1_Property(0, (int)TaskKey.HouseLevel));
        StartCoroutine("Guid_03_ArrowJump");
    }
    /// <summary>
    /// Fingle Jump
    /// </summary>
    /// <returns></returns>
    IEnumerator Guid_03_ArrowJump()
    {
        // Works the same way as Guid_02_ArrowJump, but the target is 5 units above the recorded
        // position.
        Guid_03_ArrowPos = Guid_03_Arrow.position;
        while (Guid_03_Arrow != null)
        {
            Guid_03_Arrow.DOJump(Guid_03_ArrowPos + new Vector3(0, 5, 0), 50, 3, 1.5f);
            yield return new WaitForSeconds(1.5f);

        }
    }
    /// <summary>
    /// On Gain Level Up_Click
    /// </summary>
    public void OnGainLevelUp_Click()
    {
        // The bounce is stopped before the arrow is hidden, so no new jump is queued.
        StopCoroutine("Guid_03_ArrowJump");
        GameManager._DataMgr._PlayerData.GuidState = (int)GuidFirstState.FirstGuid_Supply;
        GameManager._DataMgr.SavePlayerData();
        ADMgr.Instance.SendGameEven_User_Guide("upgrade_earning");
        Guid_03_Arrow.gameObject.SetActive(false);
        Guid_03_Cell.gameObject.SetActive(false);
        UI_MainView.Instance.OnEarningLevelUpClick();

        StartCoroutine(LaterShow_Guid04(true));
    }

    public IEnumerator LaterShow_Guid04(bool IsDelay)
    {
        if (IsDelay)
        {
            yield return new WaitForSeconds(1);
        }
        // Mirrors LaterShow_Guid_03: the old panel slides left and is destroyed while Guid_04
        // slides in.
        Guid_03.DOLocalMove(TargetVec3, 0.3f).OnComplete(delegate() { Destroy(Guid_03.gameObject); });
        Guid_04.gameObject.SetActive(true);
        Guid_04.DOLocalMove(StatyVec, 0.3f).OnComplete(SetGuid_04_Show_State);
    }
    /// <summary>
    /// Show Guid_04 Element
    /// </summary>
    private void SetGuid_04_Show_State()
    {
        LevelUp_Btn.gameObject.SetActive(true);
        StartCoroutine(LevelTextDoScale());

    }
    /// <summary>
    /// Level TextDo Scale
    /// </summary>
    /// <returns></returns>
    IEnumerator LevelTextDoScale()
    {

        // Pulsing waits until the button is active in the hierarchy, which needs its parents to be
        // active as well.
        yield return new WaitUntil(() => LevelUp_Btn.gameObject.activeInHierarchy);
        while (LevelUp_Btn != null)
        {
            // Each cycle scales the button to 0.8 and back to 1 in 0.25 seconds apiece, 0.5
            // seconds in all. The loop runs until the button is destroyed.
            LevelUp_Btn.DOScale(Vector3.one * 0.8f, 0.25f);
            yield return new WaitForSeconds(0.25f);
            LevelUp_Btn.DOScale(Vector3.one, 0.25f);
            yield return new WaitForSeconds(0.25f);
        }
    }
    /// <summary>
    /// On PlayerLevel_Up_Click
    /// </summary>
    public void OnPlayerLevel_Up_Click()
    {
        MusicController.Instance.PlayMusicEff("btn");
        // This path does not activate ThreeD_Arrow or re-enable the house collider, so
        // Show3D_TapHouse waits until the arrow is activated some other way.
        Destroy(Guid_04.gameObject);
        BG.gameObject.SetActive(false);

        GameManager._UiPanelManager.ShowUI(UiId.Player_Level_up_View);

        StartCoroutine("Show3D_TapHouse");
    }
    /// <summary>
    /// Moves on to guide step 5 and points at the first house
    /// </summary>
    public void OnJumpToState5()
    {
        MusicController.Instance.PlayMusicEff("btn");
        IsGuid_Finish_PlayerLevelUp = true;
        Guid_05.gameObject.SetActive(true);
        ThreeD_Arrow.SetActive(true);

        // Undoes the collider disable from Awake so the first house can now be tapped.
        GameManager._HouseMgr.HouseTrans[0].transform.GetComponent<BoxCollider>().enabled = true;
        Destroy(Guid_04.gameObject);
        BG.gameObject.SetActive(false);

        StartCoroutine("Show3D_TapHouse");
    }

    /// <summary>
    /// Show3D_TapHouse
    /// </summary>
    /// <returns></returns>
    IEnumerator Show3D_TapHouse()
    {
        // The jump origin is captured only after the arrow becomes active, so it reflects the
        // arrow's placed position.
        yield return new WaitUntil(() => ThreeD_Arrow.activeInHierarchy);
        ThreeD_ArrowJumpPos = ThreeD_Arrow.transform.position;
        // Each cycle jumps to 0.15 units above the origin, with power 1 and 2 hops over 1.5
        // seconds, then pauses 0.5 seconds. The loop ends only when IsGuid_Finish_3D_Arrow becomes
        // true, which this class never sets.
        while (!IsGuid_Finish_3D_Arrow)
        {
            ThreeD_Arrow.transform.DOJump(ThreeD_ArrowJumpPos + Vector3.up * 0.15F, 1, 2, 1.5f);
            yield return new WaitForSeconds(2f);
        }
    }

    public void ShowGoldCar()
    {
        // After the gold car has been clicked, calls do nothing.
        if (!IsGuid_GoldCar_Click)
        {
            SpawnMgr.IsZeroGenCar = true;
            IsGenGoldCarNow = true;
        }
    }
    /// <summary>
    /// Special treatment
    /// </summary>
    /// <returns></returns>
    IEnumerator DelayToDestoryGoldCar()
    {
        // After 30 seconds, if any gold car is still listed, the gold-car step is completed as
        // though it had been pressed. The car is removed, the state and event advance, and normal
        // spawning is restored. If the list is empty, nothing happens.
        yield return new WaitForSeconds(30);
        if (SpawnMgr.GoldCarList.Count > 0)
        {
            SpawnMgr.RemoveGoldCar();
            GameManager._DataMgr._PlayerData.GuidState = (int)GuidFirstState.FirstGuid_Trun3D;
            GameManager._DataMgr.SavePlayerData();
            IsGuid_GoldCar_Click = true;
            ADMgr.Instance.SendGameEven_User_Guide("press_goldCar");
            // Unity's object truth test skips the destroy when StopGoldCarGo is missing or already
            // destroyed.
            if (GameManager.Instance.StopGoldCarGo)
            {
                Destroy(GameManager.Instance.StopGoldCarGo);
            }
            SpawnMgr.IsZeroGenCar = false;
            SpawnMgr.IsAllowGenCar = true;
        }

    }
}
