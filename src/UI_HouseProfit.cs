/*
 * Shows the profit of the house the player is staying at and rates that house with up to five
 * stars. OnShow fills the text, resets the per-show flags and starts SetStar. SetStar scores five
 * upgrade levels, animates any stars gained since the score it last saved, then saves the new
 * score. Update keeps reloading Money from the stored profit and opens the background close after
 * 1.5 seconds. Collect and double both zero the stored profit and run HideView, which pays the
 * captured amount and opens the anima view tagged Normal or AD; the background close only animates
 * out without paying.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_HouseProfit : UIBase
{
    private bool IsAnimationFinish = true;
    private bool IsfirstDelay = true;
    private Image BG_Image;
    private Color RecoedViewColor;
    private Transform BG_Trans;

    public Text DesText;

    public Text MoneyText;
    public Text MainViewProfitText;

    private bool IsCanCloseBG;
    private float CanCloseTimer;
    public Image[] StarImageArray;
    public UIAnimationFinal[] UIAnimationFinalArray;
    private Sprite NormalStarImage;
    private Sprite HalfStarImage;
    private Sprite NoneStarImage;
    private int HouseIndex;
    private int Money;
    private bool IsDouble;
    private bool IsCollectClick;
    private int recordMoney;
    private bool IsBGCloseClick;

    public override void OnInit()
    {
        Color _color = base.GetComponent<Image>().color;
        RecoedViewColor = new Color(_color.r, _color.g, _color.b, 0f);
        NormalStarImage = Resources.Load<Sprite>("Star/Normal");
        HalfStarImage = Resources.Load<Sprite>("Star/Half");
        NoneStarImage = Resources.Load<Sprite>("Star/None");
    }

    void AnimationCallBack()
    {

    }

    public override void OnShow(string value = null)
    {
        if (BG_Trans == null)
        {
            BG_Trans = base.transform.GetChild(0);
        }
        if (BG_Image == null)
        {
            BG_Image = base.GetComponent<Image>();
        }
        // The description is keyed by StayHouseIndex + 1, not by the parsed HouseIndex.
        DesText.text = GameManager._DataMgr.GetHouseDescData(GameManager._HouseMgr.StayHouseIndex + 1).ProfitName;
        IsAnimationFinish = true;
        BG_Trans.localScale = Vector3.one;
        HouseIndex = int.Parse(value);
        IsCollectClick = false;
        IsBGCloseClick = false;
        // The background close stays locked until Update counts this down below zero.
        CanCloseTimer = 1.5f;
        IsCanCloseBG = false;
        IsDouble = false;
        StartCoroutine(SetStar());
    }

    /// <summary>
    /// Each of the five levels adds 1 when it is above the house's MaxSpeLevel, or 0.5 when it is
    /// at least half of it. Three levels above and one at half give a count of 3.5.
    /// </summary>
    IEnumerator SetStar()
    {
        float count = 0;
        IsfirstDelay = true;
        if (DataMgr.HouseCarRewardLevel[GameManager._HouseMgr.StayHouseIndex] > GParma.MaxSpeLevel[GameManager._HouseMgr.StayHouseIndex])
        {
            count += 1;
        }
        else if (DataMgr.HouseCarRewardLevel[GameManager._HouseMgr.StayHouseIndex] >= GParma.MaxSpeLevel[GameManager._HouseMgr.StayHouseIndex] / 2)
        {
            count += 0.5f;
        }

        if (DataMgr.HouseCarRandomLevel[GameManager._HouseMgr.StayHouseIndex] > GParma.MaxSpeLevel[GameManager._HouseMgr.StayHouseIndex])
        {
            count += 1;
        }
        else if (DataMgr.HouseCarRandomLevel[GameManager._HouseMgr.StayHouseIndex] >= GParma.MaxSpeLevel[GameManager._HouseMgr.StayHouseIndex] / 2)
        {
            count += 0.5f;
        }

        if (DataMgr.HouseCarTimeLevel[GameManager._HouseMgr.StayHouseIndex] > GParma.MaxSpeLevel[GameManager._HouseMgr.StayHouseIndex])
        {
            count += 1;
        }
        else if (DataMgr.HouseCarTimeLevel[GameManager._HouseMgr.StayHouseIndex] >= GParma.MaxSpeLevel[GameManager._HouseMgr.StayHouseIndex] / 2)
        {
            count += 0.5f;
        }

        if (DataMgr.HouseCarSpeedLevel[GameManager._HouseMgr.StayHouseIndex] > GParma.MaxSpeLevel[GameManager._HouseMgr.StayHouseIndex])
        {
            count += 1;
        }
        else if (DataMgr.HouseCarSpeedLevel[GameManager._HouseMgr.StayHouseIndex] >= GParma.MaxSpeLevel[GameManager._HouseMgr.StayHouseIndex] / 2)
        {
            count += 0.5f;
        }
        if (DataMgr.HouseOfflineLevel[GameManager._HouseMgr.StayHouseIndex] > GParma.MaxSpeLevel[GameManager._HouseMgr.StayHouseIndex])
        {
            count += 1;
        }
        else if (DataMgr.HouseOfflineLevel[GameManager._HouseMgr.StayHouseIndex] >= GParma.MaxSpeLevel[GameManager._HouseMgr.StayHouseIndex] / 2)
        {
            count += 0.5f;
        }
        // Scaling by 10 turns multiples of 0.5 into exact integers: 3.5 becomes 35, so FullNum is
        // 3 and IsHalf is true.
        int curShowIndex = (int)(count * 10);
        int FullNum = curShowIndex / 10;
        bool IsHalf = curShowIndex % 10 == 0 ? false : true;

        // The score saved on the last show uses the same encoding: 1.5 becomes 15, so
        // RecoedFullNum is 1 with a half star.
        int LastShowIndex = (int)(DataMgr.OfflineStarArray[GameManager._HouseMgr.StayHouseIndex] * 10);
        int RecoedFullNum = LastShowIndex / 10;
        bool IsRecordHalf = LastShowIndex % 10 == 0 ? false : true;


        //设置以前的星星
        for (int i = 0; i < StarImageArray.Length; i++)
        {
            // This first draws the previous result without animation, so only the difference is
            // animated below.
            if (i < RecoedFullNum)
            {
                StarImageArray[i].overrideSprite = NormalStarImage;
            }
            else if (i == RecoedFullNum)
            {
                if (IsRecordHalf)
                {
                    StarImageArray[i].overrideSprite = HalfStarImage;
                }
                else
                {
                    StarImageArray[i].overrideSprite = NoneStarImage;
                }
            }
            else
            {
                StarImageArray[i].overrideSprite = NoneStarImage;
            }
        }
        //动画获得星星
        if (IsHalf && curShowIndex != LastShowIndex)
        {
            // A new half star is animated in the place after the new full stars, and finishes
            // before they start.
            IsAnimationFinish = false;
            // The WaitUntil below ends only after this action runs and sets IsAnimationFinish back
            // to true.
            UIAnimationFinalArray[FullNum]._CallBackAction = () =>
            {
                StarImageArray[FullNum].overrideSprite = HalfStarImage;
                IsAnimationFinish = true;
            };
            // Only the first animated star waits 0.4 s; later ones follow at once.
            if (IsfirstDelay)
            {
                yield return new WaitForSeconds(0.4f);
                IsfirstDelay = false;
            }
            
            UIAnimationFinalArray[FullNum].gameObject.SetActive(true);
            yield return new WaitUntil(() =>  IsAnimationFinish );
        }


        // With a recorded 1.5 and a new 3, slots 1 and 2 are animated, turning the recorded half
        // star into a full one. If the new FullNum is not above RecoedFullNum, this loop does
        // nothing.
        for (int i = RecoedFullNum; i < FullNum; i++)
        {
            IsAnimationFinish = false;
            // A copy of i is taken because a C# for-loop variable is shared by all closures and
            // would hold its final value when they run.
            int index = i;
            UIAnimationFinalArray[i]._CallBackAction = () =>
            {
                StarImageArray[index].overrideSprite = NormalStarImage;
                IsAnimationFinish = true;
            };
            if (IsfirstDelay)
            {
                yield return new WaitForSeconds(0.4f);
                IsfirstDelay = false;
            }
            
            UIAnimationFinalArray[i].gameObject.SetActive(true);
            yield return new WaitUntil(() =>  IsAnimationFinish );
        }

        // The score is saved only after the animations, so the next show starts from this result.
        DataMgr.OfflineStarArray[GameManager._HouseMgr.StayHouseIndex] = count;
    }

    private void Update()
    {
        // The amount is reloaded every frame, so a value changed outside this panel is picked up
        // until HideView captures it.
        Money = GameManager._DataMgr.HouseProfit[HouseIndex];
        MoneyText.text = MainViewProfitText.text;
        CanCloseTimer -= Time.deltaTime;
        if (CanCloseTimer < 0)
        {
            IsCanCloseBG = true;
        }
    }

    public void OnCollectClick()
    {
        if (IsCollectClick)
        {
            return;
        }
        IsCollectClick = true;
        // The interstitial is shown only when Ad_InterCount is 0; a positive count skips it and is
        // then decremented.
        if (GameManager.Instance.IsHaveNet() && ADMgr.Instance.IsInterReadly() && UI_MainView.Instance.Ad_InterCount == 0)
        {
            ADMgr.Instance.SendGameEven_Active_Interstitial("HouseProfit");
            ADMgr.Instance.ShowInterstitialAD();
        }

        if (UI_MainView.Instance.Ad_InterCount > 0)
        {
            UI_MainView.Instance.Ad_InterCount--;
        }
        MusicController.Instance.PlayMusicEff("btn", 1);
        IsDouble = false;
        // The profit is cleared at the main view's StayHouse index, while the display is updated
        // for the parsed HouseIndex.
        GameManager._DataMgr.HouseProfit[UI_MainView.Instance.StayHouse] = 0;
        UI_MainView.Instance.UpdateProfitMoney(HouseIndex, 0);
        StartCoroutine(HideView());
    }

    public void OnDoubleClick()
    {
        if (IsCollectClick)
        {
            // Once a collect or reward has started, further double taps are ignored.
            return;
        }
        MusicController.Instance.PlayMusicEff("btn", 1);
        if (GameManager.Instance.IsHaveNet() && ADMgr.Instance.IsReawardReadly())
        {
            GameManager._UiPanelManager.HideUI(UiId.NetWarning_Dialog, null);
            ADMgr.Instance.ShowRewardAD(RewardCallBack);
        }
        else
        {
            GameManager._UiPanelManager.ShowUI(UiId.NetWarning_Dialog, null);
        }
    }

    private void RewardCallBack()
    {
        // A collect tap during the hide would start a second hide that pays the zeroed profit.
        IsCollectClick = true;
        IsDouble = true;
        // Doubles the amount Update last loaded, so 150 becomes 300. HideView captures it before
        // Update can reload it.
        Money *= 2;
        if (UI_MainView.Instance.Ad_InterCount < 1)
        {
            UI_MainView.Instance.Ad_InterCount++;
        }
        ADMgr.Instance.SendGameEven_Active_Rewardvideo("HouseProfit");
        GameManager._DataMgr.HouseProfit[UI_MainView.Instance.StayHouse] = 0;
        UI_MainView.Instance.UpdateProfitMoney(HouseIndex, 0);
        StartCoroutine(HideView());
    }

    IEnumerator HideView()
    {
        // StartCoroutine runs this step immediately inside the click handler, before the next
        // Update can reload Money from the profit array that was just zeroed.
        recordMoney = Money;
        BG_Trans.DOScale(Vector3.one * 1.3f, 0.2f);
        yield return new WaitForSeconds(0.2f);

        BG_Trans.DOScale(Vector3.zero, 0.2f);
        BG_Image.DOColor(RecoedViewColor, 0.2f);
        yield return new WaitForSeconds(0.2f);
        // Payment happens only after both 0.2 s animation steps.
        UI_MainView.Instance.UpdateGlodeText(recordMoney);
        if (IsDouble)
        {
            GameManager._UiPanelManager.ShowUI(UiId.UI_AnimaView, string.Format("{0}|AD", recordMoney));
        }
        else
        {
            GameManager._UiPanelManager.ShowUI(UiId.UI_AnimaView, string.Format("{0}|Normal", recordMoney));
        }
        GameManager._UiPanelManager.HideUI(id, null);
    }

    public void OnCloseClick()
    {

        // Taps are ignored until 1.5 s after OnShow, and taps after the first close are also
        // ignored.
        if (!IsCanCloseBG)
        {
            return;
        }
        if (IsBGCloseClick)
        {
            return;
        }
        IsBGCloseClick = true;
        MusicController.Instance.PlayMusicEff("btn", 1);
        StartCoroutine(CloseClick());
    }

    /// <summary>
    /// Closes without paying or clearing the profit, so it stays stored in HouseProfit.
    /// </summary>
    IEnumerator CloseClick()
    {
        BG_Trans.DOScale(Vector3.one * 1.3f, 0.2f);
        yield return new WaitForSeconds(0.2f);

        BG_Trans.DOScale(Vector3.zero, 0.2f);
        BG_Image.DOColor(RecoedViewColor, 0.2f);
        yield return new WaitForSeconds(0.2f);
        GameManager._UiPanelManager.HideUI(id, null);
    }
}
