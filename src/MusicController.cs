using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Background music and sound effects, on two AudioSources that the settings dialog mutes
/// separately.
/// </summary>
public class MusicController : MonoBehaviour
{
    public static MusicController Instance;

    //背景音乐
    public AudioSource BGAudioSource;
    //音效
    public AudioSource EffectAudioSource;

    //已经加载的音效
    private Dictionary<string, AudioClip> _ClipDic = new Dictionary<string, AudioClip>();

    void Awake()
    {
        Instance = this;
        if (BGAudioSource == null)
        {
            BGAudioSource = gameObject.AddComponent<AudioSource>();
        }
        if (EffectAudioSource == null)
        {
            EffectAudioSource = gameObject.AddComponent<AudioSource>();
        }
    }

    void Start()
    {
        BGAudioSource.clip = Resources.Load<AudioClip>("Sound/bg");
        BGAudioSource.loop = true;
        BGAudioSource.Play();
    }

    /// <summary>
    /// Plays the effect Sound/name once on source, or on EffectAudioSource when source is null.
    /// </summary>
    public void PlayMusicEff(string name, float volume = 1f, AudioSource source = null)
    {
        AudioClip clip;
        if (!_ClipDic.TryGetValue(name, out clip))
        {
            clip = Resources.Load<AudioClip>("Sound/" + name);
            _ClipDic.Add(name, clip);
        }
        if (source == null)
        {
            source = EffectAudioSource;
        }
        source.PlayOneShot(clip, volume);
    }
}
