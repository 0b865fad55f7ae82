/*
 * Plays looping background music and one-shot effects through two AudioSources that Awake adds to
 * this object, loading clips from Resources under "Sounds". A single PlayerPrefs flag,
 * "EFFECT_ISOPEN", which defaults to 1, controls both music and effects. SetEffect writes that
 * flag and then starts or stops the music to match.
 */
using UnityEngine;

public class Sound : Singleton<Sound>
{
    private AudioSource m_bgSound;
    private AudioSource m_effectSound;

    private string ResourceDir = "Sounds";


    protected override void Awake()
    {
        // Runs first so that Sound.Instance is set before the audio sources exist.
        base.Awake();
        GameCenterManager.GetInstance().Start();
        m_bgSound = this.gameObject.AddComponent<AudioSource>();
        m_bgSound.playOnAwake = false;
        m_bgSound.loop = true;

        m_effectSound = this.gameObject.AddComponent<AudioSource>();
    }

    //背景音乐音量
    public float BgVolume
    {
        get
        {
            return m_bgSound.volume;
        }
        set
        {
            m_bgSound.volume = value;
        }
    }

    //游戏音乐音量
    public float EffectVolume
    {
        get
        {
            return m_effectSound.volume;
        }
        set
        {
            m_effectSound.volume = value;
        }
    }

    public void PlayBg(string audioName)
    {
        // Compares by clip name, so asking for the track already loaded neither reloads it nor
        // restarts it.
        string currentName = m_bgSound.clip == null ? string.Empty : m_bgSound.clip.name;
        if (currentName != audioName)
        {
            string fileName = string.IsNullOrEmpty(ResourceDir) ? string.Empty : ResourceDir + "/" + audioName;
            AudioClip audioClip = Resources.Load<AudioClip>(fileName);
            if (audioClip != null)
            {
                m_bgSound.clip = audioClip;
                if (PlayerPrefs.GetInt("EFFECT_ISOPEN", 1) == 1)
                {
                    m_bgSound.Play();
                }
                else
                {
                    // With sound off the clip is dropped, so the name check above lets a later
                    // call load and play it again.
                    m_bgSound.clip = null;
                }

            }
        }
    }

    public void StopBg()
    {
        m_bgSound.Stop();
        m_bgSound.clip = null;
    }

    public void PlayEffect(string audioName)
    {
        string fileName = string.IsNullOrEmpty(ResourceDir) ? string.Empty : ResourceDir + "/" + audioName;
        AudioClip clip = Resources.Load<AudioClip>(fileName);
        if (PlayerPrefs.GetInt("EFFECT_ISOPEN", 1) == 1)
        {
            m_effectSound.PlayOneShot(clip);
        }

    }
    //背景音乐开关
    public void SetEffect(int tag)
    {
        // Only 1 counts as on in PlayBg and PlayEffect. Any other nonzero tag is stored and still
        // calls PlayBg, which then plays nothing.
        PlayerPrefs.SetInt("EFFECT_ISOPEN", tag);
        if (tag == 0)//关闭
        {
            StopBg();
        }
        else
        {
            PlayBg("bg_music");
        }
    }
}
