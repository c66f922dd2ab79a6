/*
 * Shows a food's level, experience and earnings, and lets the player pay gold to research it for
 * random experience. OnShow loads the food data and the player's saved entry. If the entry exists,
 * OnShow fills in the readouts and starts a once-per-second check of the research button. Each
 * research click charges the cost, rolls experience, applies any level-up, saves it through
 * DataMgr, spawns a floating "+exp" label, and refreshes the texts. Update eases the progress bar
 * toward the current experience ratio. OnHide stops the check, destroys the labels and saves the
 * player data.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class UI_FoodLevel_View : UIBase
{
    Image BG_Image;
    Color RecoedViewColor;
    Transform BG_Trans;
    public UIAnimation _UiAnimation;

    int FoodID;
    public Image FoodIcon;
    public Text DecText;
    public Text NameText;
    public Text IncreaseMoneyText;
    public Text CurLevelText;
    public Text ProgramText;
    public Image ProgramImage;
    public Text ResearchText;
    Sprite Normal;
    Sprite BlackBG;
    public Button ResearchBtn;
    public Image ResearchImage;
    FoodData foodData;
    private PlayerFoodSaveData _playerFoodSaveData;
    int curLevelMaxExp;
    bool IsClick;
    public Color ZiSe;
    public Color YellowColor;
    public Transform AddExpText;
    Transform ExpTextParent;

    /// <summary>
    /// The experience ratio the progress bar eases toward, set by UpdateExp as FoodExp divided by
    /// curLevelMaxExp.
    /// </summary>
    float target;
    private List<Transform> clonetextList = new List<Transform>();
    public override void OnInit()
    {
        Color tempColor = gameObject.GetComponent<Image>().color;
        RecoedViewColor = new Color(tempColor.r, tempColor.g, tempColor.b, 0);

        // The button's original sprite is kept so UpdateResearchText can switch back from BlackBG
        // when research becomes possible again.
        Normal = ResearchImage.sprite;
        BlackBG = Resources.Load<Sprite>("Prefabs/Texture/mian_31");

        ExpTextParent = transform.GetChild(0);
    }

    public override void OnShow(string value = null)
    {
        ProgramImage.fillAmount = 0;
        this.FoodID = int.Parse(value);

        if (BG_Trans == null)
            BG_Trans = transform.GetChild(0);
        if (BG_Image == null)
            BG_Image = GetComponent<Image>();

        IsClick = false;
        BG_Trans.localScale = Vector3.one;
        foodData = GameManager._DataMgr.GetFoodDataByID(FoodID);

        _playerFoodSaveData = DataMgr.GetPlayerHaveFoodItem(this.FoodID);

        // When the player has no entry for this food, the button is disabled and greyed, and the
        // progress readouts and button checks below are skipped.
        if (_playerFoodSaveData == null)
        {
            ResearchBtn.interactable = false;
            ResearchImage.overrideSprite = BlackBG;
        }


        // A food at its maximum level shows the sprite from GetNewFoodSprite instead of the normal
        // one.
        if (!GameManager._DataMgr.IsFoodMaxLevel(FoodID))
        {
            FoodIcon.overrideSprite = GameManager._DataMgr.GetFoodSprite(FoodID);
        }
        else
        {
            FoodIcon.overrideSprite = GameManager._DataMgr.GetNewFoodSprite(FoodID);

        }

        DecText.text = foodData.desc;

        NameText.text = foodData.name;

        if (_playerFoodSaveData != null)
        {
            InitFoodIncerMoney();
            UpdateMaxExp();
            UpdateExp();
            UpdateLevel();
            // Re-evaluates the button every second, so changes in gold or house level made while
            // the popup is open are reflected.
            InvokeRepeating("UpdateResearchText", 0, 1f);
        }


        Resources.UnloadUnusedAssets();
    }

    void InitFoodIncerMoney()
    {
        IncreaseMoneyText.text = string.Format("{0}$", _playerFoodSaveData.FoodIncreaseMoney);
    }

    public void OnCloseClick()
    {
        if (IsClick)
            return;
        IsClick = true;
        MusicController.Instance.PlayMusicEff("btn", 1.0f, null);

        StartCoroutine(HideView());



    }

    IEnumerator HideView()
    {
        BG_Trans.DOScale(Vector3.one * 1.3f, 0.2f);
        yield return new WaitForSeconds(0.21f);
        BG_Trans.DOScale(Vector3.zero, 0.2f);
        BG_Image.DOColor(RecoedViewColor, 0.2f);
        yield return new WaitForSeconds(0.2f);
        GameManager._UiPanelManager.HideUI(this.id);

    }


    /// <summary>
    /// While the bar is at or below the target, it eases up by a factor of deltaTime times 8 each
    /// frame. After a level-up lowers the target below the current fill, the bar instead runs up
    /// toward 1, wraps to 0 once past 0.98, and then climbs to the new target, which reads as the
    /// bar filling through the level.
    /// </summary>
    void Update()
    {

        if (ProgramImage.fillAmount <= target)
            ProgramImage.fillAmount = Mathf.Lerp(ProgramImage.fillAmount, target, Time.deltaTime * 8);
        else
        {
            ProgramImage.fillAmount = Mathf.Lerp(ProgramImage.fillAmount, 1, Time.deltaTime * 8);
            if (ProgramImage.fillAmount > 0.98f)
                ProgramImage.fillAmount = 0;
        }
    }

    void UpdateExp()
    {
        ProgramText.text = string.Format("{0}/{1}", _playerFoodSaveData.FoodExp, curLevelMaxExp);
        // The cast avoids integer division. For example, 30 experience with a cap of 120 gives a
        // target of 0.25.
        target = (float)_playerFoodSaveData.FoodExp / curLevelMaxExp;
    }

    void UpdateLevel()
    {
        CurLevelText.text = string.Format("LV{0}", _playerFoodSaveData.FoodLevel);
    }


    void UpdateIncreMoney(float IncreMoney)
    {
        IncreaseMoneyText.text = string.Format("{0:N1}$", IncreMoney);
    }

    float GetIncreMoney()
    {
        // Earnings grow by 10% of the base price per level and are written back into the save
        // entry. For example, a price of 10 at level 3 gives 10 + 3 = 13.
        _playerFoodSaveData.FoodIncreaseMoney = foodData.price + foodData.price * 0.1f * _playerFoodSaveData.FoodLevel;

        return _playerFoodSaveData.FoodIncreaseMoney;
    }


    void UpdateMaxExp()
    {
        // The foodExp table is indexed by level minus one, so level 1 reads entry 0. This must run
        // after any level change and before UpdateExp.
        curLevelMaxExp = foodData.foodExp[_playerFoodSaveData.FoodLevel - 1];



    }

    void UpdateResearchText()
    {/*研究费用 100+100*当前玩家食物研究等级*/
        // The cost grows with the player's total food research count. For example, a
        // PlayerFoodLevel of 2 gives 100 + 200 = 300.
        int resheCost = 100 + 100 * GameManager._DataMgr._PlayerData.PlayerFoodLevel;
        // The checks run in order and the first failing one wins: house level first, then gold,
        // then the maximum level. Only when all pass is the button enabled with its normal sprite.
        if (GameManager._DataMgr._PlayerData.HouseLevel < GameManager._DataMgr._LucklyRandom.FoodOpen)
        {
            ResearchText.text = string.Format("REQ.LV{0}", GameManager._DataMgr._LucklyRandom.FoodOpen);
            ResearchBtn.interactable = false;
            ResearchImage.overrideSprite = BlackBG;
        }
        else if ((long)GameManager._DataMgr._PlayerData.PlayerGolde < resheCost)
        {
            ResearchText.text = resheCost.ToString();
            ResearchBtn.interactable = false;
            ResearchImage.overrideSprite = BlackBG;
        }
        else if (_playerFoodSaveData.FoodExp >= curLevelMaxExp && _playerFoodSaveData.FoodLevel >= 10)
        {
            ResearchText.text = "Max";
            ResearchBtn.interactable = false;

            ResearchImage.overrideSprite = BlackBG;
        }
        else
        {
            ResearchText.text = resheCost.ToString();
            ResearchBtn.interactable = true;
            ResearchImage.overrideSprite = Normal;
        }
    }

    public void OnResearchClick()
    {
        _UiAnimation.gameObject.SetActive(true);

        _UiAnimation.isStatr = true;
        MusicController.Instance.PlayMusicEff("gold", 1.0f, null);
        // The same cost formula as UpdateResearchText, passed as a negative amount. No gold check
        // is made here, so the button's interactable state is what gates this call.
        UI_MainView.Instance.UpdateGlodeText(-(100 + 100 * GameManager._DataMgr._PlayerData.PlayerFoodLevel));
        // An integer roll of 0 to 99 below 10 gives a 10% chance of a 100-experience boom, shown
        // in the ZiSe colour. Otherwise Random.Range(10, 51) gives 10 to 50 experience, since its
        // upper bound is exclusive.
        int temp_num = UnityEngine.Random.Range(0, 100);
        if (temp_num < 10)
        {
            temp_num = 100;
            StartCoroutine(TextDoTween(temp_num, true));
        }
        else
        {
            temp_num = UnityEngine.Random.Range(10, 51);
            StartCoroutine(TextDoTween(temp_num, false));
        }

        _playerFoodSaveData.FoodExp += temp_num;

        // At level 10 or above, the level stays 10, experience is clamped to the cap and the dish
        // switches to its upgraded sprite.
        if (_playerFoodSaveData.FoodExp >= curLevelMaxExp && _playerFoodSaveData.FoodLevel >= 10)
        {
            _playerFoodSaveData.FoodLevel = 10;
            _playerFoodSaveData.FoodExp = curLevelMaxExp;
            float incremoney = GetIncreMoney();
            UpdateIncreMoney(incremoney);
            DataMgr.PlayerHaveFoodLevelUp(FoodID, 10, curLevelMaxExp, incremoney);
            FoodIcon.overrideSprite = GameManager._DataMgr.GetNewFoodSprite(FoodID);

            UI_AchMent_View.Instance.UpdataOneFoodState(_playerFoodSaveData.FoodID, FoodIcon.overrideSprite);
            UI_MainView.Instance.UpdateEarningState();


            GameManager._DataMgr._PlayerData.PlayerFoodLevel += 1;
            ADMgr.Instance.SendGameEven_Food_Level(GameManager._DataMgr._PlayerData.PlayerFoodLevel);
        }
        else if (_playerFoodSaveData.FoodExp >= curLevelMaxExp)
        {
            _playerFoodSaveData.FoodLevel++;
            _playerFoodSaveData.FoodExp = _playerFoodSaveData.FoodExp - curLevelMaxExp;

            if (_playerFoodSaveData.FoodExp < 0)
                _playerFoodSaveData.FoodExp = 0;
            float incremoney = GetIncreMoney();
            UpdateIncreMoney(incremoney);
            DataMgr.PlayerHaveFoodLevelUp(FoodID, _playerFoodSaveData.FoodLevel, _playerFoodSaveData.FoodExp, incremoney);


            UI_MainView.Instance.UpdateEarningState();

            GameManager._DataMgr._PlayerData.PlayerFoodLevel += 1;
            ADMgr.Instance.SendGameEven_Food_Level(GameManager._DataMgr._PlayerData.PlayerFoodLevel);
        }
        else
        {
            // With no level change, only the new experience is saved, keeping the stored earnings.
            DataMgr.PlayerHaveFoodLevelUp(FoodID, _playerFoodSaveData.FoodLevel, _playerFoodSaveData.FoodExp, _playerFoodSaveData.FoodIncreaseMoney);
        }
        // The cap is re-read for the possibly new level before the button check and the bar use
        // it.
        UpdateMaxExp();

        UpdateResearchText();

        UpdateLevel();
        UpdateExp();
    }

    IEnumerator TextDoTween(int exp, bool IsBoom)
    {
        // A copy of the template label is placed under child 0 at the template's position, so
        // several rolls can float at once. Each copy is tracked in clonetextList for cleanup in
        // OnHide.
        Transform clonetext = Instantiate(AddExpText.transform, ExpTextParent);
        clonetext.position = AddExpText.position;
        clonetext.localRotation = Quaternion.identity;
        clonetext.localScale = Vector3.one;
        Text _text = clonetext.GetComponent<Text>();
        clonetextList.Add(clonetext);
        if (IsBoom)
            _text.color = ZiSe;
        else
            _text.color = YellowColor;

        clonetext.gameObject.SetActive(true);
        _text.text = string.Format("+{0}", exp);
        clonetext.DOLocalMoveY(-50f, 2.5f).SetEase(Ease.Linear);
        // Over 2.5 s the label moves to local Y -50 and fades to transparent, then destroys itself
        // if it still exists.
        clonetext.GetComponent<Text>().DOColor(new Color(_text.color.r, _text.color.g, _text.color.b, 0), 2.5f).SetEase(Ease.Linear).OnComplete(() => //文本淡出
        {
            if (clonetext != null)
                Destroy(clonetext.gameObject);
        });
        yield return null;
    }
    public override void OnHide()
    {
        // The button check started in OnShow stops with the popup; the next show starts it again.
        CancelInvoke("UpdateResearchText");

        // Destroys labels still animating when the popup closes. Entries already destroyed by
        // their tween read as null and are skipped.
        foreach (var item in clonetextList)
        {
            if (item != null)
                Destroy(item.gameObject);
        }
        // Writes the research results to the player data each time the popup closes.
        GameManager._DataMgr.SavePlayerData();
    }
}
