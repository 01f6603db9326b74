/*
 * Creates the main scene's decorative canvas effects, namely a trail, drifting petals and a time
 * display, from Resources prefabs. It keeps a reference only to the petal object, whose touch
 * handling can be switched on and off and whose lock state can be read. It also stores whether the
 * floating UI is controlled by the server (0) or the client (1) and persists that choice in
 * PlayerPrefs. The remaining methods forward to the audio and Live2D singletons or send a
 * music-playing request for the current user.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIEffectManager : MainBaseManager
{
    /// <summary>
    /// Assigned in the constructor, so Instance is null until the manager has been constructed.
    /// </summary>
    private static UIEffectManager _instance;
    public static UIEffectManager Instance
    {
        get
        {
            return _instance;
        }
    }

    private GameObject petal;

    /// <summary>
    /// 0  由服务器控制播放
    /// 1  由客户端控制播放
    /// </summary>
    private int floatIsControlling;

    public UIEffectManager(MainSceneFacade rememberQFacade) : base(rememberQFacade)
    {
        _instance = this;
    }

    public override void OnInit()
    {
        // Defaults to 0, meaning server control, when no value has been saved.
        floatIsControlling = PlayerPrefs.GetInt("FloatIsControlling", 0);
        //实例化拖尾
        Object.Instantiate(Resources.Load("Prefabs/UIEffect/Trail"), GameObject.Find("Canvas").transform);
        //实例化漫天飞花
        petal = Object.Instantiate(Resources.Load("Prefabs/UIEffect/Petal"), GameObject.Find("Canvas").transform) as GameObject;
        //实例化时间UI
        Object.Instantiate(Resources.Load("Prefabs/UIEffect/TimeUI"), GameObject.Find("Canvas").transform);
    }

    //不允许使用花瓣射线检测
    public void DisablePetal()
    {
        // The PetalTouchTester script is turned off and Image.raycastTarget is cleared, so the
        // petals neither process touches nor block UI raycasts to the elements behind them.
        petal.GetComponent<PetalTouchTester>().enabled = false;
        petal.GetComponent<Image>().raycastTarget = false;
    }

    //允许使用花瓣射线检测
    public void EnablePetal()
    {
        petal.GetComponent<PetalTouchTester>().enabled = true;
        petal.GetComponent<Image>().raycastTarget = true;
    }

    /// <summary>
    /// 获取开启浮动UI是由客户端还是服务器控制
    /// </summary>
    /// <returns></returns>
    public int GetFloatIsControlling()
    {
        return floatIsControlling;
    }

    /// <summary>
    /// 设置开启浮动UI是由客户端还是服务器控制
    /// </summary>
    /// <returns></returns>
    public void SetFloatIsControlling(int floatIsControlling)
    {
        this.floatIsControlling = floatIsControlling;
        // Stored in PlayerPrefs so OnInit restores the value after a restart.
        PlayerPrefs.SetInt("FloatIsControlling", floatIsControlling);
    }

    public bool GetPetalLockAnim()
    {
        // Requires OnInit to have run, since petal is only assigned there.
        return petal.GetComponent<PetalTouchTester>().GetPetalLockAnim();
    }

    public void PauseResumeMusic()
    {
        MainAudioManager.Instance.PauseResumeMusic();
    }

    public void PlayNextMusic()
    {
        MainAudioManager.Instance.PlayNextMusic();
    }


    public void PlayTapSound()
    {
        MainAudioManager.Instance.PlayTapSound();
    }

    public void StartLookAt()
    {
        Live2DManager.Instance.StartLookAt();
    }

    public void StopLookAt()
    {
        Live2DManager.Instance.StopLookAt();
    }

    /// <summary>
    /// 发送播放状态请求
    /// </summary>
    /// <param name="musicIsPlaying"></param>
    public void SendSetMusicIsPlayingRequest(int musicIsPlaying)
    {
        string userId = UserManager.Instance.GetUser().UserId;
        // The payload has the form userId&value, for example "u1&1".
        RequestManager.Instance.SendSetMusicIsPlayingRequest(string.Format("{0}&{1}", userId, musicIsPlaying));
    }
}
