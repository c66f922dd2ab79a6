/*
 * Animates a pooled floating money label. HideMoney stores the shadow and outline and starts a
 * coroutine that drifts the label up for 2 seconds. After 1.7 seconds the coroutine fades the text
 * colour and tweens a shared alpha to 0 over 0.7 seconds, and Update copies that alpha onto both
 * effects each frame. One second later the label goes back to the pool.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AutoDestoryMoneyText : MonoBehaviour {
    private Shadow shadow;
    private Outline outline;
    private bool IsStartChange;
    private float fadeAlpha;

    public void HideMoney(Text moneyText,Color textColor,Shadow _shadow,Outline _outline)
    {
        // Cleared first because labels are reused: if it stayed true, Update would copy the
        // previous run's faded alpha onto the new shadow and outline.
        IsStartChange = false;
        shadow = _shadow;
        outline = _outline;
        StartCoroutine(HideMoneyText(moneyText, textColor, _shadow, _outline));
    }

    public IEnumerator HideMoneyText(Text _moneyText,Color textColor, Shadow shadow,Outline outline)
    {
        transform.DOLocalMove(transform.localPosition + new Vector3(-0.25f, 2.5f, -0.5f), 2).SetEase(Ease.Linear);
        yield return new WaitForSeconds(1.7f);
        _moneyText.DOColor(textColor, 0.7f).SetEase(Ease.Linear);
      
        fadeAlpha = shadow.effectColor.a;
        // The tween drives a plain float, so Update can apply one alpha to both the shadow and the
        // outline.
        DOTween.To(() => fadeAlpha, x => fadeAlpha = x, 0, 0.7f);
        IsStartChange = true;
        yield return new WaitForSeconds(1);
        SpawnMgr._SpawnPool.Despawn(transform);
    }

    void Update()
    {
        if (IsStartChange)
        {
            shadow.effectColor = new Color(shadow.effectColor.r, shadow.effectColor.g, shadow.effectColor.b, fadeAlpha);
            this.outline.effectColor = new Color(this.outline.effectColor.r, this.outline.effectColor.g, this.outline.effectColor.b, fadeAlpha);
        }
    }
}
