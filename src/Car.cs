/*
 * Drives one pooled customer car along a spline. StartMove sets speed and stop time from the house
 * data, resets flags and picks the overhead icon before the spline starts. Collisions with
 * same-side cars pause the rear car, and FixedUpdate counts the wait down and eases the speed. The
 * "Cash" trigger starts a stop, fixing CarCash and pausing the car, and LineEnd spawns a floating
 * money label and pays out. The "Destory" trigger removes the car from the spawner lists and
 * despawns it.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Car : MonoBehaviour
{
    /// <summary>
    /// Filled by SetCarMoney when the car reaches the "Cash" trigger, then shown and paid by
    /// LineEnd.
    /// </summary>
    [HideInInspector]
    public int CarCash;
    [HideInInspector]
    public int CarID;
    [HideInInspector]
    public int HouseIndex;
    public CarType _CarType;
    public bool IsPopUp;

    private Text MoneyText;
    /// <summary>
    /// Stamp taken from SpawnMgr.IncreaseCarID; in a same-side collision only the car with the
    /// larger value computes a queue wait.
    /// </summary>
    public uint MoveIndex;
    public bool IsStarCD;
    private SWS.splineMove _splineMove;
    /// <summary>
    /// Finds the splineMove component on first use and caches it.
    /// </summary>
    public SWS.splineMove _SplineMove
    {
        get
        {
            if (_splineMove == null)
                _splineMove = GetComponent<SWS.splineMove>();
            return _splineMove;
        }
        set
        {
            _splineMove = value;
        }
    }
    public bool IsOutLine;
    public bool IsWait;
    public bool IsLeft;
    /// <summary>
    /// Fully transparent white, passed to AutoDestoryMoneyText as the colour the money text fades
    /// to.
    /// </summary>
    private Color TextColor = new Color(1,1,1,0);
    /// <summary>
    /// Remaining stop time. SetCarCD also copies the full length into RecordQueueTimer, so
    /// SetLineFileAmout can show the ratio between them.
    /// </summary>
    public float QueueTimer=3;
    public float CarSpeed;
    private int QueueCount;
    private Image fileAmount;
    private GameObject fileAmountGo;
    [HideInInspector]
    public float QueueSpeed=1.1f;
    public int SpecCarAddGold;
    public int LoadPrefabID;
    private GameObject NormalPartic;
    private GameObject SpeedPartic;
    public bool IsReduceSpeed;
    public bool IsConneted;
    public float WaitTimer;
    /// <summary>
    /// Lets only the first "Cash" contact of each trip start a stop; ResetProperty sets it back for
    /// the next trip.
    /// </summary>
    private bool IsFirstQueue = true;
    private Transform moneyChild;
    private Shadow shadow;
    private Outline outline;
    private AutoDestoryMoneyText autoDestoryMoney;
    public float RecordQueueTimer;

    private Transform FoodParent;
    private int randNum;
    private Sprite randSprite;
    private Image image;
    private float scaleTime = 0.25f;
    private Vector3 orgPos;
    private Transform arrow;
    private List<FoodData> foodList;
    private int RandomNum;
    private string foodPath;
    private int RandId;

    /// <summary>
    /// Speed and stop time are set, MoveIndex stamped, flags reset and the icon chosen before the
    /// spline starts, because the collision and trigger handlers read these fields. The image's
    /// parent is the bar object that gets shown and hidden.
    /// </summary>
    public void StartMove(int _QueueCount, Image _image)
    {
        QueueCount = _QueueCount;
        fileAmount = _image;
        fileAmountGo = _image.transform.parent.gameObject;
        SetCarSpeed();
        _SplineMove.ChangeSpeed(CarSpeed);
        SetCarCD();
        MoveIndex = SpawnMgr.IncreaseCarID;
        ResetProperty();
        SetPopState();

        //Avoid reserch every time
        if (NormalPartic == null && SpeedPartic == null)
        {
            NormalPartic = transform.GetChild(1).GetChild(0).GetChild(0).gameObject;
            SpeedPartic = transform.GetChild(1).GetChild(0).GetChild(1).gameObject;
        }
        ResetCarParticState(true);
        _SplineMove.StartMove();
    }

    /// <summary>
    /// Child 0 holds the food icon canvas and child 2 the arrow marker. A Spec_NotHave car shows
    /// only the bouncing arrow, and a pop-up car shows a random food icon. Otherwise the icon is
    /// hidden, except on Gold cars.
    /// </summary>
    private void SetPopState()
    {
        if (_CarType == CarType.Spec_NotHave)
        {
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(true);
            ArrowDoMove();
        }
        else if (IsPopUp)
        {
            if (_CarType == CarType.Spec_Have)
            {
                transform.GetChild(2).gameObject.SetActive(false);
            }
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(0).localScale = SpawnMgr.CavaseScale * Vector3.one;
            image = transform.GetChild(0).GetChild(1).GetComponent<Image>();
            image.overrideSprite = GetRandomFoodSprite();  
        }
        else
        {
            if (_CarType == CarType.Spec_Have)
            {
                transform.GetChild(2).gameObject.SetActive(false);
            }
            // Gold cars skip this, so their child 0 keeps whatever active state it already had.
            if (_CarType != CarType.Gold)
            {
                transform.GetChild(0).gameObject.SetActive(false);
            }
        }
    }

    private void ResetProperty()
    {
        IsStarCD = false;
        IsOutLine = false;
        IsWait = false;
        IsReduceSpeed = false;
        IsFirstQueue = true;
    }

    public void SetCarSpeed()
    {
        //预防后期高速车出现
        CarSpeed = GameData.GetTotalTraffice(HouseIndex);
        // Clamped to 1.1–6: a traffic value of 8 gives 6 and 0.5 gives 1.1. ChangeCarSpeed uses
        // the same range.
        CarSpeed = Mathf.Clamp(CarSpeed, 1.1f, 6f);
    }

    public void ChangeCarSpeed(float Speed)
    {
        CarSpeed = Mathf.Clamp(Speed, 1.1f, 6f);
        _SplineMove.ChangeSpeed(CarSpeed);
    }

    /// <summary>
    /// Releases the car after its stop. Setting IsOutLine makes FixedUpdate accelerate it back
    /// toward CarSpeed at 2 units per second.
    /// </summary>
    public void SetCarStateByLine()
    {
        _SplineMove.Resume();
        IsReduceSpeed = false;
        IsOutLine = true;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag.Equals("Car") || collision.transform.tag.Equals("SpecCar") || collision.transform.tag.Equals("GoldCar"))
        {
            var car = collision.gameObject.GetComponent<Car>();
            if (car != null)
            {
                // Only cars with the same IsLeft value queue behind each other; contacts between
                // opposite sides are ignored.
                if (car.IsLeft == IsLeft)
                {
                    IsWait = true;
                    // Only the rear car (larger MoveIndex) sets a fresh wait and slows to
                    // QueueSpeed. The front car also pauses here, and FixedUpdate resumes it once
                    // its own WaitTimer is below zero and it is not in a stop.
                    if (MoveIndex > car.MoveIndex)
                    {
                        //如果对方还在CD那么就用对方剩余时间
                        if (car.IsStarCD)
                        {
                            // For example, a car ahead with 2 seconds of stop left gives a wait of
                            // 2.5 to 3.5 seconds.
                            WaitTimer = car.QueueTimer + UnityEngine.Random.Range(.5f, 1.5f);
                        }
                        else
                        {
                            //对方已经开始吃，那用剩余吃饭时间
                            WaitTimer = car.WaitTimer + UnityEngine.Random.Range(.5f, 1.5f);
                        }
                        _SplineMove.ChangeSpeed(QueueSpeed);
                    }
                    _SplineMove.Pause();
                }
            }
        }
    }

    //Stop Or Restart Progrem
    private void OnCollisionStay(Collision collision)
    {
        if (collision.transform.tag.Equals("Car") || collision.transform.tag.Equals("SpecCar") || collision.transform.tag.Equals("GoldCar"))
        {
            var car = collision.gameObject.GetComponent<Car>();
            IsWait = true;
            if (car != null)
            {
                if (car.IsLeft == IsLeft)
                {
                    if (MoveIndex > car.MoveIndex)
                    {
                        _SplineMove.Pause();
                        IsConneted = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears only the connected flag; IsWait stays set, so the car moves again only when
    /// FixedUpdate sees WaitTimer below zero outside a stop.
    /// </summary>
    private void OnCollisionExit(Collision collision)
    {
        if (collision.transform.tag.Equals("Car") || collision.transform.tag.Equals("SpecCar") || collision.transform.tag.Equals("GoldCar"))
        {
            var car = collision.gameObject.GetComponent<Car>();
            if (car != null)
            {
                if (car.IsLeft == IsLeft)
                {
                    IsWait = true;
                    IsConneted = false;
                }
            }
        }
    }

    /// <summary>
    /// True shows the normal effect and false the speed effect; exactly one of the two is active
    /// afterwards.
    /// </summary>
    public void ResetCarParticState(bool IsNormal)
    {
        if (IsNormal)
        {
            NormalPartic.SetActive(true);
            SpeedPartic.SetActive(false);
        }
        else
        {
            NormalPartic.SetActive(false);
            SpeedPartic.SetActive(true);
        }
    }

    /// <summary>
    /// Each tick runs three independent steps. It counts the wait down and resumes when it ends,
    /// unless the car is in a stop (IsStarCD). It eases toward QueueSpeed while approaching a
    /// queue, and it eases back to CarSpeed after leaving the line.
    /// </summary>
    private void FixedUpdate()
    {
        if (IsWait)
        {
            WaitTimer -= Time.deltaTime;
            if (WaitTimer < 0)
            {
                if (!IsStarCD)
                {
                    _SplineMove.Resume();
                    IsWait = false;
                }
            }
        }

        if (!IsWait && IsReduceSpeed)
        {
            // The step grows with queue length and speed: QueueCount 4 and CarSpeed 2 give (4 + 2)
            // × 0.13 = 0.78 units per second.
            _SplineMove.ChangeSpeed(Mathf.MoveTowards(_SplineMove.speed, QueueSpeed, (Time.deltaTime * (QueueCount + CarSpeed) * .13f)));
        }

        if (IsOutLine)
        {
            _SplineMove.ChangeSpeed(Mathf.MoveTowards(_SplineMove.speed, CarSpeed, Time.deltaTime * 2f));
        }

    }

    /// <summary>
    /// Shows the remaining stop time as a fill ratio, for example 3 of 6 seconds gives 0.5; the bar
    /// hides itself once the ratio drops below 0.05.
    /// </summary>
    public void SetLineFileAmout()
    {
        if (fileAmountGo != null && fileAmountGo.activeInHierarchy)
        {
            fileAmount.fillAmount = QueueTimer / RecordQueueTimer;
            if (fileAmount.fillAmount < 0.05f)
                fileAmount.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Gold and Spec_NotHave cars pay nothing here. Normal and Spec_Have cars spawn a pooled money
    /// label, the Spec_Have label at 1.3 scale, add CarCash to gold and may add house profit.
    /// </summary>
    public void LineEnd()
    {
        if (_CarType == CarType.Gold || _CarType == CarType.Spec_NotHave)
            return;
        Transform Money = null;
        if (_CarType == CarType.Normal)
        {
            Money = SpawnMgr._SpawnPool.Spawn(SpawnMgr.MoneyTextPrefab);
            moneyChild = Money.GetChild(0).GetChild(0);
            MoneyText = moneyChild.GetComponent<Text>();
            //normal_cash color
            if (!IsPopUp)
            {
                MoneyText.color = GParma.Instance.Money_Normal;
            }
            //normal_cash_text color
            else
            {
                MoneyText.color = GParma.Instance.Money_Normal_PopUp;
            }
            Money.localScale = Vector3.one;
            Money.position = transform.position;
        }
        else if (_CarType == CarType.Spec_Have)
        {
            Money = SpawnMgr._SpawnPool.Spawn(SpawnMgr.SpecMoneyTextPrefab);
            moneyChild = Money.GetChild(0).GetChild(0);
            MoneyText = moneyChild.GetComponent<Text>();
            Money.localScale = 1.3f * Vector3.one;
            MoneyText.color = GParma.Instance.Money_Spec_PopUp;
            Money.position = transform.position;
        }

        if (Money != null)
        {
            shadow = moneyChild.GetComponent<UnityEngine.UI.Shadow>();
            outline = moneyChild.GetComponent<UnityEngine.UI.Outline>();
            //normal_cash_text shadow
            shadow.effectColor = GParma.Instance.Shadow_Color;
            //normal_cash_text outline
            outline.effectColor = GParma.Instance.OutLine_Color;
            MoneyText.text = string.Format("+{0}", CarCash);
            UI_MainView.Instance.UpdateGlodeText(CarCash);
            //If player bought house can eran profit
            if (GameManager._DataMgr._PlayerData.HouseLevel >= (HouseIndex + 1) * 10)
            {
                // The condition needs HouseLevel of at least (HouseIndex + 1) × 10, for example 30
                // for index 2. Profit is CarCash × the house offline factor × 2, so 100 × 0.05 × 2
                // gives 10.
                var profit = Mathf.RoundToInt(CarCash * GameData.GetToatlOffline(HouseIndex) * 2f);
                GameManager._DataMgr.HouseProfit[HouseIndex] += profit;
                //If Update House is this Index
                if (HouseIndex == GameManager._HouseMgr.StayHouseIndex)
                {
                    UI_MainView.Instance.UpdateProfitMoney(HouseIndex, profit);
                }
            }

            autoDestoryMoney = Money.GetComponent<AutoDestoryMoneyText>();
            // From here AutoDestoryMoneyText fades the label and returns it to the pool.
            autoDestoryMoney.HideMoney(MoneyText, TextColor, shadow, outline);

            GameManager._HouseMgr.PlayCashMoney_Particle(HouseIndex);
        }
    }

    /// <summary>
    /// Handles three trigger tags. "Cash" starts a stop, "Destory" ends the trip, and "StopGoldCar"
    /// halts the first gold car during the guide.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Cash"))
        {
            if (!IsFirstQueue)
                return;
            // Set first so later "Cash" contacts on the same trip return early. IsStarCD keeps
            // FixedUpdate from resuming the car during the stop.
            IsFirstQueue = false;
            IsStarCD = true;
            //停止食物气泡Spec_Have，Spec_NotHave特色车不显示
            if (_CarType == CarType.Normal || _CarType == CarType.Spec_Have)
            {
                if (_CarType == CarType.Spec_NotHave)
                {
                    fileAmountGo.SetActive(false);
                    return;
                }   
                //设置现金
                CarCash = SetCarMoney();  
                _SplineMove.Pause();
                if (FoodParent == null)
                {
                    FoodParent = transform.GetChild(0);
                }
                // Shrinks the food bubble now and brings back a reaction icon after the stop time.
                StartCoroutine(HideFoodIcon(FoodParent));
                fileAmountGo.SetActive(true);
            }
            //特色车没有时停止
            else
            {
                // Gold and Spec_NotHave cars land here: they get a zero stop time and pause.
                RecordQueueTimer = QueueTimer = 0;
                _SplineMove.Pause();
            }
            

        }else if (other.tag.Equals("Destory"))
        {
            // Removes this car from the spawner lists, stops the arrow or resets the gold-car
            // spawn state, then despawns the car.
            for (int i = 0; i < SpawnMgr.AllCarList.Count; i++)
            {
                if (SpawnMgr.AllCarList.Contains(this))
                {
                    SpawnMgr.AllCarList.Remove(this);
                }
            }
            
            if (SpawnMgr.AllSpecCarList.Contains(this))
            {
                SpawnMgr.AllSpecCarList.Remove(this);
            }
            #region 特色车回收 金币车回收
            if (_CarType == CarType.Spec_NotHave || _CarType == CarType.Spec_Have)
            {
                StopArrowDoMove();
            }
            else if (_CarType == CarType.Gold)
            {
                SpawnController.Instance.SetGoldCarGenState(HouseIndex, this);
            }
            #endregion
            SpawnMgr._SpawnPool.Despawn(transform);
        }
        else if (other.tag.Equals("StopGoldCar"))
        {
            // Acts only while the guide exists and flags its first gold car. It clears the flag,
            // destroys the trigger object so it cannot fire again, and pauses the car.
            if (Guid.Instane)
            {
                if (Guid.Instane.IsFirstGenGoldCar && _CarType == CarType.Gold)
                {
                    Guid.Instane.IsFirstGenGoldCar = false;

                    Destroy(other.gameObject);

                    _SplineMove.Pause();
                }
            }
        }
    }

    /// <summary>
    /// The bubble shrinks over 0.25 s. After 0.25 s + stop time + 1 s it shows a smile or love
    /// sprite with equal chance, grows over 0.8 s and shrinks 3 s later. With a 5 s stop, the icon
    /// returns 6.25 s after arrival.
    /// </summary>
    private IEnumerator HideFoodIcon(Transform canvas)
    {
        canvas.DOScale(Vector3.zero,scaleTime);
        yield return new WaitForSeconds(scaleTime + RecordQueueTimer + 1);
        randNum = Random.Range(0, 2);
        if (randNum == 0)
        {
            randSprite = SpawnMgr.SmileSprite;
        }
        else
        {
            randSprite = SpawnMgr.LoveSprite;
        }
        if (image == null)
            image = canvas.GetChild(1).GetComponent<Image>();
        image.overrideSprite = randSprite;
        image.SetNativeSize();
        canvas.DOScale(SpawnMgr.CavaseScale * Vector3.one, 0.8f);
        yield return new WaitForSeconds(3f);
        canvas.DOScale(Vector3.zero, 0.3f);
    }

    /// <summary>
    /// Stops the arrow bounce loop whenever the car is disabled.
    /// </summary>
    private void OnDisable()
    {
        StopArrowDoMove();
    }

    public void ArrowDoMove()
    {
        // Started by name so that StopArrowDoMove can stop it with the same string.
        StartCoroutine("IArrowDoMove");
    }
    IEnumerator IArrowDoMove()
    {
        if (arrow == null)
        {
            arrow = transform.GetChild(2).GetChild(0);
            orgPos = arrow.localPosition;
        }

        // Bounces the arrow between local y 1200 and its original y every 0.6 s until the arrow is
        // deactivated; the original position is captured only once.
        while (arrow.gameObject.activeSelf)
        {
            arrow.DOLocalMoveY(1200, 0.3f).SetEase(Ease.Linear);
            yield return new WaitForSeconds(0.3f);
            arrow.DOLocalMoveY(orgPos.y, 0.3f).SetEase(Ease.Linear);
            yield return new WaitForSeconds(0.3f);
        }
    }

    public void StopArrowDoMove()
    {
        StopCoroutine("IArrowDoMove");
    }

    public void SetCarCD()
    {
        // IsZeroCD forces a zero stop time; otherwise both timers get the house's total CD.
        RecordQueueTimer = QueueTimer = SpawnMgr.IsZeroCD == true? 0f : GameData.GetTotalCD(HouseIndex);
    }

    //可以用来组合RecordCD与CD相乘
    public void SetCarCDByIsStarCD()
    {
        // Shifts the remaining time by the change in total CD, e.g. record 10, new CD 6, remaining
        // 7 gives 3. The new CD is recorded, so a later change is shifted from it.
        float totalCD = GameData.GetTotalCD(HouseIndex);
        QueueTimer -= (RecordQueueTimer - totalCD);
        RecordQueueTimer = totalCD;
    }

    /// <summary>
    /// Takes the base earning × point rate (floored at 1), adds SpecCarAddGold for Spec_Have and
    /// adds a food bonus for pop-up cars, then rounds. Earning 40, rate 1.5 and bonus 10 give 70.
    /// </summary>
    private int SetCarMoney()
    {       
        var money = GameData.GetTotalEarning(HouseIndex);
        var rate = 0f;
        if (UI_MainView.Instance)
        {
            rate = UI_MainView.Instance.GetPointRate();
        }
        if (rate < 1f)
        {
            rate = 1f;
        }
        money *= rate;
        //特色车额外增加金币  
        if (_CarType == CarType.Spec_Have)
        {
            money += SpecCarAddGold;
        }
        int addgold = 0;
        if (IsPopUp)
        {
            if (_CarType == CarType.Normal || _CarType == CarType.Spec_Have)
            {
                addgold = GameManager._DataMgr.GetHouseFoodIncreseMoneyByOne(HouseIndex + 1, RandId);
                // When the food adds nothing and HouseLevel is below 5, the bonus falls back to
                // the price of the entry at index 1 of GetFoodData.
                if (addgold == 0 && GameManager._DataMgr._PlayerData.HouseLevel < 5)
                {
                    addgold = (int)GameManager._DataMgr.GetFoodData()[1].price;
                }
            }
        }
        money += addgold;
        //因为根据车辆等级，数值会产生小数点，所以需要进行四舍五入
        return Mathf.RoundToInt(money);
    }

    /// <summary>
    /// Picks a food ID uniformly from the house's current list and stores it in RandId, which
    /// SetCarMoney later uses for the bonus.
    /// </summary>
    private Sprite GetRandomFoodSprite()
    {
        foodList = GameManager._DataMgr.GetCurFoodListByHouseIndex(HouseIndex);
        if (foodList.Count == 0)
        {
            //兜底将1号数据添加过来
            RandId = 1;
        }
        else
        {
            RandomNum = Random.Range(0, foodList.Count);
            RandId = foodList[RandomNum].ID;
        }
        return GameManager._DataMgr.GetFoodSprite(RandId);
        
    }
}
