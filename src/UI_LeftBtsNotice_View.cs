/*
 * A notice panel that can be closed by a background tap once 1.2 seconds have passed since it was
 * shown. Update counts the timer down and unlocks closing. A tap then relocks it and runs
 * HideView, which scales the panel up and then to zero while fading the background, and finally
 * hides the panel by its id.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class UI_LeftBtsNotice_View : UIBase
{
    int Index;
    private UnityEngine.UI.Image BG_Image;
    private Color RecoedViewColor;
    private Transform BG_Trans;
    private bool CanClose;
    private float Hidetime = 1.2f;

    public override void OnInit()
    {
        Color _color = base.GetComponent<UnityEngine.UI.Image>().color;
        RecoedViewColor = new Color(_color.r, _color.g, _color.b, 0f);
    }

    public override void OnShow(string value)
    {
        if (BG_Trans == null)
        {
            BG_Trans = base.transform.GetChild(0);
        }
        if (BG_Image == null)
        {
            BG_Image = base.GetComponent<UnityEngine.UI.Image>();
        }
        BG_Trans.localScale = Vector3.one;
        // value must be an integer string, or int.Parse throws.
        Index = int.Parse(value);
        Hidetime = 1.2f;
        CanClose = false;
    }

    private void Update()
    {
        Hidetime -= Time.deltaTime;
        if (Hidetime < 0)
        {
            CanClose = true;
        }
    }

    public void OnBgClickToClose()
    {
        // The click sound plays even on taps that arrive before closing is unlocked.
        MusicController.Instance.PlayMusicEff("btn", 1);
        if (CanClose)
        {
            // Locked again while it closes, as on a new show.
            Hidetime = 1.2f;
            CanClose = false;
            StartCoroutine(HideView());
        }
    }

    IEnumerator HideView()
    {
        BG_Trans.DOScale(Vector3.one * 1.3f, 0.2f);
        yield return new WaitForSeconds(0.21f);
        BG_Trans.DOScale(Vector3.zero, 0.2f);
        BG_Image.DOColor(RecoedViewColor, 0.2f);
        yield return new WaitForSeconds(0.2f);
        GameManager._UiPanelManager.HideUI(id, null);
    }
}
