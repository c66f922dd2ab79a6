using System;
using UnityEngine;

/// <summary>
/// One-shot effect: plays for Duration seconds each time it is activated, then deactivates itself
/// and runs _CallBackAction.
/// </summary>
public class UIAnimationFinal : MonoBehaviour
{
    //播放完成的回调
    public Action _CallBackAction;
    //播放时长
    public float Duration = 0.5f;

    private float _Timer;

    void OnEnable()
    {
        _Timer = 0f;
    }

    void Update()
    {
        _Timer += Time.deltaTime;
        if (_Timer >= Duration)
        {
            gameObject.SetActive(false);
            if (_CallBackAction != null)
            {
                _CallBackAction();
            }
        }
    }
}
