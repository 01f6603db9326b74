/*
 * Base for main-scene managers: every constructor overwrites one static facade field shared by
 * all; OnInit and Update default to nothing.
 */
using UnityEngine;

public class MainBaseManager
{
    //实现向场景中心通信
    protected static MainSceneFacade mainSceneFacade;

    //实现各管理器对象创建时的属性赋值
    public MainBaseManager(MainSceneFacade mainSceneFacade)
    {
        MainBaseManager.mainSceneFacade = mainSceneFacade;
    }

    public virtual void OnInit()
    {
    }

    public virtual void Update()
    {
    }
}
