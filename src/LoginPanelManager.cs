/*
 * Creates the login panel under the scene's Canvas and relays connection results, login start and
 * the register page to the panel or to SMSLoginManager. EnterMainScene starts loading the Main
 * scene asynchronously and stores a callback. Update runs that callback each frame to show
 * progress, flag the facade as entered, and remove the callback when loading completes.
 */
using Common;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoginPanelManager : LoginBaseManager
{
    //实现管理类的单例模式
    private static LoginPanelManager _instance;
    public static LoginPanelManager Instance
    {
        get { return _instance; }
    }

    //登录界面获取
    private LoginPanel loginPanel;

    //跨异步加载场景...
    private System.Action prgCB = null;
    
    private GameObject loginPanelGO;
    

    public LoginPanelManager(LoginSceneFacade loginSceneFacade) : base(loginSceneFacade)
    {
        _instance = this;
    }

    /*--------对象初始化---------*/
    public override void OnInit()
    {
        loginPanelGO = (GameObject.Instantiate(Resources.Load("Prefabs/Panel/LoginPanel/LoginPanel")) as GameObject);

        // Passing false keeps the prefab's local layout instead of preserving its world position.
        loginPanelGO.transform.SetParent(GameObject.Find("Canvas").transform, false);

        loginPanel = loginPanelGO.AddComponent<LoginPanel>();
    }

    public override void Update()
    {
        // prgCB is non-null only from EnterMainScene until the load completes.
        if (prgCB != null)
        {
            prgCB();
        }
    }


    /*------------进入主场景----------*/
    public void EnterMainScene()
    {
        //创建异步加载
        AsyncOperation sceneAsync = SceneManager.LoadSceneAsync("Main");

        //帧回调打开loading界面
        this.prgCB = () =>
        {
            float prg = sceneAsync.progress;
            //已完成加载...
            loginPanel.ShowLoadingImage(prg);
            // Unity reports 0.9 once loading finishes, and the remainder covers activation, so
            // entered is set from 0.9 onward.
            if (prg >= 0.9f)
            {
                LoginSceneFacade.Instance.entered = true;
            }

            //加载完成..
            if (prg == 1.0f)
            {
                // At exactly 1 the callback clears itself, so Update stops calling it.
                prgCB = null;
                sceneAsync = null;
                return;
            }
        };
    }


    /*-----------开始登录---------*/
    public void StartLoginAsync()
    {
        loginPanel.StartLoginAsync();
    }


    /*-----------连接失败---------*/
    public void ConnectFail()
    {
        loginPanel.ConnectFail();
    }

    public void ConnectSuccess()
    {
        loginPanel.ConnectSuccess();
    }

    public void ShowRegisterPage()
    {
        SMSLoginManager.Instance.ShowRegisterPage();
    }
}
