/*
 * Starts the login scene's looping background music on a newly created GameObject. The volume is
 * read from the saved MusicVolume preference and defaults to 0.8.
 */
using Common;
using UnityEngine;
public class LoginAudioManager : LoginBaseManager
{
    private static LoginAudioManager _instance;
    public static LoginAudioManager Instance
    {
        get { return _instance; }
    }

    public LoginAudioManager(LoginSceneFacade loginSceneFacade) : base(loginSceneFacade)
    {
        _instance = this;
    }
    public override void OnInit()
    {
        AudioSource musicSource = new GameObject("AudioSource(GameObject)").AddComponent<AudioSource>();
        // Resources.Load returns null if no clip exists at this path under a Resources folder.
        musicSource.clip = Resources.Load<AudioClip>("AudioClips/LoginAudio/GentleRomance");

        //初始化音量
        musicSource.volume = PlayerPrefs.GetFloat("MusicVolume", 0.8f);

        musicSource.loop = true;
        musicSource.Play();
    }
}
