/*
 * Acts as the main scene's UI panel manager: it loads panel prefab paths from a JSON text asset,
 * creates each panel once on first use and caches it by UIPanelType, and keeps a stack in which
 * only the top panel is active. Pushing a panel pauses the current top before the new one enters,
 * and popping exits the top and resumes the one below. Beyond the stack, it stores the
 * dialogue-order and speaker-side settings, and it forwards many calls to the effect, Live2D,
 * dialogue and audio managers through their Instance properties. It also builds the '&'-joined
 * request strings sent to the server. OnInit must run before any panel lookup, because panelDict
 * and panelPathDict are filled there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainPanelManager : MainBaseManager
{
    /// <summary>
    /// Set by the constructor, so Instance stays null until a MainPanelManager has been
    /// constructed, and it then points to the most recently constructed one.
    /// </summary>
    private static MainPanelManager _instance;
    public static MainPanelManager Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Cached by CanvasTransform after the first scene search.
    /// </summary>
    private Transform canvasTransform;
    //UI面板
    private Dictionary<UIPanelType, string> panelPathDict;  //存储所有面板Prefab的路径
    private Dictionary<UIPanelType, BasePanel> panelDict;   //保存所有实例化面板的游戏物体身上的BasePanel组件
    /// <summary>
    /// The top of the stack is the panel currently shown and active, and every panel below it has
    /// been paused.
    /// </summary>
    private Stack<BasePanel> panelStack;    //存放处于激活状态的面板

    //当前是否发言者在左侧
    private bool isLeft;
    //对话是否顺序，1为默认按顺序对话，0为随机对话
    private int dialogueInOrder;

    //服务器告诉客户端的段落下标
    private int initParagraphIndex;

    public MainPanelManager(MainSceneFacade rememberQFacade) : base(rememberQFacade)
    {
        _instance = this;
    }

    /// <summary>
    /// Looks up the scene object named exactly "Canvas" on first access and reuses it afterwards,
    /// so every panel created later is parented under that one object.
    /// </summary>
    private Transform CanvasTransform
    {
        get
        {
            if (canvasTransform == null)
            {
                canvasTransform = GameObject.Find("Canvas").transform;
            }
            return canvasTransform;
        }
    }

    public int IsAuto { get; set; } //是否为自动播放

    /// <summary>
    /// ParseUIPanelTypeJson must run before the pushes, because GetPanel reads prefab paths from
    /// panelPathDict. Pushing Dialogue and then Main leaves Main on top and Dialogue paused beneath
    /// it.
    /// </summary>
    public override void OnInit()
    {
        // When no value has been saved yet the default is 1, meaning dialogue plays in order.
        dialogueInOrder = PlayerPrefs.GetInt("DialogueInOrder", 1);
        ParseUIPanelTypeJson();
        //打开主界面
        PushPanel(UIPanelType.Dialogue);
        PushPanel(UIPanelType.Main);

        IsAuto = 0;
    }

    /// <summary>
    /// 解析存储UI界面信息的Json文件
    /// </summary>
    private void ParseUIPanelTypeJson()
    {
        panelPathDict = new Dictionary<UIPanelType, string>();
        TextAsset textAsset = Resources.Load<TextAsset>("TextAssets/MainPanelType");
        UIPanelTypeJson panelTypeJson = JsonUtility.FromJson<UIPanelTypeJson>(textAsset.text);
        foreach (UIPanelInfo panelInfo in panelTypeJson.infoList)
        {
            // Dictionary.Add throws if the JSON lists the same panelType twice, so each type may
            // appear only once.
            panelPathDict.Add(panelInfo.panelType, panelInfo.path);
        }
    }

    //记录UI枚举和UIPanelInfo.Json的绑定关系
    [System.Serializable]
    private class UIPanelTypeJson
    {
        /// <summary>
        /// JsonUtility maps fields by name, so the JSON must hold its entries under a key called
        /// infoList.
        /// </summary>
        public List<UIPanelInfo> infoList;
    }

    /// <summary>
    /// 获取对应枚举位置的panel，有就直接获取，没有就实例化再获取
    /// </summary>
    /// <param name="panelType"></param>
    /// <returns></returns>
    private BasePanel GetPanel(UIPanelType panelType)
    {
        if (panelDict == null)
        {
            panelDict = new Dictionary<UIPanelType, BasePanel>();
        }
        // TryGet yields null when the type has not been created yet, and that null sends the call
        // into the instantiate branch.
        BasePanel panel = panelDict.TryGet<UIPanelType, BasePanel>(panelType);
        if (panel == null)
        {
            GameObject instance = Object.Instantiate(Resources.Load(panelPathDict.TryGet<UIPanelType, string>(panelType))) as GameObject;
            // Passing false keeps the prefab's local position and scale relative to the canvas
            // instead of preserving its world placement.
            instance.transform.SetParent(CanvasTransform, false);
            // Caching here means each later GetPanel call for this type returns the same instance
            // instead of creating a duplicate.
            panelDict.Add(panelType, instance.GetComponent<BasePanel>());
            return instance.GetComponent<BasePanel>();
        }
        return panel;
    }

    /// <summary>
    /// 重置对话面板的信息
    /// </summary>
    public void ResetDialogue()
    {
        // The as cast also yields null when the cached panel is not a DialoguePanel, so in that
        // case, or before the panel exists, nothing is reset.
        DialoguePanel dialoguePanel = panelDict.TryGet<UIPanelType, BasePanel>(UIPanelType.Dialogue) as DialoguePanel;
        if (dialoguePanel != null)
        {
            dialoguePanel.ResetDialogue();
        }
    }

    /// <summary>
    /// 获取对话是否按顺序
    /// </summary>
    /// <returns>0随机，1顺序</returns>
    public int GetDialogueInOrder()
    {
        return dialogueInOrder;
    }

    /// <summary>
    /// The value is written to PlayerPrefs as well, so OnInit reads it back on the next launch.
    /// </summary>
    public void SetDialogueInOrder(int dialogueInOrder)
    {
        this.dialogueInOrder = dialogueInOrder;
        PlayerPrefs.SetInt("DialogueInOrder", dialogueInOrder);
    }

    /// <summary>
    /// 设置当前段落下标
    /// </summary>
    /// <param name="paragraphIndex"></param>
    public void SetParagraphIndex(int paragraphIndex)
    {
        //如果对话面板还没实例化，就记录服务器段落下标，等实例化时再筛选段落
        DialoguePanel dialoguePanel = panelDict.TryGet<UIPanelType, BasePanel>(UIPanelType.Dialogue) as DialoguePanel;
        // The index is only stored here, and GetInitParagraphIndex hands it out later.
        if (dialoguePanel == null)
        {
            initParagraphIndex = paragraphIndex;
            return;
        }
        dialoguePanel.SetParagraphIndex(paragraphIndex);
    }

    public int GetInitParagraphIndex()
    {
        return initParagraphIndex;
    }

    /// <summary>
    /// 隐藏段落
    /// </summary>
    public void HideAnimation()
    {
        // These calls assume the Dialogue panel is already cached, which OnInit ensures by pushing
        // it.
        DialoguePanel dialoguePanel = panelDict.TryGet<UIPanelType, BasePanel>(UIPanelType.Dialogue) as DialoguePanel;
        dialoguePanel.HideAnimation();
    }

    //激活对话面板里cg的射线检测
    public void EnableDialoguePanel()
    {
        DialoguePanel dialoguePanel = panelDict.TryGet<UIPanelType, BasePanel>(UIPanelType.Dialogue) as DialoguePanel;
        dialoguePanel.EnableDialoguePanel();
    }

    public bool GetMainPanelLock()
    {
        // Reads state from the cached Main panel, which OnInit creates with its second push.
        MainPanel mainPanel = panelDict.TryGet<UIPanelType, BasePanel>(UIPanelType.Main) as MainPanel;
        return mainPanel.GetMainPanelLock();
    }

    public bool GetMainPanelState()
    {
        MainPanel mainPanel = panelDict.TryGet<UIPanelType, BasePanel>(UIPanelType.Main) as MainPanel;
        return mainPanel.GetMainPanelState();
    }

    /// <summary>
    /// 存储UI的栈结构-压栈顺序--面板暂停--面板进入
    /// </summary>
    /// <param name="panelType"></param>
    public void PushPanel(UIPanelType panelType)
    {
        if (panelStack == null)
        {
            panelStack = new Stack<BasePanel>();
        }
        //判断一下栈里面是否有面板，只有先把栈中没显示的面板调用暂停方法，再调用进入状态方法
        if (panelStack.Count > 0)
        {
            // The panel that is about to be covered is paused first, so at most one panel in the
            // stack is ever in the entered state.
            panelStack.Peek().OnPause();
        }
        BasePanel panel = GetPanel(panelType);
        // OnEnter runs before Push, so a Peek made during OnEnter still returns the panel that was
        // on top before.
        panel.OnEnter();
        panelStack.Push(panel);
    }

    /// <summary>
    /// 栈结构-弹栈顺序
    /// </summary>
    public void PopPanel()
    {
        if (panelStack == null)
        {
            panelStack = new Stack<BasePanel>();
        }
        //判断这个栈是否没有了面板没有了就不执行
        if (panelStack.Count <= 0)
            return;
        //关闭栈顶页面的显示
        BasePanel panel = panelStack.Pop();
        // The panel is popped before OnExit runs, so during OnExit the stack top is already the
        // panel underneath.
        panel.OnExit();
        //继续获取栈顶的面板，进行激活
        if (panelStack.Count <= 0)
        {
            return;
        }
        // For example, with Setting pushed over Main, a pop calls Setting.OnExit and then
        // Main.OnResume.
        panelStack.Peek().OnResume();

    }

    //----------------------------------主面板----------------------------------
    /// <summary>
    /// 获取栈顶的面板
    /// </summary>
    /// <returns></returns>
    public BasePanel GetPeekPanel()
    {
        // Stack.Peek throws InvalidOperationException on an empty stack. After OnInit the stack
        // holds at least Main unless the panels are popped.
        return panelStack.Peek();
    }

    public bool GetUnfolded()
    {
        MainPanel mainPanel = panelDict.TryGet<UIPanelType, BasePanel>(UIPanelType.Main) as MainPanel;
        return mainPanel.GetUnfolded();
    }

    public void UnfoldMenu()
    {
        MainPanel mainPanel = panelDict.TryGet<UIPanelType, BasePanel>(UIPanelType.Main) as MainPanel;
        mainPanel.UnfoldMenu();
    }

    //----------------------------------立绘----------------------------------
    /// <summary>
    /// 设置发言者的位置
    /// </summary>
    /// <param name="isLeft"></param>
    public void SetIsLeft(bool isLeft)
    {
        // This is only stored here, so the speaker side persists between calls until it is
        // changed.
        this.isLeft = isLeft;
    }

    public bool GetIsLeft()
    {
        return isLeft;
    }
    //----------------------------------UI界面特效----------------------------------
    public void DisablePetal()
    {
        // The effect methods below only forward to the UIEffectManager singleton.
        UIEffectManager.Instance.DisablePetal();
    }

    public void EnablePetal()
    {
        UIEffectManager.Instance.EnablePetal();
    }

    public int GetFloatIsControlling()
    {
        return UIEffectManager.Instance.GetFloatIsControlling();
    }

    public void SetFloatIsControlling(int controlMusic)
    {
        UIEffectManager.Instance.SetFloatIsControlling(controlMusic);
    }

    public bool GetPetalLock()
    {
        return UIEffectManager.Instance.GetPetalLockAnim();
    }

    //模型控制相关方法
    public void StopLookAt()
    {
        // These forward to the Live2DManager singleton.
        Live2DManager.Instance.StopLookAt();
    }

    public void StartLookAt()
    {
        Live2DManager.Instance.StartLookAt();
    }

    public void FalsePushedDialoguePanel()
    {
        Live2DManager.Instance.FalsePushedDialoguePanel();
    }

    public void SetPlayedAnim(bool playedAnim)
    {
        Live2DManager.Instance.SetPlayedAnim(playedAnim);
    }

    public void ResetTouchedState()
    {
    }

    //----------------------------------对话----------------------------------

    //获取对话信息
    public List<Dialogue> GetDialogueList()
    {
        // The dialogue methods forward to the DialogueManager singleton. Server messages for the
        // same edits are built separately by the Send…Request methods further down.
        return DialogueManager.Instance.GetDialogueList();
    }

    public string[][] GetDialogueArr()
    {
        return DialogueManager.Instance.GetDialogueArr();
    }

    public int GetEditingIndex()
    {
        return DialogueManager.Instance.GetEditingIndex();
    }

    public void SetEditingIndex(int index)
    {
        DialogueManager.Instance.SetEditingIndex(index);
    }

    //编辑对话信息（修改、增加、删除、交换）
    public void ExchangeDialogue(int srcIndex, int destIndex)
    {
        DialogueManager.Instance.ExchangeDialogue(srcIndex, destIndex);
    }

    /// <summary>
    /// 删除对话
    /// </summary>
    /// <param name="did"></param>
    public void RemoveDialogue(int did)
    {
        DialogueManager.Instance.RemoveDialogue(did);
    }

    /// <summary>
    /// 增添对话
    /// </summary>
    /// <param name="dcontent"></param>
    public void AddDialogue(string dcontent)
    {
        DialogueManager.Instance.AddDialogue(dcontent);
    }

    /// <summary>
    /// 编辑对话
    /// </summary>
    /// <param name="dcontent"></param>
    public void EditDialogue(string dcontent)
    {
        DialogueManager.Instance.EditDialogue(dcontent);
    }

    //播放声音相关方法
    public void PlayTapSound()
    {
        // These forward to the MainAudioManager singleton.
        MainAudioManager.Instance.PlayTapSound();
    }

    public void PlayStartDragSound()
    {
        MainAudioManager.Instance.PlayStartDragSound();
    }

    public void PlayFinishDragSound()
    {
        MainAudioManager.Instance.PlayFinishDragSound();
    }

    public void PlayDeleteSlideSound()
    {
        MainAudioManager.Instance.PlayDeleteSlideSound();
    }

    public void SetMusicVolume(float volume)
    {
        MainAudioManager.Instance.SetMusicVolume(volume);
    }

    public float GetMusicVolume()
    {
        return MainAudioManager.Instance.GetMusicVolume();
    }

    public void SetSoundVolume(float volume)
    {
        MainAudioManager.Instance.SetSoundVolume(volume);
    }

    public float GetSoundVolume()
    {
        return MainAudioManager.Instance.GetSoundVolume();
    }

    /// <summary>
    /// 设置音效
    /// </summary>
    /// <param name="soundVolume"></param>
    public void SendSetSoundVolumeRequest(float soundVolume)
    {
        // Each request payload starts with the current user's id and joins its fields with '&',
        // for example "u1&0.5" for a volume of 0.5.
        string userId = UserManager.Instance.GetUser().UserId;
        RequestManager.Instance.SendSetSoundVolumeRequest(string.Format("{0}&{1}", userId, soundVolume));
    }

    public void SendSetMusicVolumeRequest(float musicVolume)
    {
        string userId = UserManager.Instance.GetUser().UserId;
        RequestManager.Instance.SendSetMusicVolumeRequest(string.Format("{0}&{1}", userId, musicVolume));
    }

    public void SendSetDialogueInOrderRequest(int dialogueInOrder)
    {
        string userId = UserManager.Instance.GetUser().UserId;
        RequestManager.Instance.SendSetDialogueInOrderRequest(string.Format("{0}&{1}", userId, dialogueInOrder));
    }

    public void SendSetFloatIsControllingRequest(int floatIsControlling)
    {
        string userId = UserManager.Instance.GetUser().UserId;
        RequestManager.Instance.SendSetFloatIsControllingRequest(string.Format("{0}&{1}", userId, floatIsControlling));
    }

    public void SendResetSettingRequest(float musicVolume, float soundVolume, int dialogueInOrder, int floatIsControlling)
    {
        string userId = UserManager.Instance.GetUser().UserId;
        // The fields follow a fixed order: user, music, sound, order, float. For example, user
        // "u1" with 0.5, 0.8, 1 and 0 gives "u1&0.5&0.8&1&0", with the decimal separator taken
        // from the current culture.
        RequestManager.Instance.SendResetSettingRequest(string.Format("{0}&{1}&{2}&{3}&{4}", userId, musicVolume, soundVolume, dialogueInOrder, floatIsControlling));
    }

    public void SendAddDialogueRequest(string dialogueContent)
    {
        string userId = UserManager.Instance.GetUser().UserId;
        // Only the dialogue text goes through DialogueData.EscapeContent before it is joined. The
        // user id is inserted as it is.
        RequestManager.Instance.SendAddDialogueRequest(string.Format("{0}&{1}", userId, DialogueData.EscapeContent(dialogueContent)));
    }

    public void SendRemoveDialogueRequest(string dialogueId)
    {
        string userId = UserManager.Instance.GetUser().UserId;
        // The dialogue id is passed as a string and is not escaped.
        RequestManager.Instance.SendRemoveDialogueRequest(string.Format("{0}&{1}", userId, dialogueId));
    }

    public void SendEditDialogueRequest(string dialogueId, string dialogueContent)
    {
        string userId = UserManager.Instance.GetUser().UserId;
        RequestManager.Instance.SendEditDialogueRequest(string.Format("{0}&{1}&{2}", userId, dialogueId, DialogueData.EscapeContent(dialogueContent)));
    }

    public void SendExchangeDialogueRequest(int srcIndex, int destIndex)
    {
        string userId = UserManager.Instance.GetUser().UserId;
        // The source and destination positions are sent as integers, in the same order
        // ExchangeDialogue takes them.
        RequestManager.Instance.SendExchangeDialogueRequest(string.Format("{0}&{1}&{2}", userId, srcIndex, destIndex));
    }
}
