/*
 * Runs the settings panel. OnEnter caches the five section transforms, fills the sliders and
 * toggles from values stored in MainPanelManager, and plays a 0.3 second fade-in. Start connects
 * each control to a handler that passes the new value on to MainPanelManager. OnExit and OnPause
 * fade everything out and then deactivate the object, and OnResume fades it back in. The reset
 * button and the two masks are enabled only when the fade-in finishes, and each animation kills
 * the other's pending background tween so their completion callbacks cannot overlap.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SettingPanel : BasePanel
{
    // 设置界面组件
    Transform tsfmMusic, tsfmSound, tsfmOrder, tsfmFloat, tsfmReset;

    // 初始化
    private void Start()
    {
        // The lookups below use the transforms cached in OnEnter, so OnEnter must have run before
        // Start. The listeners added here stay attached, so each later OnEnter or ResetSetting
        // that changes these controls also runs their handlers.
        Awake();

        // 注册相关监听
        tsfmMusic.Find("Slider").GetComponent<Slider>().onValueChanged.AddListener((value) => { SetMusicVolume(value); });
        tsfmSound.Find("Slider").GetComponent<Slider>().onValueChanged.AddListener((value) => { SetSoundVolume(value); });
        // Each toggle handler acts only when its toggle turns on. A switch within a pair therefore
        // does its work once, in the handler of the toggle that became on.
        tsfmOrder.Find("InOrder").GetComponent<Toggle>().onValueChanged.AddListener((isOn) => { ChooseInOrder(isOn); });
        tsfmOrder.Find("Random").GetComponent<Toggle>().onValueChanged.AddListener((isOn) => { ChooseRandom(isOn); });
        tsfmFloat.Find("ControlMusic").GetComponent<Toggle>().onValueChanged.AddListener((isOn) => { ChooseControlMusic(isOn); });
        tsfmFloat.Find("Decorate").GetComponent<Toggle>().onValueChanged.AddListener((isOn) => { ChooseDecorate(isOn); });
        tsfmReset.Find("Image").GetComponent<Button>().onClick.AddListener(ResetSetting);
    }

    // 进入时执行的动作
    public override void OnEnter()
    {
        base.OnEnter();
        
        // 获取组件
        tsfmMusic = transform.Find("Content/Music");
        // Each path is relative to this panel. If a child is missing, Find returns null and the
        // GetComponent calls that follow throw.
        tsfmSound = transform.Find("Content/Sound");
        tsfmOrder = transform.Find("Content/Order");
        tsfmFloat = transform.Find("Content/Float");
        tsfmReset = transform.Find("Content/Reset");

        // 根据本地数据初始化相关组件
        tsfmMusic.Find("Slider").GetComponent<Slider>().value = MainPanelManager.Instance.GetMusicVolume();
        tsfmSound.Find("Slider").GetComponent<Slider>().value = MainPanelManager.Instance.GetSoundVolume();
        // The stored mode is an int. 1 selects InOrder, and any other value, such as 0, selects
        // Random. Only the chosen toggle is switched on here; the other toggle is not touched.
        if (MainPanelManager.Instance.GetDialogueInOrder() == 1)
        {
            tsfmOrder.Find("InOrder").GetComponent<Toggle>().isOn = true;
        }
        else
        {
            tsfmOrder.Find("Random").GetComponent<Toggle>().isOn = true;
        }
        // Same rule as above: 1 selects ControlMusic, and any other value selects Decorate.
        if (MainPanelManager.Instance.GetFloatIsControlling() == 1)
        {
            tsfmFloat.Find("ControlMusic").GetComponent<Toggle>().isOn = true;
        }
        else
        {
            tsfmFloat.Find("Decorate").GetComponent<Toggle>().isOn = true;
        }

        // 启动进入动画
        EnterAnimation();
    }

    // 退出时执行的动作
    public override void OnExit()
    {
        // Exit and pause share the fade-out, which ends with the panel deactivated after 0.3
        // seconds.
        HideAnimation();
    }

    // 暂停时执行的动作
    public override void OnPause()
    {
        HideAnimation();
    }

    // 继续时执行的动作
    public override void OnResume()
    {
        // The replay reuses the transforms cached by the last OnEnter. The controls are not
        // reloaded from stored data.
        EnterAnimation();
    }

    // 进入动画
    private void EnterAnimation()
    {
        // The object is activated first so the tweens below run on an active hierarchy. A hide
        // fade still running is killed, so its completion cannot deactivate the panel.
        GetComponent<Image>().DOKill();
        gameObject.SetActive(true);

        // Each element is first set to alpha 0 so that its fade starts from invisible. The RGB
        // parts are the resting colours, for example 50/255 grey for the toggle labels.
        tsfmMusic.GetComponent<Text>().color = new Color(0, 0, 0, 0);
        tsfmMusic.Find("Slider/Background").GetComponent<Image>().color = new Color(1, 1, 1, 0);
        tsfmMusic.Find("Slider/Fill Area/Fill").GetComponent<Image>().color = new Color(1, 1, 1, 0);
        tsfmMusic.Find("Slider/Handle Slide Area/Handle").GetComponent<Image>().color = new Color(1, 1, 1, 0);

        tsfmSound.GetComponent<Text>().color = new Color(0, 0, 0, 0);
        tsfmSound.Find("Slider/Background").GetComponent<Image>().color = new Color(1, 1, 1, 0);
        tsfmSound.Find("Slider/Fill Area/Fill").GetComponent<Image>().color = new Color(1, 1, 1, 0);
        tsfmSound.Find("Slider/Handle Slide Area/Handle").GetComponent<Image>().color = new Color(1, 1, 1, 0);

        tsfmOrder.GetComponent<Text>().color = new Color(0, 0, 0, 0);
        tsfmOrder.Find("InOrder/Label").GetComponent<Text>().color = new Color(50.0f / 255, 50.0f / 255, 50.0f / 255, 0);
        // Toggle backgrounds are set straight to alpha 200/255 rather than 0. Their later fade
        // targets the same 200/255, so they show at full strength from the first frame.
        tsfmOrder.Find("InOrder/Background").GetComponent<Image>().color = new Color(221.0f / 255, 221.0f / 255, 218.0f / 255, 200.0f / 255);
        tsfmOrder.Find("InOrder/Background/Checkmark").GetComponent<Image>().color = new Color(255.0f / 255, 255.0f / 255, 255.0f / 255, 0);
        tsfmOrder.Find("Random/Label").GetComponent<Text>().color = new Color(50.0f / 255, 50.0f / 255, 50.0f / 255, 0);
        tsfmOrder.Find("Random/Background").GetComponent<Image>().color = new Color(221.0f / 255, 221.0f / 255, 218.0f / 255, 200.0f / 255);
        tsfmOrder.Find("Random/Background/Checkmark").GetComponent<Image>().color = new Color(255.0f / 255, 255.0f / 255, 255.0f / 255, 0);

        tsfmFloat.GetComponent<Text>().color = new Color(0, 0, 0, 0);
        tsfmFloat.Find("ControlMusic/Label").GetComponent<Text>().color = new Color(50.0f / 255, 50.0f / 255, 50.0f / 255, 0);
        tsfmFloat.Find("ControlMusic/Background").GetComponent<Image>().color = new Color(221.0f / 255, 221.0f / 255, 218.0f / 255, 200.0f / 255);
        tsfmFloat.Find("ControlMusic/Background/Checkmark").GetComponent<Image>().color = new Color(255.0f / 255, 255.0f / 255, 255.0f / 255, 0);
        tsfmFloat.Find("Decorate/Label").GetComponent<Text>().color = new Color(50.0f / 255, 50.0f / 255, 50.0f / 255, 0);
        tsfmFloat.Find("Decorate/Background").GetComponent<Image>().color = new Color(221.0f / 255, 221.0f / 255, 218.0f / 255, 200.0f / 255);
        tsfmFloat.Find("Decorate/Background/Checkmark").GetComponent<Image>().color = new Color(255.0f / 255, 255.0f / 255, 255.0f / 255, 0);

        tsfmReset.Find("Text").GetComponent<Text>().color = new Color(0, 0, 0, 0);
        tsfmReset.Find("Image").GetComponent<Image>().color = new Color(211.0f / 255, 241.0f / 255, 205.0f / 255, 200.0f / 255);
        // The reset button stays disabled until the background fade completes, so it cannot be
        // pressed mid-animation.
        tsfmReset.Find("Image").GetComponent<Button>().enabled = false;

        // The panel background starts transparent. Its fade to 100/255 below is the tween that
        // carries the completion callback.
        GetComponent<Image>().color = new Color(245.0f / 255, 245.0f / 255, 245.0f / 255, 0);
        transform.Find("Mask/Mask1").GetComponent<Image>().enabled = false;
        transform.Find("Mask/Mask2").GetComponent<Image>().enabled = false;

        // All fades take 0.3 seconds and start together. Only the background tween further down
        // has an OnComplete.
        tsfmMusic.GetComponent<Text>().DOFade(1, 0.3f);
        tsfmMusic.Find("Slider/Background").GetComponent<Image>().DOFade(1, 0.3f);
        tsfmMusic.Find("Slider/Fill Area/Fill").GetComponent<Image>().DOFade(1, 0.3f);
        tsfmMusic.Find("Slider/Handle Slide Area/Handle").GetComponent<Image>().DOFade(1, 0.3f);

        tsfmSound.GetComponent<Text>().DOFade(1, 0.3f);
        tsfmSound.Find("Slider/Background").GetComponent<Image>().DOFade(1, 0.3f);
        tsfmSound.Find("Slider/Fill Area/Fill").GetComponent<Image>().DOFade(1, 0.3f);
        tsfmSound.Find("Slider/Handle Slide Area/Handle").GetComponent<Image>().DOFade(1, 0.3f);

        tsfmOrder.GetComponent<Text>().DOFade(1, 0.3f);
        tsfmOrder.Find("InOrder/Label").GetComponent<Text>().DOFade(1, 0.3f);
        tsfmOrder.Find("InOrder/Background").GetComponent<Image>().DOFade(200.0f / 255, 0.3f);
        tsfmOrder.Find("InOrder/Background/Checkmark").GetComponent<Image>().DOFade(1, 0.3f);
        tsfmOrder.Find("Random/Label").GetComponent<Text>().DOFade(1, 0.3f);
        tsfmOrder.Find("Random/Background").GetComponent<Image>().DOFade(200.0f / 255, 0.3f);
        tsfmOrder.Find("Random/Background/Checkmark").GetComponent<Image>().DOFade(1, 0.3f);

        tsfmFloat.GetComponent<Text>().DOFade(1, 0.3f);
        tsfmFloat.Find("ControlMusic/Label").GetComponent<Text>().DOFade(1, 0.3f);
        tsfmFloat.Find("ControlMusic/Background").GetComponent<Image>().DOFade(200.0f / 255, 0.3f);
        tsfmFloat.Find("ControlMusic/Background/Checkmark").GetComponent<Image>().DOFade(1, 0.3f);
        tsfmFloat.Find("Decorate/Label").GetComponent<Text>().DOFade(1, 0.3f);
        tsfmFloat.Find("Decorate/Background").GetComponent<Image>().DOFade(200.0f / 255, 0.3f);
        tsfmFloat.Find("Decorate/Background/Checkmark").GetComponent<Image>().DOFade(1, 0.3f);

        tsfmReset.Find("Text").GetComponent<Text>().DOFade(1, 0.3f);
        tsfmReset.Find("Image").GetComponent<Image>().DOFade(200.0f / 255, 0.3f);

        // On completion, the reset button and both mask images are re-enabled and each
        // MaskTouchTester's currentCheck is cleared. HideAnimation kills this tween without
        // completing it, so if the panel hides within 0.3 seconds the callback never runs.
        GetComponent<Image>().DOFade(100.0f / 255, 0.3f).OnComplete(() =>
        {
            tsfmReset.Find("Image").GetComponent<Button>().enabled = true;
            transform.Find("Mask/Mask1").GetComponent<Image>().enabled = true;
            transform.Find("Mask/Mask2").GetComponent<Image>().enabled = true;
            transform.Find("Mask/Mask1").GetComponent<MaskTouchTester>().currentCheck = false;
            transform.Find("Mask/Mask2").GetComponent<MaskTouchTester>().currentCheck = false;
        });
    }

    // 消失动画
    private void HideAnimation()
    {
        // The masks are disabled first so they stop taking touches during the fade-out. An enter
        // fade still running is killed, so its completion cannot enable them again.
        GetComponent<Image>().DOKill();
        transform.Find("Mask/Mask1").GetComponent<Image>().enabled = false;
        transform.Find("Mask/Mask2").GetComponent<Image>().enabled = false;
        
        // Only alpha changes here. EnterAnimation sets the full colours again before its next
        // fade-in.
        tsfmMusic.GetComponent<Text>().DOFade(0, 0.3f);
        tsfmMusic.Find("Slider/Background").GetComponent<Image>().DOFade(0, 0.3f);
        tsfmMusic.Find("Slider/Fill Area/Fill").GetComponent<Image>().DOFade(0, 0.3f);
        tsfmMusic.Find("Slider/Handle Slide Area/Handle").GetComponent<Image>().DOFade(0, 0.3f);

        tsfmSound.GetComponent<Text>().DOFade(0, 0.3f);
        tsfmSound.Find("Slider/Background").GetComponent<Image>().DOFade(0, 0.3f);
        tsfmSound.Find("Slider/Fill Area/Fill").GetComponent<Image>().DOFade(0, 0.3f);
        tsfmSound.Find("Slider/Handle Slide Area/Handle").GetComponent<Image>().DOFade(0, 0.3f);

        tsfmOrder.GetComponent<Text>().DOFade(0, 0.3f);
        tsfmOrder.Find("InOrder/Label").GetComponent<Text>().DOFade(0, 0.3f);
        // Toggle backgrounds fade to 0 here, although the fade-in shows them at 200/255.
        tsfmOrder.Find("InOrder/Background").GetComponent<Image>().DOFade(0, 0.3f);
        tsfmOrder.Find("InOrder/Background/Checkmark").GetComponent<Image>().DOFade(0, 0.3f);
        tsfmOrder.Find("Random/Label").GetComponent<Text>().DOFade(0, 0.3f);
        tsfmOrder.Find("Random/Background").GetComponent<Image>().DOFade(0, 0.3f);
        tsfmOrder.Find("Random/Background/Checkmark").GetComponent<Image>().DOFade(0, 0.3f);

        tsfmFloat.GetComponent<Text>().DOFade(0, 0.3f);
        tsfmFloat.Find("ControlMusic/Label").GetComponent<Text>().DOFade(0, 0.3f);
        tsfmFloat.Find("ControlMusic/Background").GetComponent<Image>().DOFade(0, 0.3f);
        tsfmFloat.Find("ControlMusic/Background/Checkmark").GetComponent<Image>().DOFade(0, 0.3f);
        tsfmFloat.Find("Decorate/Label").GetComponent<Text>().DOFade(0, 0.3f);
        tsfmFloat.Find("Decorate/Background").GetComponent<Image>().DOFade(0, 0.3f);
        tsfmFloat.Find("Decorate/Background/Checkmark").GetComponent<Image>().DOFade(0, 0.3f);

        tsfmReset.Find("Text").GetComponent<Text>().DOFade(0, 0.3f);
        tsfmReset.Find("Image").GetComponent<Image>().DOFade(0, 0.3f);

        // The background tween alone deactivates the panel. EnterAnimation kills it, so a quick
        // re-entry keeps the panel active.
        GetComponent<Image>().DOFade(0, 0.3f).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    // 重置设置
    private void ResetSetting()
    {
        // The defaults are 0.8 for both volumes, InOrder (1) and Decorate (0). Setting the
        // controls fires their listeners: the volumes go through SetMusicVolume and
        // SetSoundVolume, and a toggle that actually changes runs its handler, which sends its own
        // request. A single request then carries all four values.
        MainPanelManager.Instance.PlayTapSound();
        tsfmMusic.Find("Slider").GetComponent<Slider>().value = 0.8f;
        tsfmSound.Find("Slider").GetComponent<Slider>().value = 0.8f;
        tsfmOrder.Find("InOrder").GetComponent<Toggle>().isOn = true;
        tsfmFloat.Find("Decorate").GetComponent<Toggle>().isOn = true;

        // The values follow the order of the controls set above: music volume, sound volume, order
        // mode, float mode.
        MainPanelManager.Instance.SendResetSettingRequest(0.8f, 0.8f, 1, 0);
    }

    // 选择顺序播放
    private void ChooseInOrder(bool isOn)
    {
        if(isOn)
        {
            MainPanelManager.Instance.PlayTapSound();
            MainPanelManager.Instance.ResetDialogue();                  // 顺序播放重置对话表
            // The mode is applied locally first, then sent as a request with the same value.
            MainPanelManager.Instance.SetDialogueInOrder(1);
            MainPanelManager.Instance.SendSetDialogueInOrderRequest(1);
        }
    }

    // 选择随机播放
    private void ChooseRandom(bool isOn)
    {
        if (isOn)
        {
            MainPanelManager.Instance.PlayTapSound();
            // Unlike the in-order choice, switching to random does not reset the dialogue table.
            MainPanelManager.Instance.SetDialogueInOrder(0);
            MainPanelManager.Instance.SendSetDialogueInOrderRequest(0);
        }
    }

    // 选择漂浮物控制音乐
    private void ChooseControlMusic(bool isOn)
    {
        if (isOn)
        {
            MainPanelManager.Instance.PlayTapSound();
            // The petal is enabled before the mode is stored as 1 and sent.
            MainPanelManager.Instance.EnablePetal();
            MainPanelManager.Instance.SetFloatIsControlling(1);
            MainPanelManager.Instance.SendSetFloatIsControllingRequest(1);
        }
    }

    // 选择装饰主页
    private void ChooseDecorate(bool isOn)
    {
        if (isOn)
        {
            MainPanelManager.Instance.PlayTapSound();
            // The petal is disabled before the mode is stored as 0 and sent.
            MainPanelManager.Instance.DisablePetal();
            MainPanelManager.Instance.SetFloatIsControlling(0);
            MainPanelManager.Instance.SendSetFloatIsControllingRequest(0);
        }
    }

    // 设置音乐音量
    private void SetMusicVolume(float volume)
    {
        // The slider value is passed on without clamping, so its range is whatever the Slider is
        // configured with.
        MainPanelManager.Instance.SetMusicVolume(volume);
    }

    // 设置声音音量
    private void SetSoundVolume(float volume)
    {
        // The value is passed straight through, as with music volume.
        MainPanelManager.Instance.SetSoundVolume(volume);
    }

}
