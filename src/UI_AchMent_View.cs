/*
 * Builds and refreshes the collection screen of dishes and special cars. OnInit clones one item
 * per data entry under FoodParent or CarParent and keeps each item's FoodID or UICarID component
 * in a list, and later shows re-apply unlock and reward state through those lists. On each item,
 * child 0 is the unlocked face and child 1 the locked face. Clicking an item whose ID is pending
 * in DataMgr's click lists removes that entry, adds one to PlayerDemond and flies a copy of its
 * marker to TweerTargetPos; otherwise the click opens a detail view.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_AchMent_View : UIBase {
    //引导红点
    public GameObject FoodRedGo, CarRedGo;
    //进度条
    public Image ProgramImage;
    public Text ProgramText;
    //需求点飞行终点
    public Transform FoodParent, CarParent, TweerTargetPos;
    //UI克隆对象
    private GameObject foodItemPrefab;
    private Sprite tempFoodSprite;
    /// <summary>
    /// Assigned in OnInit, so UpdataOneFoodState can be reached through it once the view has been
    /// initialised.
    /// </summary>
    public static UI_AchMent_View Instance;
    private Sprite FoodMaxLevSprite, tempCarSprite;
    public Text DemondText;
    /// <summary>
    /// Filled once in OnInit and only read while building items; later refreshes use FoodItemIDList
    /// and CarItemList instead.
    /// </summary>
    private Dictionary<int, FoodData> FoodDic;
    private Dictionary<int, CarData> CarDic;
    private List<FoodID> FoodItemIDList = new List<FoodID>();
    private List<UICarID> CarItemList = new List<UICarID>();
    public GameObject FoodScrollRect, CarScrollRect;
    /// <summary>
    /// True only until the first OnShow, which skips the refresh because OnInit has just built
    /// every item from current data.
    /// </summary>
    private bool IsFirstShow = true;
    /// <summary>
    /// Marker copies made by DemondTweer. A copy destroyed at the end of its own tween leaves a
    /// destroyed entry here, which the Unity null check in OnCloseClick skips.
    /// </summary>
    private List<Transform> CloneList = new List<Transform>();
    public Text RankText;
    public override void OnInit() {
        Instance = this;
        FoodMaxLevSprite = Resources.Load<Sprite>("Prefabs/Texture/ItemBG");
        FoodDic = GameManager._DataMgr.GetFoodData();
        CarDic = GameManager._DataMgr.GetCarData();
        InitFoodItem();
        InitCarItem();
        SetRank();
        Resources.UnloadUnusedAssets();
    }
    public override void OnShow(string value = null) {
        // A category's red dot stays on while that category's click list still holds any pending
        // ID.
        if (DataMgr.PlayerClickFoodList.Count > 0) {
            FoodRedGo.SetActive(true);
        } else {
            FoodRedGo.SetActive(false);
        }
        if (DataMgr.PlayerClickCarList.Count > 0) {
            CarRedGo.SetActive(true);
        } else {
            CarRedGo.SetActive(false);
        }


        DemondText.text = GameManager._DataMgr._PlayerData.PlayerDemond.ToString();
        if (!IsFirstShow) {
            UpdataFoodState();
            UpdateCarState();
        }
        IsFirstShow = false;
        // The progress follows the tab still selected.
        UpdateTopTextAmount(CarScrollRect.activeSelf ? 2 : 1);
    }

    /// <summary>
    /// Type 1 shows dishes and any other value shows special cars; for example, 3 owned of 12 gives
    /// fillAmount 0.25 and the text "3/12".
    /// </summary>
    private void UpdateTopTextAmount(int Type) {
        if (Type == 1) {
            int Total = GameManager._DataMgr.GetTotalFoodCount();
            // The float cast is needed because integer division would give 0 until the list is
            // complete.
            ProgramImage.fillAmount = (float)DataMgr.PlayerHaveFoodList.Count / Total;
            ProgramText.text = string.Format("{0}/{1}", DataMgr.PlayerHaveFoodList.Count, Total);
        } else {
            int Total = GameManager._DataMgr.GetTotalSpecCarCount();
            ProgramImage.fillAmount = (float)DataMgr.PlayerHaveCarList.Count / Total;
            ProgramText.text = string.Format("{0}/{1}", DataMgr.PlayerHaveCarList.Count, Total);
        }
    }
    public void OnFoodToggleChange(bool IsOn) {
        if (IsOn) {
            FoodScrollRect.SetActive(true);
            CarScrollRect.SetActive(false);
            UpdateTopTextAmount(1);

            #region 菜品点击事件
            ADMgr.Instance.SendGameEven_Category_Check("food");
            #endregion //菜品点击事件
        }
    }
    public void OnCarToggleChange(bool IsOn) {
        if (IsOn) {
            FoodScrollRect.SetActive(false);
            CarScrollRect.SetActive(true);
            UpdateTopTextAmount(2);

            #region 汽车点击事件
            ADMgr.Instance.SendGameEven_Category_Check("car");
            #endregion //汽车点击事件
        }
    }
    /// <summary>
    /// 初始化菜品信息
    /// </summary>
    private void InitFoodItem() {
        string itemPrefabPath = "Prefabs/UIItem/FoodItem";

        // Items are created in the dictionary's enumeration order, one clone per entry.
        foreach (var item in FoodDic) {
            foodItemPrefab = Resources.Load<GameObject>(itemPrefabPath);
            GameObject CloneFood = GameObject.Instantiate(foodItemPrefab);
            CloneFood.transform.SetParent(FoodParent);
            CloneFood.transform.localPosition = Vector3.zero;
            CloneFood.transform.localScale = Vector3.one;
            tempFoodSprite = GameManager._DataMgr.GetFoodSprite(item.Value.ID);
            // Both faces get the same icon, so a locked item still shows its dish on the locked
            // face; the name goes to child 2 of the unlocked face only.
            CloneFood.transform.GetChild(1).GetChild(0).GetComponent<Image>().overrideSprite = tempFoodSprite;
            CloneFood.transform.GetChild(0).GetChild(0).GetComponent<Image>().overrideSprite = tempFoodSprite;
            CloneFood.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = item.Value.name;
            FoodID curFoodID = CloneFood.GetComponent<FoodID>();
            curFoodID.CurFoodID = item.Value.ID;
            curFoodID.OpenLevel = item.Value.openlevel;
            curFoodID.Des = item.Value.desc;
            FoodItemIDList.Add(curFoodID);
            // A dish unlocks once HouseLevel reaches its openlevel; for example, openlevel 3 is
            // unlocked at house level 3 and above.
            if (GameManager._DataMgr._PlayerData.HouseLevel >= item.Value.openlevel) {
                Transform unlockedFace = CloneFood.transform.GetChild(0);
                // Max-level dishes get the ItemBG background and their new icon from
                // GetNewFoodSprite in place of the normal one.
                if (GameManager._DataMgr.IsFoodMaxLevel(item.Value.ID)) {
                    CloneFood.GetComponent<Image>().overrideSprite = FoodMaxLevSprite;
                    unlockedFace.GetChild(0).GetComponent<Image>().overrideSprite = GameManager._DataMgr.GetNewFoodSprite(curFoodID.CurFoodID);
                }
                unlockedFace.gameObject.SetActive(true);
                CloneFood.transform.GetChild(1).gameObject.SetActive(false);

                // Child 3 of the unlocked face is the reward marker; it is shown only when this
                // dish's ID is pending in PlayerClickFoodList.
                for (int i = 0; i < DataMgr.PlayerClickFoodList.Count; i++) {
                    if (item.Value.ID == DataMgr.PlayerClickFoodList[i]) {
                        unlockedFace.GetChild(3).gameObject.SetActive(true);
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 初始化汽车信息
    /// </summary>
    private void InitCarItem() {
        string itemPrefabPath = "Prefabs/UIItem/CarItem";
        foreach (var item in CarDic) {
            // Only entries with specialcar equal to 1 become items; all other cars are left out of
            // this screen.
            if (item.Value.specialcar == 1) {

                GameObject CloneItem = GameObject.Instantiate(Resources.Load<GameObject>(itemPrefabPath));
                CloneItem.transform.SetParent(CarParent);
                CloneItem.transform.localPosition = Vector3.zero;
                CloneItem.transform.localScale = Vector3.one;
                tempCarSprite = Resources.Load<Sprite>(string.Format("Car/{0}", item.Value.ID_1));
                CloneItem.transform.GetChild(0).GetChild(0).GetComponent<Image>().overrideSprite = tempCarSprite;
                CloneItem.transform.GetChild(1).GetChild(0).GetComponent<Image>().overrideSprite = tempCarSprite;
                UICarID curCarID = CloneItem.GetComponent<UICarID>();
                curCarID.CarID = item.Value.ID_1;
                curCarID.OpenLevel = item.Value.openlevel;
                curCarID.Rate = item.Value.addgold;
                curCarID.Name = item.Value.name;
                CarItemList.Add(curCarID);
                // Cars unlock by ownership in PlayerHaveCarList, not by house level, and only
                // owned cars get their name written.
                for (int i = 0; i < DataMgr.PlayerHaveCarList.Count; i++) {
                    if (item.Value.ID_1 == DataMgr.PlayerHaveCarList[i]) {
                        CloneItem.transform.GetChild(0).gameObject.SetActive(true);
                        CloneItem.transform.GetChild(1).gameObject.SetActive(false);
                        CloneItem.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = item.Value.name;
                        // The owned ID equals this car's ID here, so this checks whether the car
                        // has a pending reward.
                        for (int j = 0; j < DataMgr.PlayerClickCarList.Count; j++) {
                            if (DataMgr.PlayerHaveCarList[i] == DataMgr.PlayerClickCarList[j]) {
                                CloneItem.transform.GetChild(0).GetChild(3).gameObject.SetActive(true);
                                break;
                            }
                        }
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 升级完成后刷新更新
    /// </summary>
    public void UpdataFoodState() {
        for (int i = 0; i < FoodItemIDList.Count; i++) {
            // This pass only moves items toward the unlocked state; it never turns the locked face
            // back on.
            if (GameManager._DataMgr._PlayerData.HouseLevel >= FoodItemIDList[i].OpenLevel) {
                if (GameManager._DataMgr.IsFoodMaxLevel(FoodItemIDList[i].CurFoodID)) {
                    FoodItemIDList[i].GetComponent<Image>().overrideSprite = FoodMaxLevSprite;
                }
                Transform unlockedFace = FoodItemIDList[i].transform.GetChild(0);
                unlockedFace.gameObject.SetActive(true);
                FoodItemIDList[i].transform.GetChild(1).gameObject.SetActive(false);
                // Re-enables the badge that a claim hides until its flight tween finishes.
                unlockedFace.GetChild(1).gameObject.SetActive(true);

                for (int z = 0; z < DataMgr.PlayerClickFoodList.Count; z++) {
                    if (FoodItemIDList[i].CurFoodID == DataMgr.PlayerClickFoodList[z]) {
                        unlockedFace.GetChild(3).gameObject.SetActive(true);
                        break;
                    }
                }
            }

        }
    }
    /// <summary>
    /// 横幅界面刷其中一个item
    /// </summary>
    /// <param name="FoodID"></param>
    /// <param name="NewSprite"></param>
    public void UpdataOneFoodState(int FoodID, Sprite NewSprite) {
        // Only the first item with a matching ID is changed; an ID with no item changes nothing.
        for (int i = 0; i < FoodItemIDList.Count; i++) {
            if (FoodID == FoodItemIDList[i].CurFoodID) {
                FoodItemIDList[i].GetComponent<Image>().overrideSprite = FoodMaxLevSprite;
                FoodItemIDList[i].transform.GetChild(0).GetChild(0).GetComponent<Image>().overrideSprite = NewSprite;
                break;
            }
        }
    }
    /// <summary>
    /// 更新汽车状态
    /// </summary>
    private void UpdateCarState() {
        // For each car item, this looks for its ID among owned cars and, when found, applies the
        // unlocked face and any pending marker.
        for (int i = 0; i < CarItemList.Count; i++) {
            for (int j = 0; j < DataMgr.PlayerHaveCarList.Count; j++) {
                if (CarItemList[i].CarID == DataMgr.PlayerHaveCarList[j]) {
                    Transform unlockedFace = CarItemList[i].transform.GetChild(0);
                    unlockedFace.gameObject.SetActive(true);
                    unlockedFace.GetChild(2).GetComponent<Text>().text = CarItemList[i].Name;
                    CarItemList[i].transform.GetChild(1).gameObject.SetActive(false);
                    // Turns the gem badge back on, as for the dishes.
                    unlockedFace.GetChild(1).gameObject.SetActive(true);
                    for (int q = 0; q < DataMgr.PlayerClickCarList.Count; q++) {
                        if (DataMgr.PlayerHaveCarList[j] == DataMgr.PlayerClickCarList[q]) {
                            unlockedFace.GetChild(3).gameObject.SetActive(true);
                            break;
                        }
                    }
                    break;
                }
            }
        }
    }
    /// <summary>
    /// 菜品item点击
    /// </summary>
    /// <param name="ID"></param>
    /// <param name="item"></param>
    public void OnFoodItemClick(int ID, GameObject item) {

        MusicController.Instance.PlayMusicEff("btn", 1f);
        //未解锁，不可点击
        if (item.transform.GetChild(1).gameObject.activeSelf) {
            return;
        }
        bool IsReceive = false;
        // Only the first matching entry is removed, so an ID listed twice needs two clicks to
        // clear.
        for (int i = 0; i < DataMgr.PlayerClickFoodList.Count; i++) {
            if (ID == DataMgr.PlayerClickFoodList[i]) {
                IsReceive = true;
                DataMgr.PlayerClickFoodList.RemoveAt(i);
                break;
            }
        }
        if (IsReceive) {
            // IsFirstGetDemand goes from 0 to 1 on the first claim and stays 1 afterwards.
            if (GameManager._DataMgr._PlayerData.IsFirstGetDemand == 0) {
                GameManager._DataMgr._PlayerData.IsFirstGetDemand = 1;
            }
            GameManager._DataMgr._PlayerData.PlayerDemond++;
            UI_MainView.Instance.CheckIsShowLuckBtn();
            // The badge is hidden now and shown again by the tween's OnComplete, which is also
            // when DemondText catches up with the PlayerDemond value already raised.
            item.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);

            //数值飞入动画
            StartCoroutine(DemondTweer(item.transform, item.transform.GetChild(0).GetChild(3)));
            if (DataMgr.PlayerClickFoodList.Count > 0) {
                FoodRedGo.SetActive(true);
            } else {
                FoodRedGo.SetActive(false);
            }
        } else {
            // With no pending reward, the click opens the dish's level view and passes the ID as a
            // string.
            GameManager._UiPanelManager.ShowUI(UiId.Food_Level_View, ID.ToString());
        }

    }
    /// <summary>
    /// 数值飞入动画
    /// </summary>
    /// <returns></returns>
    private IEnumerator DemondTweer(Transform Item, Transform demond) {
        // The copy keeps the marker's world position; SetParent keeps world pose by default, and
        // SetAsLastSibling draws it over the item lists.
        Transform cloneTrans = Instantiate(demond);
        CloneList.Add(cloneTrans);
        cloneTrans.position = demond.position;
        cloneTrans.localScale = demond.localScale;
        cloneTrans.SetParent(transform);
        cloneTrans.SetAsLastSibling();
        cloneTrans.DOScale(Vector3.one * 1.5f, 0.3f).SetEase(Ease.Linear);
        cloneTrans.DOShakeRotation(0.3f, 8, 10, 90).SetEase(Ease.Linear);
        // Hiding the original marker leaves only the flying copy visible.
        demond.gameObject.SetActive(false);
        // This wait matches the 0.3 s scale and shake, so the move starts after they finish.
        yield return new WaitForSeconds(0.3f);
        cloneTrans.DOMove(TweerTargetPos.position, 0.3f).SetEase(Ease.Linear).OnComplete(() => {
            Item.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
            Destroy(cloneTrans.gameObject);
            DemondText.text = GameManager._DataMgr._PlayerData.PlayerDemond.ToString();
        });
    }

    public void OnCloseClick() {
        MusicController.Instance.PlayMusicEff("btn", 1f);
        // Copies still in flight are destroyed so none stay under the view once it is hidden.
        for (int i = 0; i < CloneList.Count; i++) {
            if (CloneList[i]) {
                Destroy(CloneList[i].gameObject);
            }
        }
        CloneList.Clear();
        // The achievement red button is checked and player data saved before the view hides, so
        // claims made here are written out.
        GameManager._DataMgr.CheckShowAchRedBtn();
        GameManager._DataMgr.SavePlayerData();
        GameManager._UiPanelManager.HideUI(base.id);
    }


    public void OnCarItemClick(int CarID, GameObject item) {

        bool IsReceive = false;
        for (int i = 0; i < DataMgr.PlayerClickCarList.Count; i++) {
            if (CarID == DataMgr.PlayerClickCarList[i]) {
                IsReceive = true;
                DataMgr.PlayerClickCarList.RemoveAt(i);
                break;
            }
        }
        // The claim steps mirror OnFoodItemClick: remove the pending ID, add one gem, hide the
        // badge and fly the marker.
        if (IsReceive) {
            GameManager._DataMgr._PlayerData.PlayerDemond++;
            item.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
            if (GameManager._DataMgr._PlayerData.IsFirstGetDemand == 0) {
                GameManager._DataMgr._PlayerData.IsFirstGetDemand = 1;
            }
            UI_MainView.Instance.CheckIsShowLuckBtn();
            StartCoroutine(DemondTweer(item.transform, item.transform.GetChild(0).GetChild(3)));
            if (DataMgr.PlayerClickCarList.Count > 0) {
                CarRedGo.SetActive(true);
            } else {
                CarRedGo.SetActive(false);
            }
        } else {
            // With no pending reward, the click opens the car view for this car's ID.
            GameManager._UiPanelManager.ShowUI(UiId.Car_View, CarID.ToString());
        }
    }
    public void SetRank() {
        int Level = 0;
        // Level totals every house upgrade level and the level of each owned dish.
        for (int i = 0; i < DataMgr.HouseCarRewardLevel.Length; i++) {
            Level += DataMgr.HouseCarRewardLevel[i];
        }
        for (int i = 0; i < DataMgr.HouseCarRandomLevel.Length; i++) {
            Level += DataMgr.HouseCarRandomLevel[i];
        }
        for (int i = 0; i < DataMgr.HouseCarTimeLevel.Length; i++) {
            Level += DataMgr.HouseCarTimeLevel[i];
        }
        for (int i = 0; i < DataMgr.HouseCarSpeedLevel.Length; i++) {
            Level += DataMgr.HouseCarSpeedLevel[i];
        }
        for (int i = 0; i < DataMgr.HouseOfflineLevel.Length; i++) {
            Level += DataMgr.HouseOfflineLevel[i];
        }
        for (int i = 0; i < DataMgr.PlayerHaveFoodList.Count; i++) {
            Level += DataMgr.PlayerHaveFoodList[i].FoodLevel;
        }
        // For example, HouseLevel 5 and Level 20 give 150 + 200 plus a random 1 to 10; with 5 the
        // rank is 355.
        int rank = GameManager._DataMgr._PlayerData.HouseLevel * 30 + Level * 10 + UnityEngine.Random.Range(1, 11);
        // Rank 355 becomes 3.55 and shows as "3.55%"; the random part changes the figure on each
        // call.
        RankText.text = System.Math.Round(rank * 0.01, 2) + "%";
    }
}
