/*
 * Plays looping background music on the main camera's AudioSource and one-shot effect clips, with
 * a saved on/off setting and optional per-clip rate limits. Awake publishes the instance and takes
 * the AudioSource. Start creates the limit list and reapplies the setting, so AddClipPlaySpacing
 * works only after Start. PlayEffectSound sends a clip either through its limit entry, which
 * Update reopens once the spacing has passed, or straight to PlayClipAtPoint.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;

public class AudioManagerBall : MonoBehaviour {

    private static AudioManagerBall _instance;
    /// <summary>
    /// Set only in Awake with no lookup fallback, so it is null before any Awake and refers to the
    /// last instance to wake.
    /// </summary>
    public static AudioManagerBall Instance
    {
        get
        {
            return _instance;
        }
    }
    void Awake()
    {
        _instance = this;
        // While isMuted, DoMute pauses and PlayEffectSound skips. Awake
        // reads the saved value inverted, and Start's SwitchMuteState flips it back. After Start,
        // saved 0 means on and 1 means off.
        isMuted=  PlayerPrefs.GetInt("isPlayMusic", 0) != 0 ? false : true;
        // Needs a camera tagged MainCamera that has an AudioSource when Awake runs; otherwise this
        // line or the next throws.
        bgmAudioSource = Camera.main.GetComponent<AudioSource>();
        bgmAudioSource.loop = true;
        DoMute();
    }

#region ifMuteMusic

    private bool isMuted;
    public bool IsMute
    {
        get
        {
            return isMuted;
        }
    }
    [HideInInspector]
    public bool isMuteBgm;
    public AudioSource bgmAudioSource;

   
    public AudioClip bossBgm;
    public AudioClip mainBgm;
    public AudioClip shopBgm;

    public AudioClip bombClip;

    public AudioClip FuseClip;

    [HideInInspector]
    public int ifMute;

    private bool isPlayHit=true;
    private int HitClipIndex;
    /// <summary>
    /// Flips HitClipIndex between 0 and 1 and sets isPlayHit back to true; any other index value is
    /// left unchanged.
    /// </summary>
    void ChangeisPlayHit() {

        if (HitClipIndex == 0) {
            HitClipIndex = 1;
        }
        else if (HitClipIndex == 1)
        {
            HitClipIndex = 0;
        }
        isPlayHit = true;
       
    }


    // Use this for initialization
     void Start () {
        FuseClip=Resources.Load <AudioClip>("AudioClips/Fuse");
        clipTimePlayArr = new List<VoiceLimitation>();
        // With a saved 0, Awake left isMuted true. Passing true here makes it false, saves 0 again
        // and starts the music.
        SwitchMuteState(isMuted);
    }
	
	// Update is called once per frame
	void Update () {
        if (clipTimePlayArr == null)
            return;

		// Reopens each blocked entry once more than SpacingTime seconds have passed since its
		// Time, then restarts the window from now. With spacing 0.2 and a reopen at 5.0, a play at
		// 5.05 blocks the clip until the first frame after 5.2.
		for (int i = 0; i < clipTimePlayArr.Count; i++)
        {
            if (!clipTimePlayArr[i].IfPlay)
            {
                if (Time.time - clipTimePlayArr[i].Time > clipTimePlayArr[i].SpacingTime)
                {
                    clipTimePlayArr[i].Time = Time.time;
                    clipTimePlayArr[i].IfPlay = true;
                }
            }
        }
	}

    public void SwitchMuteState(bool isOn)
    {
        isMuted = !isOn;
        PlayerPrefs.SetInt("isPlayMusic", isOn ? 0 : 1);
        DoMute();
    }
    void DoMute()
    {
        if (isMuted)
        {
            bgmAudioSource.Pause();
        }
        else
        {
            bgmAudioSource.Play();
        }
    }

    public void PlayEffectSound(AudioClip clip)
    {
        if (!isMuted)
        {
            if (Application.platform != RuntimePlatform.IPhonePlayer)
            {
                playEffectHandler(clip);
            }
        }
    }
   
 
    void playEffectHandler(AudioClip clip)
    {
       
        // clipTimePlayArr is null until Start, so clips played earlier bypass the limits.
        if (clipTimePlayArr != null && clipTimePlayArr.FindIndex(x => x.Clip == clip) >= 0)//在播放限制列表里，每次播放要重新设值
       {
           LimitedPlay(clip, clipTimePlayArr.FindIndex(x => x.Clip == clip));
       }
        else
        {
            // The game camera is placed at this point by ResetCamera in VictoryFall.
            AudioSource.PlayClipAtPoint(clip, new Vector3(0, -5.6f, 45.6f));
        }

    }
    public void ChangeBgm(AudioClip bgm, bool bgmIsMute = true,float volume=1f)
    {
        // While sound is off the whole call is ignored, isMuteBgm included. A later DoMute resumes
        // whatever clip, volume and mute flag the source already has.
        if (!isMuted)
        {
            isMuteBgm = bgmIsMute;
            if (!isMuteBgm)
            {
                if (bgmAudioSource.clip != bgm)
                {
                    bgmAudioSource.clip = bgm;
                }
                bgmAudioSource.mute = false;
                bgmAudioSource.loop = true;
                bgmAudioSource.volume = volume;
                bgmAudioSource.Play();
            }
            else
            {
                bgmAudioSource.Stop();
                bgmAudioSource.loop = false;
                bgmAudioSource.volume = 0;
                bgmAudioSource.mute = true;
            }
        }
    }
    #endregion

#region 限制音效相关
    /// <summary>
    /// One rate-limited clip: IfPlay false blocks it, and Time records when Update last reopened
    /// it, not when it last played.
    /// </summary>
    public class VoiceLimitation
    {
        public AudioClip Clip { get; set; }
        public float SpacingTime { get; set; }
        public float Time { get; set; }
        public bool IfPlay { get; set; }
    }


    void LimitedPlay(AudioClip clip, int index)
    {
        if (clipTimePlayArr[index].IfPlay)//能播
        {
            clipTimePlayArr[index].IfPlay = false;
         
            AudioSource.PlayClipAtPoint(clip, new Vector3(0, 0, -10));
        }
    }
    public void AddClipPlaySpacing(AudioClip clip, float time)
    {
        // Duplicates are ignored, so the first spacing set for a clip is kept. Time 0 and IfPlay
        // true let the first play through at once.
        if (clipTimePlayArr.FindIndex(x => x.Clip == clip) < 0)//不存在的
        {
            VoiceLimitation _voiceLimitation = new VoiceLimitation();
            _voiceLimitation.Clip = clip;
            _voiceLimitation.SpacingTime = time;
            _voiceLimitation.Time = 0;
            _voiceLimitation.IfPlay = true;
            clipTimePlayArr.Add(_voiceLimitation);
        }
    }

    private List<VoiceLimitation> clipTimePlayArr;
#endregion

}
