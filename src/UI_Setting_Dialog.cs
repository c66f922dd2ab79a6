/*
 * Settings dialog that mutes or unmutes the background music and the sound effects on the shared
 * MusicController. It swaps on/off icons found by child index and closes with a scale-and-fade
 * animation that ignores repeated taps.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Setting_Dialog : UIBase
{
    public Button CloseButton;
    Image BG_Image;
    Color RecoedViewColor;
    Transform BG_Trans;
    bool IsCloseClick;
    /// <summary>
    /// Both toggle states start as on and flip after every tap; they are not read back from the
    /// audio sources.
    /// </summary>
    bool IsBG_Music_On = true;
    bool IsEffect_Music_On = true;

    public override void OnInit()
    {
        CloseButton.onClick.AddListener(OnCloseClick);

        var color = GetComponent<Image>().color;
        RecoedViewColor = new Color(color.r, color.g, color.b, 0);
    }

    public override void OnShow(string value = null)
    {
        if (BG_Trans == null)
        {
            BG_Trans = base.transform.GetChild(0);
        }

        if (BG_Image == null)
        {
            BG_Image = GetComponent<Image>();
        }

        BG_Trans.localScale = Vector3.one;
        IsCloseClick = false;
    }

    public void OnBG_Click()
    {
        if (IsBG_Music_On)
        {
            // Child 0 is the panel. Its children 4 and 5 hold the music and effect rows, and in
            // each row child 2 is the on icon and child 3 the off icon.
            base.transform.GetChild(0).GetChild(4).GetChild(2).gameObject.SetActive(false);
            base.transform.GetChild(0).GetChild(4).GetChild(3).gameObject.SetActive(true);
            MusicController.Instance.BGAudioSource.mute = true;
        }
        else
        {
            base.transform.GetChild(0).GetChild(4).GetChild(2).gameObject.SetActive(true);
            base.transform.GetChild(0).GetChild(4).GetChild(3).gameObject.SetActive(false);
            MusicController.Instance.BGAudioSource.mute = false;
        }
        IsBG_Music_On = !IsBG_Music_On;
    }

    public void OnEffectClick()
    {
        if (IsEffect_Music_On)
        {
            base.transform.GetChild(0).GetChild(5).GetChild(2).gameObject.SetActive(false);
            base.transform.GetChild(0).GetChild(5).GetChild(3).gameObject.SetActive(true);
            MusicController.Instance.EffectAudioSource.mute = true;
        }
        else
        {
            base.transform.GetChild(0).GetChild(5).GetChild(2).gameObject.SetActive(true);
            base.transform.GetChild(0).GetChild(5).GetChild(3).gameObject.SetActive(false);
            MusicController.Instance.EffectAudioSource.mute = false;
            // Played after unmuting, so the tap sound is heard only when effects come back on.
            MusicController.Instance.PlayMusicEff("btn");
        }
        IsEffect_Music_On = !IsEffect_Music_On;
    }

    public void OnContacsUsClick()
    {
        MusicController.Instance.PlayMusicEff("btn");
        ADMgr.Instance.SendEmail();
    }

    void OnCloseClick()
    {
        if (IsCloseClick) return;
        IsCloseClick = true;
        MusicController.Instance.PlayMusicEff("btn");
        StartCoroutine(HideView());
    }

    IEnumerator HideView()
    {
        BG_Trans.DOScale(Vector3.one * 1.3f, .25f);
        // Waits 0.26 s, just over the 0.25 s tween, so the pop finishes before the shrink and fade
        // start; the dialog hides after the second wait.
        yield return new WaitForSeconds(0.26f);
        BG_Trans.DOScale(Vector3.zero, .25f);
        BG_Image.DOColor(RecoedViewColor, 0.25f);
        yield return new WaitForSeconds(0.26f);
        GameManager._UiPanelManager.HideUI(id);
    }
}
