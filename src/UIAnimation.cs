using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Frame animation on an Image: while isStatr is set it steps through SpriteArray over Duration
/// seconds, then stops, rewinds and invokes OnFinish, so setting isStatr again replays it.
/// </summary>
public class UIAnimation : MonoBehaviour
{
    //动画帧
    public Sprite[] SpriteArray = new Sprite[0];
    //播放时长
    public float Duration = 1f;
    //是否播放
    public bool isStatr;
    //播放完成的回调
    public UnityEvent OnFinish = new UnityEvent();

    private Image _Image;
    private float _Timer;

    void Awake()
    {
        _Image = GetComponent<Image>();
    }

    void Update()
    {
        if (!isStatr)
        {
            return;
        }
        _Timer += Time.deltaTime;
        if (SpriteArray.Length > 0)
        {
            int frame = Mathf.Min(Mathf.FloorToInt(_Timer / Duration * SpriteArray.Length), SpriteArray.Length - 1);
            _Image.overrideSprite = SpriteArray[frame];
        }
        if (_Timer >= Duration)
        {
            isStatr = false;
            _Timer = 0f;
            OnFinish.Invoke();
        }
    }

    /// <summary>
    /// Restarts the animation from its first frame.
    /// </summary>
    public void ResetSpriteArray()
    {
        _Timer = 0f;
        if (SpriteArray.Length > 0)
        {
            _Image.overrideSprite = SpriteArray[0];
        }
    }
}
