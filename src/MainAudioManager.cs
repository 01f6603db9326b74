/*
 * Loops one background track at a time from the list in the MusicList text asset, and plays
 * interface sounds through a second source. Both volumes are read from PlayerPrefs on start and
 * written back on every change. OnInit must run before any other method, since it creates both
 * sources and starts the first track. PauseResumeMusic flips the state kept in musicIsPlaying and
 * reports it through UIEffectManager.
 */
using UnityEngine;

/// <summary>
/// Background music from TextAssets/MusicList and the interface sounds, at the volumes kept in
/// PlayerPrefs.
/// </summary>
public class MainAudioManager : MainBaseManager
{
    private static MainAudioManager _instance;
    public static MainAudioManager Instance
    {
        get { return _instance; }
    }

    private AudioSource musicSource;
    private AudioSource soundSource;
    private MusicData musicData = new MusicData();
    private int musicIndex;
    private float musicVolume;
    private float soundVolume;
    //1 播放中，0 暂停
    private int musicIsPlaying;

    public MainAudioManager(MainSceneFacade rememberQFacade) : base(rememberQFacade)
    {
        _instance = this;
    }

    public override void OnInit()
    {
        musicData.ReadXmlContent(Resources.Load<TextAsset>("TextAssets/MusicList").text);
        // 0.8 is used until a volume has been saved; SetMusicVolume and SetSoundVolume write the
        // keys read here.
        musicVolume = PlayerPrefs.GetFloat("MusicVolume", 0.8f);
        soundVolume = PlayerPrefs.GetFloat("SoundVolume", 0.8f);

        musicSource = new GameObject("MusicSource").AddComponent<AudioSource>();
        musicSource.volume = musicVolume;
        // Looping repeats the current clip, so only PlayNextMusic moves to another track.
        musicSource.loop = true;
        soundSource = new GameObject("SoundSource").AddComponent<AudioSource>();
        soundSource.volume = soundVolume;

        musicIndex = 0;
        // Starting at index 0 needs MusicList to hold at least one entry, or the list lookup in
        // PlayMusic throws.
        PlayMusic();
    }

    private void PlayMusic()
    {
        musicSource.clip = Resources.Load<AudioClip>("AudioClips/MainAudio/" + musicData.musicList[musicIndex].Mname);
        musicSource.Play();
        // Choosing a track always counts as playing, so picking the next track while paused leaves
        // the state at 1.
        musicIsPlaying = 1;
    }

    public void PlayNextMusic()
    {
        // Wraps round: with three tracks, index 2 becomes (2 + 1) % 3 = 0, the first track again.
        musicIndex = (musicIndex + 1) % musicData.musicList.Count;
        PlayMusic();
    }

    /// <summary>
    /// Records and sends the new playing state.
    /// </summary>
    public void PauseResumeMusic()
    {
        // The state is flipped before it is sent, so the request carries the new value: pausing
        // sends 0. UnPause resumes from where Pause stopped rather than restarting the clip.
        if (musicIsPlaying == 1)
        {
            musicSource.Pause();
            SetMusicIsPlaying(0);
        }
        else
        {
            musicSource.UnPause();
            SetMusicIsPlaying(1);
        }
        UIEffectManager.Instance.SendSetMusicIsPlayingRequest(musicIsPlaying);
    }

    public void SetMusicIsPlaying(int musicIsPlaying)
    {
        // Only records the flag; the source is neither paused nor resumed, so it can disagree with
        // what is heard.
        this.musicIsPlaying = musicIsPlaying;
    }

    public void StopPlaying()
    {
        musicSource.Stop();
    }

    private void PlaySound(string clipName)
    {
        // The clip is loaded by name on each call; PlayOneShot lets sounds overlap instead of
        // cutting one another off.
        soundSource.PlayOneShot(Resources.Load<AudioClip>("AudioClips/Sound/" + clipName));
    }

    public void PlayTapSound()
    {
        PlaySound("Tap");
    }

    public void PlayStartDragSound()
    {
        PlaySound("StartDrag");
    }

    public void PlayFinishDragSound()
    {
        PlaySound("FinishDrag");
    }

    public void PlayDeleteSlideSound()
    {
        PlaySound("DeleteSlide");
    }

    public void SetMusicVolume(float volume)
    {
        musicVolume = volume;
        musicSource.volume = volume;
        // Field, live source and PlayerPrefs change together, so the next OnInit starts at this
        // volume; nothing is sent to the server here.
        PlayerPrefs.SetFloat("MusicVolume", volume);
    }

    public float GetMusicVolume()
    {
        return musicVolume;
    }

    public void SetSoundVolume(float volume)
    {
        soundVolume = volume;
        soundSource.volume = volume;
        PlayerPrefs.SetFloat("SoundVolume", volume);
    }

    public float GetSoundVolume()
    {
        return soundVolume;
    }
}
