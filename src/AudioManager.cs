/*
 * Owns the game's audio: one source for one-shot effects and three music sources for the garden
 * theme, the minigame and the party theme. Init instantiates the music prefab under the single
 * instance and takes its sources by position. FirstInit then wraps each music source in a fade
 * tween. The tween's forward start plays the source and starts a loop coroutine, and its backward
 * start stops that coroutine. AudioOn and MusicOn are loaded from PlayerPrefs, written back by the
 * switch methods, and gate PlayClip, the fade-ins and the loop.
 */
using System.Collections;
using UnityEngine;

public class AudioManager : Regist
{
    #region 静态成员

    public static AudioManager Instance;
    
    /// <summary>
    /// Both default to on; LoadPrefs replaces them with the stored values.
    /// </summary>
    public static bool AudioOn = true;
    public static bool MusicOn = true;

    /// <summary>
    /// Handles of the loop coroutines. Null means no loop runs for that source, which keeps a
    /// second fade-in from starting a duplicate loop.
    /// </summary>
    public static Coroutine CoroThemeMusic = null;
    public static Coroutine CoroMiniGameMusic = null;
    public static Coroutine CoroPartyThemeMusic = null;

    public static AudioSource ClipAudioSource = null;
	public static AudioSource MinigameAudio = null;
    public static AudioSource GardenThemeAudio = null;
    public static AudioSource PartyThemeAudio = null;
    
	public static bool Initd;
	
    #endregion

    #region 成员

    /// <summary>
    /// Seconds the loop waits after a track has stopped before playing it again.
    /// </summary>
    private float LoopDelay = 1.5f;
    #endregion

    #region 函数
    public override bool InitAtOnce()
    {
        // When the base reports true, this returns at once and Instance stays unset.
        if (base.InitAtOnce()) { return true; }
        Instance = this;
        return false;
    }

    public override void FirstInit()
    {
        #region 背景音乐

        TweenAudio tweenAudio;
        // The static sources are read at this point, so Init must already have filled them.
        tweenAudio = ExtensionAnim.CreateTweenAudio(MinigameAudio, 1, 2,
            curve: Curve.EaseOutQuad);
        tweenAudio.OnForwardStart += () =>
        {
            if (MusicOn)
            {
                MinigameAudio.Play();
            }
            if (CoroMiniGameMusic == null)
            {
                CoroMiniGameMusic = StartCoroutine(LoopPlayback(MinigameAudio));
            }
        };
        tweenAudio.OnBackwardStart += () =>
        {
            if (CoroMiniGameMusic != null)
            {
                // The loop is stopped whether or not music is on, so it cannot replay the music
                // outside the minigame. The next fade-in starts it again; it waits while music is off.
                StopCoroutine(CoroMiniGameMusic);
                CoroMiniGameMusic = null;
            }
        };

        tweenAudio = ExtensionAnim.CreateTweenAudio(GardenThemeAudio, 1, 2,
            curve: Curve.EaseOutQuad);
        tweenAudio.OnForwardStart += () =>
        {
            if (MusicOn)
            {
                GardenThemeAudio.Play();
            }
            if (CoroThemeMusic == null)
            {
                CoroThemeMusic = StartCoroutine(LoopPlayback(GardenThemeAudio));
            }
        };
        tweenAudio.OnBackwardStart += () =>
        {
            if (CoroThemeMusic != null)
            {
                StopCoroutine(CoroThemeMusic);
                CoroThemeMusic = null;
            }
        };

        tweenAudio = ExtensionAnim.CreateTweenAudio(PartyThemeAudio, 1, 2,
            curve: Curve.EaseOutQuad);
        tweenAudio.OnForwardStart += () =>
        {
            if (MusicOn)
            {
                PartyThemeAudio.Play();
            }
            if (CoroPartyThemeMusic == null)
            {
                CoroPartyThemeMusic = StartCoroutine(LoopPlayback(PartyThemeAudio));
            }
        };
        tweenAudio.OnBackwardStart += () =>
        {
            if (CoroPartyThemeMusic != null)
            {
                StopCoroutine(CoroPartyThemeMusic);
                CoroPartyThemeMusic = null;
            }
        };
        #endregion

        #region 检查静音

        // Brings the on/off icons in line with the values loaded before this runs.
        if (!MusicOn)
        {
            ResourceManager.SetActive(CanvasLabel.L_MusicOn, false);
            ResourceManager.SetActive(CanvasLabel.L_MusicOff, true);
        }

        if (!AudioOn)
        {
            ResourceManager.SetActive(CanvasLabel.L_AudioOn, false);
            ResourceManager.SetActive(CanvasLabel.L_AudioOff, true);
        }

        #endregion
    }

