/*
 * Rating dialog where the player lights one to five stars; confirming with four or five marks the
 * player data as shared and opens an external URL. If OnShow gets any non-empty value, the dialog
 * counts as opened from a level-up. In that case every exit (confirm, share or close) also marks
 * it shared and asks the main view to show the level-up dialog after 0.5 s.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Share_Dialog : UIBase
{
    public GameObject[] StarArray;
    int StarCount;
    Image BG_Image;
    Color ViewColor;
    Color RecoedViewColor;
    Transform BG_Trans;
    bool IsOpenByPlayerLevelUp;
    int FirstStarClickCount;
    public override void OnInit()
    {
        var color = GetComponent<Image>().color;
        ViewColor = color;
        RecoedViewColor = new Color(color.r, color.g, color.b, 0);
    }

    public override void OnShow(string value = null)
    {
        if (string.IsNullOrEmpty(value) == true)
        {
            IsOpenByPlayerLevelUp = false;
        }
        else
        {
            IsOpenByPlayerLevelUp = true;
        }

        if (BG_Trans == null)
        {
            BG_Trans = base.transform.GetChild(0);
        }

        if (BG_Image == null)
        {
            BG_Image = GetComponent<Image>();
        }

        BG_Trans.localScale = Vector3.one;
        // The close animation fades the background out, so its colour is put back on every show.
        BG_Image.color = ViewColor;
        StarCount = 0;
        FirstStarClickCount = 0;

        // StarArray is read at indexes 0 to 4, so it needs at least five entries.
        for (int i = 0; i < 5; i++)
        {
            StarArray[i].SetActive(false);
        }
    }

    /// <summary>
    /// Tapping star k lights stars 0 to k and sets StarCount to k+1, while tapping the first star
    /// twice in a row clears them all. So star 0 then star 0 leaves no stars. Star 2 then star 0
    /// leaves one star, because tapping any other star resets the first-star count.
    /// </summary>
    public void OnStarClick(int childIndex)
    {
        if (childIndex == 0)
        {
            FirstStarClickCount += 1;
            StarCount = 1;
        }
        else
        {
            FirstStarClickCount = 0;
        }

        if (FirstStarClickCount == 2)
        {
            for (int i = 0; i < 5; i++)
            {
                StarArray[i].SetActive(false);
            }
            FirstStarClickCount = 0;
            StarCount = 0;
        }
        else
        {
            StarCount = childIndex + 1;
            for (int i = 0; i < 5; i++)
            {
                if (i <= childIndex)
                {
                    StarArray[i].SetActive(true);
                }
                else
                {
                    StarArray[i].SetActive(false);
                }
            }
        }
    }

    public void OnConfirmClick()
    {
        // Only a rating of 4 or 5 sets IsShare here; lower ratings just close unless the level-up
        // path applies.
        if (StarCount > 3)
        {
            GameManager._DataMgr._PlayerData.IsShare = 1;
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.garrorio.Idle.drivein");
        }
        if (IsOpenByPlayerLevelUp == true)
        {
            GameManager._DataMgr._PlayerData.IsShare = 1;
            UI_MainView.Instance.StartCoroutine(UI_MainView.Instance.LaterShowPlayerLevelUpView(0.5f));
        }
        GameManager._UiPanelManager.HideUI(id);
    }

    /// <summary>
    /// Closes at once, without the animation that OnCloseClick uses.
    /// </summary>
    public void OnShareClick()
    {
        ADMgr.Instance.SendEmail();
        if (IsOpenByPlayerLevelUp == true)
        {
            GameManager._DataMgr._PlayerData.IsShare = 1;
            UI_MainView.Instance.StartCoroutine(UI_MainView.Instance.LaterShowPlayerLevelUpView(0.5f));
        }
        GameManager._UiPanelManager.HideUI(id);
    }

    public void OnCloseClick()
    {
        StartCoroutine(HideView());
    }

    IEnumerator HideView()
    {
        BG_Trans.DOScale(Vector3.one * 1.3f, .25f);
        yield return new WaitForSeconds(0.26f);
        BG_Trans.DOScale(Vector3.zero, .25f);
        BG_Image.DOColor(RecoedViewColor, 0.25f);
        yield return new WaitForSeconds(0.26f);
        if (IsOpenByPlayerLevelUp == true)
        {
            GameManager._DataMgr._PlayerData.IsShare = 1;
            UI_MainView.Instance.StartCoroutine(UI_MainView.Instance.LaterShowPlayerLevelUpView(0.5f));
        }
        GameManager._UiPanelManager.HideUI(id);
    }
}
