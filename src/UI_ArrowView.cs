/*
 * Dismissable overlay. OnShow caches the first child and the root Image and resets the child's
 * scale; a close click then grows and shrinks the child, fades the background and hides the view.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UI_ArrowView : UIBase {
    private Image BG_Image;
    private Color RecoedViewColor;
    private Transform BG_Trans;
    private bool IsClick;

    public override void OnInit() {
        Color tempColor = base.GetComponent<Image>().color;
        // The fade target is the starting color with alpha 0.
        RecoedViewColor = new Color(tempColor.r, tempColor.g, tempColor.b, 0);
    }
    public override void OnShow(string value = null) {
        if (BG_Trans == null) {
            BG_Trans = transform.GetChild(0);
        }
        if (BG_Image == null) {
            BG_Image = base.GetComponent<Image>();
        }
        IsClick = false;
        BG_Trans.localScale = Vector3.one;
    }
    public void OnCloseClick() {
        // IsClick blocks further clicks during the 0.4 s hide and is reset by OnShow.
        if (IsClick) {
            return;
        }
        IsClick = true;
        MusicController.Instance.PlayMusicEff("btn");
        StartCoroutine(HideView());
    }

    private IEnumerator HideView() {
        BG_Trans.DOScale(Vector3.one * 1.3f, 0.2f);
        yield return new WaitForSeconds(0.2f);
        BG_Trans.DOScale(Vector3.zero, 0.2f);
        BG_Image.DOColor(RecoedViewColor, 0.2f);
        yield return new WaitForSeconds(0.2f);
        GameManager._UiPanelManager.HideUI(base.id);
    }
}
