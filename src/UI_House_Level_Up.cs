/*
 * A confirm panel that ignores clicks for 1.5 seconds after each show. The first click after that
 * calls the house manager's confirm, animates the panel out, runs the pending ShowFoodAction if
 * one is set, and hides the panel. OnHide then clears that action so it does not carry over to a
 * later hide.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_House_Level_Up : UIBase
{
    Color ViewColor;
    Transform BG_Trans;
    private bool IsClick;
    private bool CanHide;

    public override void OnInit()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
        Color _color = base.GetComponent<Image>().color;
        ViewColor = new Color(_color.r, _color.g, _color.b, 0f);
    }

    public override void OnShow(string value = null)
    {
        if (BG_Trans == null)
        {
            BG_Trans = base.transform.GetChild(0);
        }
        CanHide = false;
        IsClick = false;
        BG_Trans.localScale = Vector3.one;
        StartCoroutine(SetCanHide());
    }

    IEnumerator SetCanHide()
    {
        yield return new WaitForSeconds(1.5f);
        CanHide = true;
    }

    void OnClick()
    {
        if (CanHide)
        {
            if (IsClick)
            {
                return;
            }
            IsClick = true;
            MusicController.Instance.PlayMusicEff("btn", 1);
            GameManager._HouseMgr.OnComfirClick();
            // Clearing CanHide as well as setting IsClick blocks any further click while HideView
            // runs.
            CanHide = false;
            StartCoroutine(HideView());
        }
    }

    IEnumerator HideView()
    {
        BG_Trans.DOScale(Vector3.one * 1.3f, 0.25f);
        yield return new WaitForSeconds(0.25f);
        BG_Trans.DOScale(Vector3.zero, 0.25f);
        GetComponent<Image>().DOColor(ViewColor, 0.25f);

        yield return new WaitForSeconds(0.25f);
        // The action runs after the panel has shrunk but before the hide clears it in OnHide.
        if (GParma.Instance.ShowFoodAction != null)
        {
            GParma.Instance.ShowFoodAction();
        }

        GameManager._UiPanelManager.HideUI(id, null);
    }

    public override void OnHide()
    {
        GParma.Instance.ShowFoodAction = null;
    }
}