    public static void Init()
    {
	    // Guard so that the music prefab is instantiated only once.
	    if (Initd)
	    {
		    return;
	    }

	    Initd = true;
        ResourceManager.Get(ResourceLabel.Music, Folder.Audio, true, Instance.transform, true, ObjType.Music);
        AudioSource[] sources = ResourceManager.Gets<AudioSource>(ResourceLabel.Music, true);
        // Sources are taken by index in the array Gets returns: 0 garden theme, 1 minigame, 2
        // effects, 3 party theme. Changing that order changes which track plays where.
        ClipAudioSource = sources[2];
        MinigameAudio = sources[1];
        GardenThemeAudio = sources[0];
        PartyThemeAudio = sources[3];
    }
    
    public static void LoadPrefs()
    {
        // A stored 0 turns the sound off; when nothing is stored, the default of 1 is used.
        AudioOn = PlayerPrefs.GetInt(Lib.AudioPrefs, 1).ToBool();
        MusicOn = PlayerPrefs.GetInt(Lib.MusicPrefs, 1).ToBool();
    }

    public static void SetLogoVolume()
    {
        // The logo's source is muted if either effects or music are off.
        if(!AudioOn || !MusicOn) {
            GameObject.Find(ResourceLabel.LOGO0005).GetComponent<AudioSource>().volume = 0;
        }
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="clipName"></param>
    public static void PlayClip(string clipName)
    {
        if (AudioOn)
        {
            // When effects are off, nothing is loaded or played.
            AudioClip clip = ResourceManager.Load<AudioClip>(clipName, Folder.Audio, ObjType.Null);
            ClipAudioSource.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// 音乐开关
    /// </summary>
    public void MusicSwitch()
    {
        if (MusicOn)
        {
            MusicOn = false;
            ResourceManager.SetActive(CanvasLabel.L_MusicOn, false);
            ResourceManager.SetActive(CanvasLabel.L_MusicOff, true);
            // Pausing keeps each track's position, so switching music back on resumes it.
            MinigameAudio.Pause();
            GardenThemeAudio.Pause();
            PartyThemeAudio.Pause();
            PlayerPrefs.SetInt(Lib.MusicPrefs, 0);
        }
        else
        {
            MusicOn = true;
            ResourceManager.SetActive(CanvasLabel.L_MusicOn, true);
            ResourceManager.SetActive(CanvasLabel.L_MusicOff, false);
            MinigameAudio.UnPause();
            PartyThemeAudio.UnPause();
            // The garden theme resumes only if it had already started. A source that never played
            // is started through its fade-in tween instead, which also starts its loop.
            if (GardenThemeAudio.isPlaying || GardenThemeAudio.time > 0f)
            {
                GardenThemeAudio.UnPause();
            }
            else
            {
                ExtensionAnim.TweenReForAudio(GardenThemeAudio);
            }
            PlayerPrefs.SetInt(Lib.MusicPrefs, 1);
        }
    }
    
    /// <summary>
    /// 音效开关
    /// </summary>
    public void AudioSwitch() {
        if (AudioOn)
        {
            AudioOn = false;
            ResourceManager.SetActive(CanvasLabel.L_AudioOn, false);
            ResourceManager.SetActive(CanvasLabel.L_AudioOff, true);
            PlayerPrefs.SetInt(Lib.AudioPrefs, 0);
        }
        else
        {
            AudioOn = true;
            ResourceManager.SetActive(CanvasLabel.L_AudioOn, true);
            ResourceManager.SetActive(CanvasLabel.L_AudioOff, false);
            PlayerPrefs.SetInt(Lib.AudioPrefs, 1);
        }
    }
    
    /// <summary>
    /// Runs until a backward fade stops it. It checks once per frame, and only when the app is in
    /// the foreground, the source is enabled, not playing and music is on does it wait LoopDelay
    /// and restart the track.
    /// </summary>
    public IEnumerator LoopPlayback(AudioSource audioSource)
    {
        while (true)
        {
            yield return null;
            if (Manager.InBackground) { continue; }
            if (!audioSource.enabled) { continue; }
            if (audioSource.isPlaying) { continue; }
            if (!MusicOn) { continue; }

            yield return new WaitForSeconds(LoopDelay);
            audioSource.Play();
        }
    }

    #endregion
}
