/*
 * Plays a Spine cheer animation with a randomly chosen skin, then hides itself after a delay taken
 * from the skeleton data.
 */
using System.Collections;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class UI_Cheer : UIBase
{
    public SkeletonGraphic _SkeletonGraphic;
    public override void OnShow(string value = null)
    {
        int skinIndex = UnityEngine.Random.Range(0, _SkeletonGraphic.Skeleton.Data.Skins.Items.Length);
        _SkeletonGraphic.initialSkinName = _SkeletonGraphic.Skeleton.Data.Skins.Items[skinIndex].Name;
        _SkeletonGraphic.AnimationState.SetAnimation(0, "good", true);
        // The delay is the duration of the first animation in the skeleton data, not a duration
        // looked up by the name "good".
        StartCoroutine(LateHide(_SkeletonGraphic.Skeleton.Data.Animations.Items[0].Duration));

        _SkeletonGraphic.Initialize(true);
    }
    IEnumerator LateHide(float timer)
    {
        yield return new WaitForSeconds(timer);
        GameManager._UiPanelManager.HideUI(this.id);
    }
    public override void OnHide()
    {
        // Stopping coroutines cancels a pending LateHide, so a timer from an earlier showing
        // cannot close a later one.
        StopAllCoroutines();
    }

}
