/*
 * Starts and drives the main scene: on Start it constructs the scene's managers and then runs
 * OnInit on five of them in a fixed order. Every frame it updates the audio manager and the client
 * connection, and then it handles the back (Escape) key. The back key first calls UnfoldMenu when
 * the menu is unfolded. Otherwise it pops the top panel, or, if the top panel is the main one, it
 * stops audio, saves data and quits.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

public class MainSceneFacade : MonoBehaviour
{
    private static MainSceneFacade _instance;
    public static MainSceneFacade Instance
    {
        get
        {
            if (_instance == null)
            {
                // Found by the scene object's name on first access, so the scene needs an object
                // called exactly "MainSceneFacade".
                _instance = GameObject.Find("MainSceneFacade").GetComponent<MainSceneFacade>();
            }
            return _instance;
        }
    }

    UIEffectManager uiEffectManager;
    MainAudioManager audioManager;
    Live2DManager live2DManager;
    MainPanelManager uiPanelManager;
    DialogueManager dialogueManager;
    DataManager dataManager;
    // Start is called before the first frame update
    void Start()
    {
        //初始化各个 Manager
        InitManager();
    }

    // Update is called once per frame
    void Update()
    {
        //更新各个 Manager 的状态
        UpdateManager();

        //监测用户是否点击了返回键
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(uiPanelManager.GetUnfolded())
            {
                uiPanelManager.UnfoldMenu();
            }
            else
            {
                // Compares panelName, so the main panel's prefab must carry exactly "MainPanel"
                // for the back key to quit.
                if (uiPanelManager.GetPeekPanel().panelName.Equals("MainPanel"))
                {
                    audioManager.StopPlaying();
                    dataManager.SaveData();
                    UnityEngine.Application.Quit();
                }
                else
                {
                    audioManager.PlayTapSound();
                    uiPanelManager.PopPanel();
                }
            }
        }
    }
    //主场景的单例模式（Facade），其作用为初始化其它各个控制类（Manager）
    private void InitManager()
    {
        //主动实例化这些Manager
        uiEffectManager = new UIEffectManager(this);
        // All constructors run before any OnInit. For managers that set Instance in their
        // constructors, such as MainPanelManager, this makes them reachable from other managers'
        // OnInit calls.
        audioManager = new MainAudioManager(this);
        uiPanelManager = new MainPanelManager(this);
        live2DManager = new Live2DManager(this);
        dialogueManager = new DialogueManager(this);
        dataManager = new DataManager(this);


        uiEffectManager.OnInit();
        audioManager.OnInit();
        dialogueManager.OnInit();
        uiPanelManager.OnInit();
        live2DManager.OnInit();
    }
    //主场景的单例模式（Facade），其作用为更新其它各个manager
    private void UpdateManager()
    {
        // Only these two are updated per frame, because UpdateManager calls nothing else.
        audioManager.Update();
        ClientManager.Instance.Update();
    }
}
