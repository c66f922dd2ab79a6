/*
 * Plays a reward animation with a "+amount" label. OnShow reads its value as "amount|tag", picks
 * the ad animation for the tag AD and the coin animation for any other tag, and starts it while
 * the label scales up from zero.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_Animation : UIBase {

    //动画
    public UIAnimation[] _UIAnimationArray;
    //动画控制器
    private UIAnimation _UiAnimation;
    //数字text
    public Text MoneyText;

    public static UI_Animation Instance;
    private int money;

    public override void OnInit() {
        Instance = this;
    }
    public override void OnShow(string value = null) {
        MusicController.Instance.PlayMusicEff("gold");
        // For example, "250|AD" gives money 250 and array index 0. The value needs a part after
        // '|', and the amount must parse as an int.
        string[] parts = value.Split('|');
        money = int.Parse(parts[0]);
        MoneyText.transform.localScale = Vector3.zero;
        //金币动画
        if (!parts[1].Equals("AD")) {
            _UiAnimation = _UIAnimationArray[1];
            _UIAnimationArray[0].gameObject.SetActive(false);
            _UIAnimationArray[1].gameObject.SetActive(true);
        } else {
            //cash广告动画
            _UiAnimation = _UIAnimationArray[0];
            _UIAnimationArray[0].gameObject.SetActive(true);
            _UIAnimationArray[1].gameObject.SetActive(false);
        }
        //是否强制刷新
        _UiAnimation.ResetSpriteArray();
        ShowAnimation();
    }

    private void ShowAnimation() {
        //播放动画
        _UiAnimation.isStatr = true;
        MoneyText.text = string.Format("+{0}", GameManager.Instance.MoneyExchange(money,false));
        MoneyText.transform.DOScale(Vector3.one, 0.5f);
    }

    private IEnumerator LateShowAnimation() {
        yield return new WaitForSeconds(1);
        _UiAnimation.gameObject.SetActive(true);
        //播放动画
        _UiAnimation.isStatr = true;
        MoneyText.text = string.Format("+{0}", GameManager.Instance.MoneyExchange(money, false));
        MoneyText.transform.DOScale(Vector3.one, 0.25f);
    }
    /// <summary>
    /// Hides this view by its own UiId.
    /// </summary>
    public void OnAnimationComplete() {
        GameManager._UiPanelManager.HideUI(UiId.UI_AnimaView);
    }
    public override void OnHide() {
        StopCoroutine("LateShowAnimation");
    }
}
