/*
 * Base of the login-scene managers. Every constructor overwrites one static facade field shared by
 * all subclasses, and OnInit and Update are empty hooks.
 */
using UnityEngine;

public class LoginBaseManager
{
    //实现向场景中心通信
    protected static LoginSceneFacade loginSceneFacade;

    //实现各管理器对象创建时的属性赋值
    public LoginBaseManager(LoginSceneFacade loginSceneFacade)
    {
        LoginBaseManager.loginSceneFacade = loginSceneFacade;
    }

    /*-----------登录相关-------------*/
    public virtual void OnInit()
    {
    }


    public virtual void Update()
    {
    }
}
