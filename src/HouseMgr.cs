/*
 * Runs the row of shops in a Unity scene. It unlocks and levels shops from the saved house level,
 * plays the effect particles on each shop, speeds up queued cars when a shop is tapped, and frames
 * the main and render cameras on the shop being viewed. The saved level is split as level / 10 for
 * the shop index and level % 10 for the stage within that shop. CurHouseIndex, StayHouseIndex and
 * LastHouseIndex link the level-up, camera and buff-notice paths. Start finds every effect object
 * by fixed child indices, so the effect methods need it to have run first. Update acts on flags
 * set by GiveCarSpeed, times the level-up effect and shows an idle hand hint.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System.IO;
using System.Collections.Generic;
using System;
using System.Text;

public class HouseMgr : MonoBehaviour
{
    //店铺出车口
    public SpawnCar[] HouseTrans;

    /// <summary>
    /// One Animation per shop, in the same order as HouseTrans. Its clips are named "1" to "10" and
    /// are played by level stage in SetUpHouse and OnHouseLevelUp.
    /// </summary>
    public Animation[] HouseAnima;
    //店铺总个数
    [HideInInspector]
    public int HouseCount;
    //当前店铺索引
    int CurHouseIndex;
    /// <summary>
    /// Index of the shop the player is looking at. SetRenderCarmerSize, GetCDMat,
    /// PlayHouseSpeed_Particle, HideBuff and the tap speed boost all key off this index, not off
    /// CurHouseIndex.
    /// </summary>
    public int StayHouseIndex;
    /// <summary>
    /// Index of the newest active shop, computed by SetUpCurHouseCount as the count of active shops
    /// minus one. It is -1 when none is active.
    /// </summary>
    public int LastHouseIndex;
    //七个气球
    public Animation[] QiQiuAnimArray;
    //所有普通的店铺等级提升
    public GameObject[] HouseLevelUp_AnyLevel_Array;
    //10级的店铺特效
    GameObject[] HouseLevelUp_10_Par_Array;
    //卡车加速特效
    ParticleSystem[] SpeedLevelUp_Array;
    //卡车金币×3特效
    ParticleSystem[] Gain_LevelUp_Array;
    //卡车10s时间间隔特效
    ParticleSystem[] CarTimeRate_Array;
    //卡车人气提升10%
    ParticleSystem[] Fame_LevelUp_Array;
    //卡车合并时弹出机率特效
    ParticleSystem[] PopUp_Array;
    //卡车黄金车点击特效
    ParticleSystem[] HouseWith_GoldCar_Lighting;
    //店铺加速特效
    ParticleSystem[] HouseSpeed;
    //店铺的碎片特效
    ParticleSystem[] CashMoney;
    //是否已经出现手型指引
    [HideInInspector]
    public bool IsHandGuidPlaying;

    /// <summary>
    /// Seconds since the general level-up effect was shown. Update hides that effect once this
    /// reaches 4.
    /// </summary>
    float HouseLevelUp_Any_Timer;
    bool IsPlayHouseLevelUp_Any;
    float InterRate;
    Car _car;
    /// <summary>
    /// Set by GiveCarSpeed and kept set until GiveCarSpeedTime runs out in Update, which then
    /// restores normal car speeds.
    /// </summary>
    bool IsGiveCarSpeed;
    /// <summary>
    /// One-frame flag. Update clears it in the same frame it halves the car timers, so each tap
    /// shortens the timers once.
    /// </summary>
    bool IsGiveCarCD;
    /// <summary>
    /// Makes the 40% speed boost apply only in the first frame of a boost window. The frames after
    /// that only count the timer down.
    /// </summary>
    bool IsOneShot;
    /// <summary>
    /// Scratch references reused by the Update loops. Their values have no meaning between frames.
    /// </summary>
    SWS.splineMove SplineMove;
    SpawnCar _spawnCar;
    //没有点击的等待时间
    float WaitTime = 5;
    //手指指引的消失时间
    float HideTime = 2.0f;
    /// <summary>
    /// True once the idle hand hint has been shown for the current stretch without touches. Only a
    /// touch resets it, so the hint shows once per idle stretch.
    /// </summary>
    bool IsShowHand;
    //拥有的房子贴图
    Material[] HouseCDMat = new Material[10];
    //房子上BUFF栏
    public GameObject[] BuffNoticeGoArray = new GameObject[10];
    /// <summary>
    /// Set at the end of SetUpHouse, after shops, cameras and LastHouseIndex are all in place.
    /// </summary>
    public bool IsSetUpHouseFinish;
    //点击店铺时给卡车加速的时间
    float GiveCarSpeedTime = 0.3f;
    //点击店铺时减少卡车CD的比例
    float GiveCarCDRate = 0.5f;
    //等级显示数据
    List<Transform> HouseBaseList = new List<Transform>();
    /// <summary>
    /// X positions of the active shops, rebuilt by SetUpCurHouseCount. Its count gives
    /// LastHouseIndex.
    /// </summary>
    [HideInInspector]
    public List<float> HouseTransPosXList = new List<float>();
    /// <summary>
    /// Resting positions of the HouseBaseList entries, matched by index. OnHouseClick snaps the
    /// bases back to these before each bounce, so it expects this list to be as long as
    /// HouseBaseList.
    /// </summary>
    [HideInInspector]
    public List<Vector3> HouseBasePos = new List<Vector3>();
    //记录房子的等级坐标点列表
    List<Vector3> RecordHouseTweerList = new List<Vector3>();

    /// <summary>
    /// Cached copy of the saved house level, written by MoveRenderCarmera.
    /// </summary>
    int _TempHouseLevel;
    //上升的高度
    float MoveY = 0.15f;
    /// <summary>
    /// Each bounce tween lasts this many seconds, and the base rises by MoveY (0.15) in that time.
    /// </summary>
    float MoveTimer = 0.15f;

    /// <summary>
    /// Builds the per-shop lookups once. All the effect arrays are indexed by shop, in HouseTrans
    /// order.
    /// </summary>
    private void Start()
    {
        // HouseCount sizes every effect array below, so each array has exactly one slot per
        // HouseTrans entry.
        HouseCount = HouseTrans.Length;

        //读取数据初始化
        for (int i = 0; i < HouseTrans.Length; i++)
        {
            // Scans the children and grandchildren of each shop for the "HouseAnima" tag. These
            // are the bases that bounce in OnHouseClick. The Contains check keeps a transform from
            // being added twice.
            for (int j = 0; j < HouseTrans[i].transform.childCount; j++)
            {
                if (HouseTrans[i].transform.GetChild(j).tag.Equals("HouseAnima"))
                {
                    if (!HouseBaseList.Contains(HouseTrans[i].transform.GetChild(j)))
                    {
                        HouseBaseList.Add(HouseTrans[i].transform.GetChild(j));
                    }
                }

                // A child is searched one level deeper whether or not it was tagged itself, so
                // tagged objects nested under an untagged child are still found.
                Transform child = HouseTrans[i].transform.GetChild(j);
                for (int k = 0; k < child.childCount; k++)
                {
                    if (child.GetChild(k).tag.Equals("HouseAnima"))
                    {
                        if (!HouseBaseList.Contains(child.GetChild(k)))
                        {
                            HouseBaseList.Add(child.GetChild(k));
                        }
                    }
                }
            }
        }

        //找到所有需要的粒子和动画组件
        HouseLevelUp_AnyLevel_Array = new GameObject[HouseCount];
        // Every shop's effect group is expected at sibling index 1 under the shop's parent.
        // GetChild throws if a shop prefab lacks any level of these paths.
        HouseLevelUp_10_Par_Array = new GameObject[HouseCount];
        SpeedLevelUp_Array = new ParticleSystem[HouseCount];
        Gain_LevelUp_Array = new ParticleSystem[HouseCount];
        CarTimeRate_Array = new ParticleSystem[HouseCount];
        Fame_LevelUp_Array = new ParticleSystem[HouseCount];
        PopUp_Array = new ParticleSystem[HouseCount];
        HouseWith_GoldCar_Lighting = new ParticleSystem[HouseCount];
        HouseSpeed = new ParticleSystem[HouseCount];
        CashMoney = new ParticleSystem[HouseCount];

        for (int i = 0; i < HouseTrans.Length; i++)
        {
            // Children 0 and 1 of the effect group are whole GameObjects that are switched on and
            // off. Children 2 to 9 hold a ParticleSystem three levels down.
            HouseLevelUp_AnyLevel_Array[i] = HouseTrans[i].transform.parent.GetChild(1).GetChild(0).gameObject;
        }
        for (int i = 0; i < HouseTrans.Length; i++)
        {
            HouseLevelUp_10_Par_Array[i] = HouseTrans[i].transform.parent.GetChild(1).GetChild(1).gameObject;
        }
        for (int i = 0; i < HouseTrans.Length; i++)
        {
            // Each ParticleSystem path has the same shape, and only the child index (2 through 9)
            // picks which buff effect it is.
            SpeedLevelUp_Array[i] = HouseTrans[i].transform.parent.GetChild(1).GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetComponent<ParticleSystem>();
        }
        for (int i = 0; i < HouseTrans.Length; i++)
        {
            Gain_LevelUp_Array[i] = HouseTrans[i].transform.parent.GetChild(1).GetChild(3).GetChild(0).GetChild(0).GetChild(0).GetComponent<ParticleSystem>();
        }
        for (int i = 0; i < HouseTrans.Length; i++)
        {
            CarTimeRate_Array[i] = HouseTrans[i].transform.parent.GetChild(1).GetChild(4).GetChild(0).GetChild(0).GetChild(0).GetComponent<ParticleSystem>();
        }
        for (int i = 0; i < HouseTrans.Length; i++)
        {
            Fame_LevelUp_Array[i] = HouseTrans[i].transform.parent.GetChild(1).GetChild(5).GetChild(0).GetChild(0).GetChild(0).GetComponent<ParticleSystem>();
        }
        for (int i = 0; i < HouseTrans.Length; i++)
        {
            PopUp_Array[i] = HouseTrans[i].transform.parent.GetChild(1).GetChild(6).GetChild(0).GetChild(0).GetChild(0).GetComponent<ParticleSystem>();
        }
        for (int i = 0; i < HouseTrans.Length; i++)
        {
            HouseWith_GoldCar_Lighting[i] = HouseTrans[i].transform.parent.GetChild(1).GetChild(7).GetChild(0).GetChild(0).GetChild(0).GetComponent<ParticleSystem>();
        }
        for (int i = 0; i < HouseTrans.Length; i++)
        {
            HouseSpeed[i] = HouseTrans[i].transform.parent.GetChild(1).GetChild(8).GetChild(0).GetChild(0).GetChild(0).GetComponent<ParticleSystem>();
        }
        for (int i = 0; i < HouseTrans.Length; i++)
        {
            CashMoney[i] = HouseTrans[i].transform.parent.GetChild(1).GetChild(9).GetChild(0).GetChild(0).GetChild(0).GetComponent<ParticleSystem>();
        }
        for (int i = 0; i < HouseTrans.Length; i++)
        {
            // Sibling 5 under the shop's parent is the buff notice. Siblings 3 and 4 are the hand
            // hint and the shadow, used by PlayHandGuid and ShowShadow. BuffNoticeGoArray and
            // HouseCDMat have ten slots, so HouseTrans must have at most ten entries or this line
            // throws.
            BuffNoticeGoArray[i] = HouseTrans[i].transform.parent.GetChild(5).gameObject;
            // Renderer.material gives this renderer its own material instance, so GetCDMat returns
            // a per-shop material that can be changed without touching other shops.
            HouseCDMat[i] = HouseTrans[i].transform.GetChild(1).GetComponent<MeshRenderer>().material;
        }
    }

    /// <summary>
    /// 获取CD粒子的贴图
    /// </summary>
    public Material GetCDMat()
    {
        // Returns the material of the shop being viewed, not the newest one.
        return HouseCDMat[StayHouseIndex];
    }



    /// <summary>
    /// 显示手指指引
    /// </summary>
    public void PlayHandGuid()
    {
        // Only shops that are active in the hierarchy get the hand hint, so shops not yet unlocked
        // stay clean.
        for (int i = 0; i < HouseTrans.Length; i++)
        {
            if (HouseTrans[i].gameObject.activeInHierarchy)
            {
                HouseTrans[i].transform.parent.GetChild(3).gameObject.SetActive(true);
            }
        }

        // The flag is set even when no shop was active.
        IsHandGuidPlaying = true;
    }

    /// <summary>
    /// 关闭手指指引
    /// </summary>
    public void StopHandGuid()
    {
        // Hides the hint on every shop, active or not, so a hint left on any shop is cleared.
        for (int i = 0; i < HouseTrans.Length; i++)
        {
            HouseTrans[i].transform.parent.GetChild(3).gameObject.SetActive(false);
        }
        IsHandGuidPlaying = false;

    }

    /// <summary>
    /// 播放Any级店铺升级粒子特效
    /// </summary>
    void PlayHouseLevelUp_Any_Paricle()
    {
        // Turns on the general level-up effect for the newest unlocked shop. Update turns it off
        // again 4 seconds later.
        HouseLevelUp_AnyLevel_Array[this.CurHouseIndex].SetActive(true);
        IsPlayHouseLevelUp_Any = true;
        // Resetting the timer means a second level-up inside the 4 s window keeps the effect on
        // for a fresh 4 s.
        HouseLevelUp_Any_Timer = 0;


    }

    /// <summary>
    /// 播放10级店铺升级特效
    /// </summary>
    void PlayHouseLevelUp_10_Paricle()
    {
        // The ten-stage effect is switched on but never switched off in this class. The general
        // effect started with it is timed out by Update.
        HouseLevelUp_10_Par_Array[this.CurHouseIndex].SetActive(true);
        PlayHouseLevelUp_Any_Paricle();

    }

    /// <summary>
    /// 显示阴影
    /// </summary>
    void ShowShadow()
    {
        // Shows the shadow object of each active shop. Nothing here hides shadows again.
        for (int i = 0; i < HouseTrans.Length; i++)
        {
            if (HouseTrans[i].gameObject.activeInHierarchy)
            {
                HouseTrans[i].transform.parent.GetChild(4).gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 播放卡车成功加速的粒子特效
    /// </summary>
    public IEnumerator PlaySpeedLevelUp_Paricle(bool IsNeedAutoStop)
    {
        // Plays on every unlocked shop, from index 0 through CurHouseIndex. After OnComfirClick
        // raises CurHouseIndex, CheckParticelState replays this so the new shop joins in.
        for (int i = 0; i < SpeedLevelUp_Array.Length; i++)
        {
            if (i <= CurHouseIndex)
            {
                SpeedLevelUp_Array[i].gameObject.SetActive(true);
                SpeedLevelUp_Array[i].Play(true);
            }
        }

        // With auto-stop, the coroutine waits 1.5 s and then asks to stop. The stop is skipped
        // while the zero-CD state is still on, so the effect keeps playing for the length of that
        // buff.
        if (IsNeedAutoStop)
        {
            yield return new WaitForSeconds(1.5f);
            StopSpeedLevelUp_Paricle();
        }
    }

    /// <summary>
    /// 关闭卡车成功加速的粒子特效
    /// </summary>
    public void StopSpeedLevelUp_Paricle()
    {
        // Stops on all shops at once, but only when SpawnMgr says the zero-CD buff is over.
        if (!SpawnMgr.IsZeroCD)
        {
            for (int i = 0; i < SpeedLevelUp_Array.Length; i++)
            {
                SpeedLevelUp_Array[i].Stop(true);
            }
        }

    }

    /// <summary>
    /// 播放卡车成功生成3X金币车的粒子特效
    /// </summary>
    public IEnumerator PlayGainLevelUp_Paricle(bool IsNeedAutoStop)
    {
        // Same pattern as the speed effect: unlocked shops only, and an optional stop after 2 s
        // that is held off while the triple-gold state lasts.
        for (int i = 0; i < Gain_LevelUp_Array.Length; i++)
        {
            if (i <= CurHouseIndex)
            {
                Gain_LevelUp_Array[i].gameObject.SetActive(true);
                Gain_LevelUp_Array[i].Play(true);
            }
        }

        if (IsNeedAutoStop)
        {
            yield return new WaitForSeconds(2);
            StopGainLevelUp();
        }
    }

    /// <summary>
    /// 关闭卡车成功生成3X金币车的粒子特效
    /// </summary>
    public void StopGainLevelUp()
    {
        // While SpawnMgr.IsThreeTimeGold is true this call does nothing, so callers can ask to
        // stop at any time without ending an active buff's effect.
        if (!SpawnMgr.IsThreeTimeGold)
        {
            for (int i = 0; i < Gain_LevelUp_Array.Length; i++)
            {
                Gain_LevelUp_Array[i].Stop(true);
            }
        }
    }

    /// <summary>
    /// 播放提升卡车10s冷却时间的粒子特效
    /// </summary>
    public void PlayCarTimeRate_Particle()
    {
        // Covers shops 0 through CurHouseIndex. Play(true) also starts child particle systems.
        for (int i = 0; i < CarTimeRate_Array.Length; i++)
        {
            if (i <= CurHouseIndex)
            {
                CarTimeRate_Array[i].gameObject.SetActive(true);
                CarTimeRate_Array[i].Play(true);
            }
        }
    }

    /// <summary>
    /// 关闭提升卡车10s冷却时间的粒子特效
    /// </summary>
    public void StopCarTimeRate_Particle()
    {
        // Stops on every shop whatever CurHouseIndex is, so no effect is left running on any shop.
        for (int i = 0; i < CarTimeRate_Array.Length; i++)
        {
            CarTimeRate_Array[i].Stop(true);
        }
    }

    /// <summary>
    /// 播放卡车成功提升10%的人气的粒子特效
    /// </summary>
    public void PlayFame_LevelUp_Paricle()
    {
        // No stop method exists for this effect in this class. It plays on each unlocked shop when
        // called.
        for (int i = 0; i < Fame_LevelUp_Array.Length; i++)
        {
            if (i <= CurHouseIndex)
            {
                Fame_LevelUp_Array[i].gameObject.SetActive(true);
                Fame_LevelUp_Array[i].Play(true);
            }
        }
    }

    /// <summary>
    /// 播放卡车合并时弹出更高档次的卡车的概率提升的粒子特效
    /// </summary>
    public void PlayPopUp_Paricle()
    {
        for (int i = 0; i < PopUp_Array.Length; i++)
        {
            if (i <= CurHouseIndex)
            {
                PopUp_Array[i].gameObject.SetActive(true);
                PopUp_Array[i].Play(true);
            }
        }
    }

    /// <summary>
    /// 关闭卡车合并时弹出更高档次的卡车的概率提升的粒子特效
    /// </summary>
    public void StopPopUp_Paricle()
    {
        for (int i = 0; i < PopUp_Array.Length; i++)
        {
            PopUp_Array[i].Stop(true);
        }
    }

    /// <summary>
    /// 播放点击卡车后店铺出现发光的粒子特效
    /// </summary>
    public void PlayHouseWithGoldCar_Particle()
    {
        // Starts the glow on each unlocked shop at once.
        for (int i = 0; i < HouseWith_GoldCar_Lighting.Length; i++)
        {

            if (i <= CurHouseIndex)
            {
                HouseWith_GoldCar_Lighting[i].gameObject.SetActive(true);
                HouseWith_GoldCar_Lighting[i].Play(true);
            }
        }
    }

    /// <summary>
    /// 关闭点击卡车后店铺出现发光的粒子特效
    /// </summary>
    public void StopHouseWithGoldCar_Particle()
    {
        for (int i = 0; i < PopUp_Array.Length; i++)
        {
            HouseWith_GoldCar_Lighting[i].Stop(true);
        }
    }

    /// <summary>
    /// 播放店铺加速的粒子特效
    /// </summary>
    public void PlayHouseSpeed_Particle()
    {
        // Plays only on the shop being viewed, read through GameManager._HouseMgr rather than this
        // instance's field.
        HouseSpeed[GameManager._HouseMgr.StayHouseIndex].gameObject.SetActive(true);
        HouseSpeed[GameManager._HouseMgr.StayHouseIndex].Play(true);
    }

    /// <summary>
    /// 关闭店铺加速的粒子特效
    /// </summary>
    public void StopHouseSpeed_Particle()
    {
        for (int i = 0; i < HouseSpeed.Length; i++)
        {
            HouseSpeed[i].Stop(true);
        }
    }

    /// <summary>
    /// 播放碎片飞入店铺粒子特效
    /// </summary>
    public void PlayCashMoney_Particle(int _HouseIndex)
    {
        // Plays without activating the GameObject first, unlike the other effects, so the object
        // must already be active. _HouseIndex must be a valid shop index.
        CashMoney[_HouseIndex].Play();
    }

    /// <summary>
    /// 设置当前拥有的店铺个数
    /// </summary>
    void SetUpCurHouseCount()
    {
        // Rebuilt from scratch each time, so the count matches the shops active right now. With
        // shops activated in order from 0, the last entry is the newest shop.
        HouseTransPosXList.Clear();
        for (int i = 0; i < HouseTrans.Length; i++)
        {
            if (HouseTrans[i].gameObject.activeInHierarchy)
            {
                HouseTransPosXList.Add(HouseTrans[i].transform.position.x);
            }
        }

        // For example, three active shops give LastHouseIndex 2.
        LastHouseIndex = HouseTransPosXList.Count - 1;
    }

    /// <summary>
    /// 给卡车加速
    /// </summary>
    public void GiveCarSpeed()
    {
        // Update reads these flags. Calling this again during a boost sets GiveCarSpeedTime back
        // to 0.3 s and redoes the one-shot boost, so repeated taps stretch the boost.
        IsGiveCarSpeed = true;
        IsGiveCarCD = true;
        IsOneShot = true;
        GiveCarSpeedTime = 0.3f;
    }

    /// <summary>
    /// Runs four independent parts each frame: the tap-driven cooldown cut, the short speed boost,
    /// the level-up effect timeout and the idle hand hint.
    /// </summary>
    void Update()
    {
        //改变所有漫游的CD
        if (IsGiveCarCD)
        {
            // Cleared first, so the cooldown cut happens once per GiveCarSpeed call even if the
            // loop below throws.
            IsGiveCarCD = false;
            PlayHouseSpeed_Particle();

            // Goes through every car in SpawnMgr.AllCarList, not just those at the shop being
            // viewed.
            for (int i = 0; i < SpawnMgr.AllCarList.Count; i++)
            {
                _car = SpawnMgr.AllCarList[i];
                if (_car.IsStarCD)
                {
                    // Takes off half of what is left each tap (GiveCarCDRate 0.5), e.g. 8 s
                    // becomes 4 s. Repeated taps shrink it geometrically and never below zero.
                    _car.QueueTimer -= _car.QueueTimer * GiveCarCDRate;
                }
                else if (_car.IsWait)
                {
                    // Cars that are waiting get the same halving. The else means a car with
                    // IsStarCD set is handled only by the branch above.
                    _car.WaitTimer -= _car.WaitTimer * GiveCarCDRate;
                }
            }
        }

        //改变当前店铺中所有队列中卡车的速度
        if (IsGiveCarSpeed)
        {
            // The countdown starts in the same frame as the boost, so the boost lasts about 0.3 s
            // of frame time.
            GiveCarSpeedTime -= Time.deltaTime;
            // Speeds up the cars in both queues of the shop being viewed, once per window. Cars in
            // cooldown or with IsConneted set are left alone.
            if (IsOneShot)
            {
                PlayHouseSpeed_Particle();
                // The shop's SpawnCar is looked up again when the boost ends, so the cars restored
                // are those queued at that moment.
                _spawnCar = SpawnController.Instance.GetSpawnCar(GameManager._HouseMgr.StayHouseIndex);

                IsOneShot = false;
                for (int i = 0; i < _spawnCar.CarLeftQueueList.Count; i++)
                {
                    SplineMove = _spawnCar.CarLeftQueueList[i]._SplineMove;
                    // The null check skips queued cars that have no spline mover yet.
                    if (SplineMove != null && !_spawnCar.CarLeftQueueList[i].IsStarCD && !_spawnCar.CarLeftQueueList[i].IsConneted)
                    {
                        SplineMove.Resume();
                        // The new speed is 1.4 times the car's base speed, for example 5 becomes
                        // 7. Resume first restarts cars that were paused in the queue.
                        SplineMove.ChangeSpeed(_spawnCar.CarLeftQueueList[i].CarSpeed + (_spawnCar.CarLeftQueueList[i].CarSpeed * 0.4f));
                        _spawnCar.CarLeftQueueList[i].ResetCarParticState(false);
                    }
                }
                for (int i = 0; i < _spawnCar.CarRightQueueList.Count; i++)
                {
                    SplineMove = _spawnCar.CarRightQueueList[i]._SplineMove;
                    if (SplineMove != null && !_spawnCar.CarRightQueueList[i].IsStarCD && !_spawnCar.CarRightQueueList[i].IsConneted)
                    {
                        SplineMove.Resume();
                        SplineMove.ChangeSpeed(_spawnCar.CarRightQueueList[i].CarSpeed + (_spawnCar.CarRightQueueList[i].CarSpeed * 0.4f));
                        _spawnCar.CarRightQueueList[i].ResetCarParticState(false);
                    }
                }
            }
            // When the window ends, every car with a spline mover in both queues goes back to its
            // CarSpeed. This includes cars that were skipped by the boost, and their particle
            // state is reset to true.
            if (GiveCarSpeedTime < 0)
            {
                _spawnCar = SpawnController.Instance.GetSpawnCar(GameManager._HouseMgr.StayHouseIndex);
                for (int i = 0; i < _spawnCar.CarLeftQueueList.Count; i++)
                {
                    SplineMove = _spawnCar.CarLeftQueueList[i]._SplineMove;
                    if (SplineMove != null)
                    {
                        SplineMove.ChangeSpeed(_spawnCar.CarLeftQueueList[i].CarSpeed);
                        _spawnCar.CarLeftQueueList[i].ResetCarParticState(true);
                    }
                }
                for (int i = 0; i < _spawnCar.CarRightQueueList.Count; i++)
                {
                    SplineMove = _spawnCar.CarRightQueueList[i]._SplineMove;
                    if (SplineMove != null)
                    {
                        SplineMove.ChangeSpeed(_spawnCar.CarRightQueueList[i].CarSpeed);
                        _spawnCar.CarRightQueueList[i].ResetCarParticState(true);
                    }
                }

                // Clearing the flag ends the window. A new GiveCarSpeed call starts a fresh one.
                IsGiveCarSpeed = false;
            }
        }

        // Times the general level-up effect started by PlayHouseLevelUp_Any_Paricle and hides it
        // after 4 s on the newest shop.
        if (IsPlayHouseLevelUp_Any)
        {
            HouseLevelUp_Any_Timer += Time.deltaTime;
            // Uses CurHouseIndex as it is now. If OnComfirClick raised it in the meantime, that
            // method has already hidden the old shop's effect itself.
            if (HouseLevelUp_Any_Timer >= 4)
            {
                IsPlayHouseLevelUp_Any = false;
                HouseLevelUp_Any_Timer = 0;
                HouseLevelUp_AnyLevel_Array[this.CurHouseIndex].SetActive(false);
            }
        }

        // The idle hint runs only once the house level reaches the unlock threshold and some hint
        // uses remain.
        if (GameManager._DataMgr._PlayerData.HouseLevel >= GameManager._DataMgr._LucklyRandom.HandOpen && GameManager._DataMgr._PlayerData.PlayerHandGuid > 0)
        {
            // Any touch sets the 5 s idle countdown back and allows the hint again.
            if (Input.touchCount > 0)
            {
                WaitTime = 5;
                IsShowHand = false;
            }
            else
            {
                WaitTime -= Time.deltaTime;
                // After 5 s with no touch the hint shows once. IsShowHand then stays true until
                // the next touch, so an idle player is not shown it again.
                if (WaitTime <= 0 && !IsShowHand)
                {
                    IsShowHand = true;
                    // Each showing uses up one from the player's saved hint count. At 0 the outer
                    // check turns the feature off.
                    GameManager._DataMgr._PlayerData.PlayerHandGuid--;
                    PlayHandGuid();
                    // Hides the hint after HideTime (2 s) whatever the player does.
                    StartCoroutine(LateHideHand());
                }
            }
        }
    }

    /// <summary>
    /// 延迟隐藏手指指引
    /// </summary>
    IEnumerator LateHideHand()
    {
        // Waits HideTime and then clears the hint on all shops.
        yield return new WaitForSeconds(HideTime);
        StopHandGuid();
    }

    /// <summary>
    /// 记录店铺动画的坐标
    /// </summary>
    void RecordHouseAnimPos()
    {
        // Debug helper: pressing S records the world positions of all "HouseAnima" bases, with the
        // same child and grandchild walk as Start, and writes them to a text file.
        if (Input.GetKeyDown(KeyCode.S))
        {
            for (int i = 0; i < HouseTrans.Length; i++)
            {
                for (int j = 0; j < HouseTrans[i].transform.childCount; j++)
                {
                    if (HouseTrans[i].transform.GetChild(j).tag.Equals("HouseAnima"))
                    {
                        Vector3 tempV3 = new Vector3();
                        // Each coordinate goes to a string and is parsed back into the vector.
                        // Text that fails to parse leaves that coordinate at 0.
                        float.TryParse(HouseTrans[i].transform.GetChild(j).position.x.ToString(), out tempV3.x);
                        float.TryParse(HouseTrans[i].transform.GetChild(j).position.y.ToString(), out tempV3.y);
                        float.TryParse(HouseTrans[i].transform.GetChild(j).position.z.ToString(), out tempV3.z);
                        RecordHouseTweerList.Add(tempV3);
                    }

                    // Grandchildren are searched under every child, tagged or not, the same way
                    // Start builds HouseBaseList.
                    Transform child = HouseTrans[i].transform.GetChild(j);
                    for (int k = 0; k < child.childCount; k++)
                    {
                        if (child.GetChild(k).tag.Equals("HouseAnima"))
                        {
                            Vector3 tempV3 = new Vector3();
                            float.TryParse(child.GetChild(k).position.x.ToString(), out tempV3.x);
                            float.TryParse(child.GetChild(k).position.y.ToString(), out tempV3.y);
                            float.TryParse(child.GetChild(k).position.z.ToString(), out tempV3.z);

                            RecordHouseTweerList.Add(tempV3);
                        }
                    }
                }
            }

            string value = string.Empty;
            // The list is never cleared, so each S press saves every position recorded by earlier
            // presses as well as the new ones.
            for (int i = 0; i < RecordHouseTweerList.Count; i++)
            {
                Vector3 tempV3 = RecordHouseTweerList[i];
                // A float whose text contains "E" is in exponent form, which only happens for
                // values far from 1 such as 1E-05. Such values are written as 0 so each field is a
                // plain decimal.
                if (tempV3.x.ToString().Contains("E"))
                {
                    tempV3.x = 0;
                }
                if (tempV3.y.ToString().Contains("E"))
                {
                    tempV3.y = 0;
                }
                if (tempV3.z.ToString().Contains("E"))
                {
                    tempV3.z = 0;
                }

                // Each position becomes "x,y,z_", for example "1.5,0,-2_". The result is one line
                // with a trailing underscore.
                value += tempV3.x + "," + tempV3.y + "," + tempV3.z + "_";
            }

            SaveFile(value);


        }
    }
    /// <summary>
    /// 将动态的修改保存到本地
    /// </summary>
    /// <param name="value"></param>
    void SaveFile(string value)
    {
        // The path is under Application.dataPath/Resources, so the write only lands there when
        // that folder exists and can be written, as in the editor.
        string filePath = Application.dataPath + @"/Resources/MyConfig/RecordHouseAnim.txt";
        File.WriteAllText(filePath, value, Encoding.UTF8);
    }

    /// <summary>
    /// 延迟播放气球动画
    /// </summary>
    /// <returns></returns>
    IEnumerator LaterPlayBallAnimation()
    {
        // After 3 s the "Ball" clip is queued on the animation of the fifth shop (index 4), so
        // HouseAnima needs at least five entries.
        yield return new WaitForSeconds(3);
        HouseAnima[4].PlayQueued("Ball");
    }


    /// <summary>
    /// 设置现有的房子初始状态
    /// </summary>
    public void SetUpHouse()
    {
        // Rebuilds all shops from the saved level. For example, level 23 splits into LeftNum 2 and
        // RightNum 3: shops 0 to 2 are shown, and shop 2 shows stages up to 3.
        int HouseLevel = GameManager._DataMgr._PlayerData.HouseLevel;
        int LeftNum = HouseLevel / 10;
        int RightNum = HouseLevel % 10;

        // Balloons are set from the shop count before the adjustment below. Level 30 lights three
        // balloons, level 23 lights two.
        SetUpQiQiu(LeftNum);
        if (HouseLevel >= 50)
        {
            StartCoroutine(LaterPlayBallAnimation());
        }

        // A whole multiple of ten means the previous shop is full and the next one is not open
        // yet. Level 30 therefore fills shop 2 instead of opening shop 3.
        if (RightNum == 0)
        {
            LeftNum--;
        }

        // StayHouseIndex must be set before the loop, because SetRenderCarmerSize switches on it.
        // Every call below uses the newest shop's settings, and the last call decides the final
        // camera.
        StayHouseIndex = CurHouseIndex = LeftNum;
        // Level 5 gives LeftNum 0 and RightNum 5, so only shop 0 is built. Level 0 gives LeftNum
        // -1 after the adjustment, so no shop is shown.
        for (int i = 0; i <= LeftNum; i++)
        {
            HouseTrans[i].gameObject.SetActive(true);
            // Child 0 is the shop's base stage and is always on for an unlocked shop.
            HouseTrans[i].transform.GetChild(0).gameObject.SetActive(true);

            // Only the newest shop can be partly built. Earlier shops take the else branch and
            // show all their children.
            if (i == LeftNum)
            {
                // A full newest shop turns on every child and plays clips "1" to "10". Children
                // past index 9 are switched on without a clip.
                if (RightNum == 0)
                {
                    for (int j = 0; j < HouseTrans[i].transform.childCount; j++)
                    {
                        HouseTrans[i].transform.GetChild(j).gameObject.SetActive(true);
                        if (j < 10)
                        {
                            HouseAnima[i].Play((j + 1).ToString());
                        }
                    }

                    // Index 9 is the largest stage, which fits the render camera to a complete
                    // shop. The true argument also moves the main camera to CurHouseIndex.
                    SetRenderCarmerSize(9, true, false);
                }
                else
                {
                    // Stages 0 through RightNum are turned on. For level 23 that is children 0 to
                    // 3, with clips "1" to "4" played in order.
                    for (int j = 0; j <= RightNum; j++)
                    {
                        HouseTrans[i].transform.GetChild(j).gameObject.SetActive(true);
                        if (j < 10)
                        {
                            HouseAnima[i].Play((j + 1).ToString());
                        }
                    }

                    // The render camera index is one less than the stage. Level 23 gives index 2,
                    // which for shop 2 means size 2.7 at height 1.66.
                    SetRenderCarmerSize(RightNum - 1, true, false);
                }

            }
            else
            {
                // Earlier shops are always full, so they get every child and clip, just like a
                // full newest shop.
                for (int j = 0; j < HouseTrans[i].transform.childCount; j++)
                {
                    HouseTrans[i].transform.GetChild(j).gameObject.SetActive(true);
                    if (j < 10)
                    {
                        HouseAnima[i].Play((j + 1).ToString());
                    }
                }
                SetRenderCarmerSize(9, true, false);

            }
        }
        // Limits camera panning to the newest shop. SetUpCurHouseCount then works out
        // LastHouseIndex from the shops turned on above.
        GameManager._CarmerMgr.SetMaxPosX(CurHouseIndex);

        SetUpCurHouseCount();

        IsSetUpHouseFinish = true;
        ShowShadow();
    }


    /// <summary>
    /// 移动Render相机
    /// </summary>
    public void MoveRenderCarmera()
    {
        // Moves the render camera to the shop being viewed and sizes it for that shop's build
        // stage. Levels 10 and below only ever have shop 0, so they are left alone.
        _TempHouseLevel = GameManager._DataMgr._PlayerData.HouseLevel;

        if (_TempHouseLevel > 10)
        {
            // Only x of _tempVector3 is written here, so y and z stay at their default 0.
            // StayHouseIndex 2 gives an offset of -23.48.
            _tempVector3.x = StayHouseIndex * -11.74f;
            GameManager._CarmerMgr.RenderCamer.transform.position = GameManager._CarmerMgr.RenderCameraOrgPos + _tempVector3;

            int LeftNum = _TempHouseLevel / 10;
            _RightNum = _TempHouseLevel % 10;

            // Same split as in SetUpHouse. Level 30 points at shop 2, which is full.
            if (_RightNum == 0)
            {
                LeftNum--;
            }
            // Only the newest shop can be part built. Viewing any other shop, or a full newest
            // shop, uses the full-shop index 9.
            if (LeftNum == StayHouseIndex)
            {
                if (_RightNum != 0)
                {
                    SetRenderCarmerSize(_RightNum - 1, false, false);
                }
                else
                {
                    SetRenderCarmerSize(9, false, false);
                }
            }
            else
            {
                SetRenderCarmerSize(9, false, false);
            }
        }
    }

    /// <summary>
    /// 设置气球动画的状态
    /// </summary>
    /// <param name="leftNum"></param>
    void SetUpQiQiu(int leftNum)
    {
        // Zero shops means no balloons. Nothing here turns balloons off, so the count only grows.
        if (leftNum < 1)
        {
            return;
        }

        // The first leftNum balloons are shown and their "2" clip is queued. Calling again with
        // the same or a higher count replays those already shown.
        for (int i = 0; i < QiQiuAnimArray.Length; i++)
        {
            if (i < leftNum)
            {
                QiQiuAnimArray[i].gameObject.SetActive(true);
                QiQiuAnimArray[i].PlayQueued("2");
            }
        }
    }

    /// <summary>
    /// Scratch fields shared by several methods. _RightNum is written by MoveRenderCarmera, and
    /// TempTrans by SetBuffNoticePostion.
    /// </summary>
    int _RightNum;
    int _LeftNum;
    Vector3 _tempVector3;
    Vector3 _renderCamTempVector3;
    Vector3 _tempMoVector3;
    Transform TempTrans;

    /// <summary>
    /// 当店铺被点击时传出的响应方法
    /// </summary>
    /// <param name="HouseID">店铺的编号</param>
    public void OnHouseClick(int HouseID = 0)
    {
        // The buff check runs first, so a pending buff on the newest shop is claimed on the same
        // tap that boosts cars.
        CheckIsHaveBuffByClickHouse();

        // Tutorial step: the first shop tap while the 3D arrow step is open finishes that step. It
        // saves GuidState 5, stops car spawning and moves the tutorial on to the gold car.
        if (Guid.Instane != null && !Guid.Instane.IsGuid_Finish_3D_Arrow)
        {
            GameManager._DataMgr._PlayerData.GuidState = 5;
            GameManager._DataMgr.SavePlayerData();
            Guid.Instane.IsGuid_Finish_3D_Arrow = true;

            SpawnMgr.IsAllowGenCar = false;
            Destroy(Guid.Instane.Guid_05.gameObject);
            Guid.Instane.ThreeD_Arrow.SetActive(false);
            ADMgr.Instance.SendGameEven_User_Guide("press_house");

            // Turns off shop 0's collider so no more taps reach it during the next tutorial steps.
            GameManager._HouseMgr.HouseTrans[0].transform.GetComponent<BoxCollider>().enabled = false;
            Guid.Instane.StopCoroutine("Show3D_TapHouse");
            Guid.Instane.ShowGoldCar();
            SpawnController.Instance.GetSpawnCar(0).IsGenGoldCar = true;
        }

        // Every tap, tutorial or not, halves car timers and starts the short speed boost in
        // Update.
        GiveCarSpeed();

        // Active bases snap back to their recorded resting spots first. Without this, a tap during
        // a running bounce would start from a raised height and the bases would creep upward.
        for (int i = 0; i < HouseBasePos.Count; i++)
        {
            if (HouseBaseList[i].gameObject.activeInHierarchy)
            {
                HouseBaseList[i].position = HouseBasePos[i];
            }
        }

        // Each active base rises by MoveY over MoveTimer. This loop indexes HouseBasePos by
        // HouseBaseList's count, so the two lists must be the same length.
        for (int i = 0; i < HouseBaseList.Count; i++)
        {
            if (HouseBaseList[i].gameObject.activeInHierarchy)
            {
                HouseBaseList[i].DOMoveY(HouseBasePos[i].y + MoveY, MoveTimer).SetEase(Ease.InOutBounce);
            }

            // The last entry gets a tween whether it is active or not. That tween carries
            // OnHouse_Ania_Compete, so the drop back happens after every tap.
            if (i == HouseBaseList.Count - 1)
            {
                HouseBaseList[i].DOMoveY(HouseBasePos[i].y + MoveY, MoveTimer).SetEase(Ease.InOutBounce).OnComplete(OnHouse_Ania_Compete);
            }

        }
    }

    /// <summary>
    /// 动画完成后的响应方法
    /// </summary>
    void OnHouse_Ania_Compete()
    {
        // Lowers each active base by MoveY from where it is now, which brings a fully raised base
        // back to rest.
        for (int i = 0; i < HouseBaseList.Count; i++)
        {
            if (HouseBaseList[i].gameObject.activeInHierarchy)
            {
                // If a base was not fully raised, this lowers it below its rest point. The next
                // tap's snap in OnHouseClick puts it right.
                HouseBaseList[i].DOMoveY(HouseBaseList[i].position.y - MoveY, MoveTimer).SetEase(Ease.InOutBounce);
            }
        }
    }

    /// <summary>
    /// 店铺升级回调
    /// </summary>
    /// <param name="HouseLevl"></param>
    public void OnHouseLevelUp(int HouseLevl)
    {
        // Levels that open a new shop get no general effect or fame effect, e.g. 11, 21, 31.
        if (HouseLevl % 10 != 1)
        {
            PlayHouseLevelUp_Any_Paricle();
            PlayFame_LevelUp_Paricle();
        }

        // Every tenth level, such as 20, shows the cheer screen.
        if (HouseLevl % 10 == 0)
        {
            GameManager._UiPanelManager.ShowUI(UiId.CheerView, null);
        }

        int RightNum = HouseLevl % 10;
        int LeftNum = HouseLevl / 10;

        // When a shop fills up, one more balloon lights, for example three at level 30.
        if (RightNum == 0)
        {
            SetUpQiQiu(LeftNum);
        }

        // Turns a full stage into "shop before, clip 10". Level 20 gives LeftNum 1 and RightNum
        // 10, so shop 1 plays clip "10". Level 23 plays clip "3" on shop 2.
        if (RightNum == 0)
        {
            LeftNum--;
            RightNum = 10;
        }

        // Level 11 plays clip "1" on shop 1 here, before OnComfirClick has moved CurHouseIndex to
        // that shop.
        HouseAnima[LeftNum].Play(RightNum.ToString());

        // Exactly level 50 queues the balloon clip. SetUpHouse covers levels above 50 on load.
        if (HouseLevl == 50)
        {
            StartCoroutine(LaterPlayBallAnimation());
        }

        // Moves the newest shop's buff notice to the new stage height.
        SetNoticePosChildIndex();
        OnHouseLevelUpAniFinish(HouseLevl, RightNum);

    }

    /// <summary>
    /// 动画完成后的回调
    /// </summary>
    /// <param name="HouseLevel">当前的房子等级</param>
    /// <param name="RightNum">子级别</param>
    void OnHouseLevelUpAniFinish(int HouseLevel, int RightNum)
    {
        // RightNum arrives as 1 to 10 from OnHouseLevelUp. Up to level 10 only shop 0 exists, so
        // the stage child is turned on in place and only the render camera is resized.
        if (HouseLevel <= 10)
        {
            if (RightNum != 0)
            {
                // Level 3 turns on child 3 and sets the render camera to index 2. Level 10 turns
                // on child 10 and uses index 9.
                HouseTrans[CurHouseIndex].transform.GetChild(RightNum).gameObject.SetActive(true);
                SetRenderCarmerSize(RightNum - 1, false, false);
            }
            else
            {
                // This branch needs RightNum 0, which OnHouseLevelUp never passes. Level 10
                // arrives as 10 and is handled above.
                HouseTrans[CurHouseIndex].transform.GetChild(10).gameObject.SetActive(true);
            }
        }
        else
        {
            // Levels such as 11, 21 and 31 open a new shop. Nothing is built yet; the dialog leads
            // to OnComfirClick, which unlocks it.
            if ((HouseLevel - 1) % 10 == 0)
            {
                GameManager._UiPanelManager.ShowUI(UiId.house_Level_up_Dialog, null);
            }
            else
            {
                // Other levels build the next stage on the current shop and move the main camera
                // there with animation. Level 24 turns on child 4 and uses render index 3.
                if (RightNum != 0)
                {
                    HouseTrans[CurHouseIndex].transform.GetChild(RightNum).gameObject.SetActive(true);
                    SetRenderCarmerSize(RightNum - 1, true, true);
                }
                else
                {
                    HouseTrans[CurHouseIndex].transform.GetChild(10).gameObject.SetActive(true);
                    SetRenderCarmerSize(9, true, true);
                }
            }
        }
    }

    /// <summary>
    /// 动画完成后的弹窗回调
    /// </summary>
    public void OnComfirClick()
    {
        // Must run before SetUpCurHouseCount below, while LastHouseIndex still points at the shop
        // that was just finished.
        HideLastBuffGO();
        HouseLevelUp_AnyLevel_Array[this.CurHouseIndex].SetActive(false);
        // Moves the newest and the viewed shop together onto the shop just unlocked. The old
        // shop's general effect is hidden first, because Update only ever hides it for the current
        // index.
        CurHouseIndex++;
        StayHouseIndex = CurHouseIndex;
        GameManager._CarmerMgr.SetMaxPosX(CurHouseIndex);

        if (UI_MainView.Instance)
        {
            UI_MainView.Instance.UpdateHouseName(StayHouseIndex, true);
        }

        HouseTrans[CurHouseIndex].transform.gameObject.SetActive(true);
        // Updates LastHouseIndex to the new shop, which the buff code then uses.
        SetUpCurHouseCount();
        // Children 0 and 1 make up the new shop's first stage, to match level x1.
        HouseTrans[CurHouseIndex].transform.GetChild(0).gameObject.SetActive(true);
        HouseTrans[CurHouseIndex].transform.GetChild(1).gameObject.SetActive(true);

        ShowShadow();
        // Effects play only up to CurHouseIndex, so active buff effects are started again here to
        // cover the new shop.
        CheckParticelState();

        // Staggered camera move and celebration. LateMoveCamera runs on after this method returns.
        StartCoroutine(LateMoveCamera());

        UI_MainView.Instance.ResetBuffTimer();
    }

    IEnumerator LateMoveCamera()
    {
        // The 0.3 s wait lets the new shop show before the camera pans there. Index 0 fits the
        // render camera to a first-stage shop.
        yield return new WaitForSeconds(0.3f);
        SetRenderCarmerSize(0, true, true);
        yield return new WaitForSeconds(0.75f);
        // Fires 0.75 s after the pan. It also starts the general effect again, so Update hides
        // that one 4 s later.
        PlayHouseLevelUp_10_Paricle();
    }

    /// <summary>
    /// 检查当前粒子的开启状态
    /// </summary>
    void CheckParticelState()
    {
        // Each active SpawnMgr buff flag starts its effect again without an auto stop, so the
        // effects keep running for as long as the flags stay on.
        if (SpawnMgr.IsThreeTimeGold)
        {
            StartCoroutine(PlayGainLevelUp_Paricle(false));
        }

        if (SpawnMgr.Is100PopUp)
        {
            PlayPopUp_Paricle();
        }

        if (SpawnMgr.IsZeroCD)
        {
            StartCoroutine(PlaySpeedLevelUp_Paricle(false));
        }

        if (SpawnMgr.IsFameUp)
        {
            PlayCarTimeRate_Particle();
        }

        if (SpawnMgr.IsGoldCarClick)
        {
            PlayHouseWithGoldCar_Particle();
        }
    }

    /// <summary>
    /// 移动相机
    /// </summary>
    /// <param name="IsNeedAnimat">是否需要动画</param>
    void MoveCamera(bool IsNeedAnimat)
    {

        // Places the main camera on CurHouseIndex, not StayHouseIndex. Shops sit 11.74 apart along
        // -x, so index 3 gives -35.22.
        if (IsNeedAnimat)
        {
            // With animation, only the target transform is tweened over 0.3 s. The shop name is
            // updated from the camera manager's own index once the tween ends.
            GameManager._CarmerMgr.TargetCamerTrans.DOMove(GameManager._CarmerMgr.MainCameraOrgPos + new Vector3(CurHouseIndex * -11.74f, 0, 0), 0.3f).SetEase(Ease.Flash).OnComplete(() =>
            {
                UI_MainView.Instance.UpdateHouseName(GameManager._CarmerMgr.GetCurHouseIndex(), true);
            });
        }
        else
        {
            // Without animation, both the target and the main camera move at once, so neither
            // follows the other into place.
            Vector3 cameraPos = GameManager._CarmerMgr.MainCameraOrgPos + new Vector3(CurHouseIndex * -11.74f, 0, 0);

            GameManager._CarmerMgr.TargetCamerTrans.position = cameraPos;
            GameManager._CarmerMgr.MainCarmerTrans.position = cameraPos;
        }
        // The render camera always snaps to the same shop. SetCamera then overwrites its local y.
        GameManager._CarmerMgr.RenderCamer.transform.position = GameManager._CarmerMgr.RenderCameraOrgPos + new Vector3(CurHouseIndex * -11.74f, 0, 0);
    }

    /// <summary>
    /// 设置RenderCarmer的大小
    /// </summary>
    void SetRenderCarmerSize(int ChildIndex, bool IsNeedMoveMainCamera, bool IsNeedAnima)
    {

        // The shop comes from StayHouseIndex, not from an argument. ChildIndex is the stage minus
        // one, and 9 means full. Indices outside 0 to 9 change nothing.
        switch (this.StayHouseIndex)
        {
            // Most shops use the bands 0–1, 2–4, 5–6 and 7 and up. Each step up gives a larger
            // orthographic size and a higher camera, to fit a taller building.
            case 0:
                {
                    if (ChildIndex < 2)
                    {
                        SetCamera(1.9f, 1.37f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 2 && ChildIndex < 5)
                    {
                        SetCamera(2.7f, 1.68f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 5 && ChildIndex < 7)
                    {
                        SetCamera(3.6f, 2f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 7)
                    {
                        SetCamera(4.5f, 2.34f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                }
                break;
            case 1:
                {
                    if (ChildIndex < 2)
                    {
                        SetCamera(1.7f, 1.3f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 2 && ChildIndex < 5)
                    {
                        SetCamera(2.5f, 1.6f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 5 && ChildIndex < 7)
                    {
                        SetCamera(3.6f, 2f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 7)
                    {
                        SetCamera(4.5f, 2.3f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                }
                break;
            case 2:
                {
                    if (ChildIndex < 2)
                    {
                        SetCamera(1.8f, 1.3f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 2 && ChildIndex < 5)
                    {
                        SetCamera(2.7f, 1.66f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 5 && ChildIndex < 7)
                    {
                        SetCamera(3.7f, 2f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 7)
                    {
                        SetCamera(4.6f, 2.43f, IsNeedMoveMainCamera, IsNeedAnima);
                    }

                }
                break;
            // Shop 3 has different bands: 5–8 share one size and only 9 gets the largest.
            case 3:
                {
                    if (ChildIndex < 2)
                    {
                        SetCamera(1.8f, 1.3f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 2 && ChildIndex < 5)
                    {
                        SetCamera(2.7f, 1.66f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 5 && ChildIndex < 9)
                    {
                        SetCamera(3.7f, 2f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 9)
                    {
                        SetCamera(4.6f, 2.43f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                }
                break;
            case 4:
                {
                    if (ChildIndex < 2)
                    {
                        SetCamera(2.04f, 1.44f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 2 && ChildIndex < 5)
                    {
                        SetCamera(3f, 1.76f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 5 && ChildIndex < 7)
                    {
                        SetCamera(4.11f, 2.16f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 7)
                    {
                        SetCamera(5.11f, 2.55f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                }
                break;
            // Shop 5 puts 5 into the second band, so its third band covers only 6.
            case 5:
                {
                    if (ChildIndex < 2)
                    {
                        SetCamera(2f, 1.38f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 2 && ChildIndex <= 5)
                    {
                        SetCamera(3f, 1.71f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex > 5 && ChildIndex < 7)
                    {
                        SetCamera(3.91f, 2.04f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 7)
                    {
                        SetCamera(5.11f, 2.55f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                }
                break;
            case 6:
                {
                    if (ChildIndex < 2)
                    {
                        SetCamera(1.96f, 1.33f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 2 && ChildIndex < 5)
                    {
                        SetCamera(3f, 1.76f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 5 && ChildIndex < 7)
                    {
                        SetCamera(4.11f, 2.16f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 5)
                    {
                        SetCamera(5.11f, 2.55f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                }
                break;
            case 7:
                {
                    if (ChildIndex < 2)
                    {
                        SetCamera(2.25f, 1.36f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 2 && ChildIndex < 5)
                    {
                        SetCamera(3f, 1.76f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 5 && ChildIndex < 7)
                    {
                        SetCamera(4.11f, 2.16f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 7)
                    {
                        SetCamera(4.31f, 2.22f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                }
                break;
            case 8:
                {
                    if (ChildIndex < 2)
                    {
                        SetCamera(2f, 1.4f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 2 && ChildIndex < 5)
                    {
                        SetCamera(2.9f, 1.8f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 5 && ChildIndex < 7)
                    {
                        SetCamera(3.9f, 2.2f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 7)
                    {
                        SetCamera(4.21f, 2.25f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                }
                break;
            case 9:
                {
                    if (ChildIndex < 2)
                    {
                        SetCamera(2.3f, 1.5f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 2 && ChildIndex < 5)
                    {
                        SetCamera(3.3f, 1.86f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 5 && ChildIndex < 7)
                    {
                        SetCamera(4f, 2.06f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                    else if (ChildIndex >= 7)
                    {
                        SetCamera(4.4f, 2.25f, IsNeedMoveMainCamera, IsNeedAnima);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 设置相机的属性
    /// </summary>
    /// <param name="size"></param>
    /// <param name="posY"></param>
    /// <param name="isNeedMoveMainCamera"></param>
    /// <param name="IsNeedAnimat"></param>
    void SetCamera(float size, float posY, bool isNeedMoveMainCamera, bool IsNeedAnimat)
    {
        // The main camera has to move first, because MoveCamera also sets the render camera's
        // world position, and the local y set below must come after that.
        if (isNeedMoveMainCamera)
        {
            MoveCamera(IsNeedAnimat);
        }

        // Local x and z are kept, so only the zoom and height change.
        GameManager._CarmerMgr.RenderCamer.orthographicSize = size;
        _renderCamTempVector3.x = GameManager._CarmerMgr.RenderCamer.transform.localPosition.x;
        _renderCamTempVector3.y = posY;
        _renderCamTempVector3.z = GameManager._CarmerMgr.RenderCamer.transform.localPosition.z;

        GameManager._CarmerMgr.RenderCamer.transform.localPosition = _renderCamTempVector3;
    }

    /// <summary>
    /// Ui界面打开时移动到最大店铺的摄像头
    /// </summary>
    public void MoveCameraInUI()
    {
        // Tweens only the target transform toward the viewed shop. Only x of _tempMoVector3 is
        // written, so y and z stay 0.
        _tempMoVector3.x = StayHouseIndex * -11.74f;
        GameManager._CarmerMgr.TargetCamerTrans.DOMove(GameManager._CarmerMgr.MainCameraOrgPos + _tempMoVector3, 0.3f).SetEase(Ease.Flash);
    }


    /// <summary>
    /// Places one shop's buff notice at local x,y.
    /// </summary>
    void SetBuffNoticePostion(int HouseIndex, float x, float y)
    {
        TempTrans = BuffNoticeGoArray[HouseIndex].transform;
        // Inactive notices are left where they are, so a notice must be switched on before it is
        // positioned.
        if (BuffNoticeGoArray[HouseIndex].gameObject.activeInHierarchy)
        {
            // The local z is kept.
            TempTrans.localPosition = new Vector3(x, y, TempTrans.localPosition.z);
        }
    }

    /// <summary>
    /// 设置BuffNotice的显示位置
    /// </summary>
    public void SetNoticePosChildIndex()
    {
        // Positions the newest shop's notice from the level's last digit, with 0 treated as full
        // (9). Unlike the camera code there is no minus one: level 23 uses stage 3 here but index
        // 2 for the camera.
        int HouseLevel = GameManager._DataMgr._PlayerData.HouseLevel;
        int ChildIndex = HouseLevel % 10;

        // Level 30 gives ChildIndex 0, which becomes 9 and places the notice at the top of the
        // full shop.
        if (ChildIndex == 0)
        {
            SetBuffNoticePos(LastHouseIndex, 9);
        }
        else
        {
            SetBuffNoticePos(LastHouseIndex, ChildIndex);
        }
    }
    
    void SetBuffNoticePos(int HouseIndex, int ChildIndex)
    {
        // Same band layout as SetRenderCarmerSize, with notice offsets per shop instead of camera
        // values. Shop 3 and shop 5 use the same changed bands there.
        switch (HouseIndex)
        {
            case 0:
                {
                    if (ChildIndex < 2)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.607f, 1.58f);
                    }
                    else if (ChildIndex >= 2 && ChildIndex < 5)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.33f, 2.67f);
                    }
                    else if (ChildIndex >= 5 && ChildIndex < 7)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.33f, 3.34f);
                    }
                    else if (ChildIndex >= 7)
                    {
                        SetBuffNoticePostion(HouseIndex, 0f, 4f);
                    }
                }
                break;
            case 1:
                {
                    if (ChildIndex < 2)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.41f, 2.19f);
                    }
                    else if (ChildIndex >= 2 && ChildIndex < 5)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.4f, 2.79f);
                    }
                    else if (ChildIndex >= 5 && ChildIndex < 7)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.4f, 3.48f);
                    }
                    else if (ChildIndex >= 7)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.26f, 3.48f);
                    }
                }
                break;
            case 2:
                {
                    if (ChildIndex < 2)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.37f, 2.19f);
                    }
                    else if (ChildIndex >= 2 && ChildIndex < 5)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.37f, 2.79f);
                    }
                    else if (ChildIndex >= 5 && ChildIndex < 7)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.37f, 3.55f);
                    }
                    else if (ChildIndex >= 7)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.37f, 3.55f);
                    }

                }
                break;
            case 3:
                {
                    if (ChildIndex < 2)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.36f, 2.19f);
                    }
                    else if (ChildIndex >= 2 && ChildIndex < 5)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.36f, 2.89f);
                    }
                    else if (ChildIndex >= 5 && ChildIndex < 9)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.36f, 3.58f);
                    }
                    else if (ChildIndex >= 9)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.48f, 3.68f);
                    }
                }
                break;
            case 4:
                {
                    if (ChildIndex < 2)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.607f, 2.19f);
                    }
                    else if (ChildIndex >= 2 && ChildIndex < 5)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.607f, 3.08f);
                    }
                    else if (ChildIndex >= 5 && ChildIndex < 7)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.607f, 3.87f);
                    }
                    else if (ChildIndex >= 7)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.14f, 4.17f);
                    }
                }
                break;
            case 5:
                {
                    if (ChildIndex < 2)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.33f, 1.96f);
                    }
                    else if (ChildIndex >= 2 && ChildIndex <= 5)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.33f, 2.53f);
                    }
                    else if (ChildIndex > 5 && ChildIndex < 7)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.33f, 3.13f);
                    }
                    else if (ChildIndex >= 7)
                    {
                        SetBuffNoticePostion(HouseIndex, 0f, 4.22f);
                    }
                }
                break;
            case 6:
                {
                    if (ChildIndex < 2)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.607f, 1.94f);
                    }
                    else if (ChildIndex >= 2 && ChildIndex < 5)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.607f, 2.58f);
                    }
                    else if (ChildIndex >= 5 && ChildIndex < 7)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.607f, 3.37f);
                    }
                    else if (ChildIndex >= 5)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.35f, 3.62f);
                    }
                }
                break;
            case 7:
                {
                    if (ChildIndex < 2)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.34f, 2.09f);
                    }
                    else if (ChildIndex >= 2 && ChildIndex < 5)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.34f, 2.74f);
                    }
                    else if (ChildIndex >= 5 && ChildIndex < 7)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.34f, 3.46f);
                    }
                    else if (ChildIndex >= 7)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.34f, 3.68f);
                    }
                }
                break;
            case 8:
                {
                    if (ChildIndex < 2)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.18f, 2.19f);
                    }
                    else if (ChildIndex >= 2 && ChildIndex < 5)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.18f, 2.77f);
                    }
                    else if (ChildIndex >= 5 && ChildIndex < 7)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.1f, 3.52f);
                    }
                    else if (ChildIndex >= 7)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.12f, 3.65f);
                    }
                }
                break;
            case 9:
                {
                    if (ChildIndex < 2)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.65f, 2f);
                    }
                    else if (ChildIndex >= 2 && ChildIndex < 5)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.52f, 2.87f);
                    }
                    else if (ChildIndex >= 5 && ChildIndex < 7)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.37f, 3.54f);
                    }
                    else if (ChildIndex >= 7)
                    {
                        SetBuffNoticePostion(HouseIndex, -0.37f, 3.54f);
                    }
                }
                break;
        }

    }

    /// <summary>
    /// 设置Buff
    /// </summary>
    public void SetBuffActive(Buff _Buff, int HouseID)
    {
        // Switched on before the coroutine starts and before positioning, because BuffDoScale
        // loops only while the notice is active and SetBuffNoticePostion skips inactive notices.
        BuffNoticeGoArray[HouseID].SetActive(true);
        // The pulse runs on HouseID's notice, but SetNoticePosChildIndex below always positions
        // LastHouseIndex's notice. The two match when HouseID is the newest shop.
        StartCoroutine(BuffDoScale(BuffNoticeGoArray[HouseID], HouseID, _Buff));
        SetNoticePosChildIndex();
    }

    /// <summary>
    /// 隐藏Buff
    /// </summary>
    public void HideBuff()
    {
        // Hides the notice of the shop being viewed. Once the notice is inactive, that shop's
        // BuffDoScale loop ends at its next check.
        BuffNoticeGoArray[StayHouseIndex].SetActive(false);
    }

    /// <summary>
    /// 隐藏上一个房子的BUFF
    /// </summary>
    public void HideLastBuffGO()
    {
        // Hides the newest shop's notice. OnComfirClick calls this before LastHouseIndex moves on.
        BuffNoticeGoArray[LastHouseIndex].SetActive(false);
    }

    /// <summary>
    /// Stores the buff on the shop's SpawnCar, then pulses the notice between scales 0.015 and
    /// 0.01. The 0.31 s waits let each 0.3 s tween finish first.
    /// </summary>
    IEnumerator BuffDoScale(GameObject buffGo, int HouseID, Buff _Buff)
    {
        HouseTrans[HouseID]._BuffState = _Buff;

        // Checked once per full cycle of about 0.62 s, so hiding the notice stops the pulse within
        // one cycle.
        while (buffGo.activeInHierarchy)
        {
            buffGo.transform.DOScale(Vector3.one * 0.015f, 0.3f);
            yield return new WaitForSeconds(0.31f);
            buffGo.transform.DOScale(Vector3.one * 0.01f, 0.3f);
            yield return new WaitForSeconds(0.31f);
        }
    }

    /// <summary>
    /// 在点击房子时检查最后一个房子是否为BUFF房子
    /// </summary>
    void CheckIsHaveBuffByClickHouse()
    {
        // A buff is claimed only from the newest shop and only while that shop is being viewed. A
        // tap on any other shop leaves it pending.
        if (HouseTrans[LastHouseIndex]._BuffState != Buff.Null)
        {
            if (IsStayLastHouse())
            {
                // The buff name goes to the drop view as a string. Clearing the state afterwards
                // means the same buff cannot be claimed twice.
                GameManager._UiPanelManager.ShowUI(UiId.BuffDrop_View, HouseTrans[LastHouseIndex]._BuffState.ToString());
                HouseTrans[LastHouseIndex]._BuffState = Buff.Null;
            }
        }
    }

    /// <summary>
    /// True when the player is viewing the newest shop, the only one that can hold a claimable
    /// buff.
    /// </summary>
    public bool IsStayLastHouse()
    {
        return LastHouseIndex == StayHouseIndex;
    }



    static TweenCallback fx;
}
