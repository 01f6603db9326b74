/*
 * Base for UI panels. Awake finds the petal object under the canvas, and OnEnter keeps each
 * entering panel drawn below it. The pause, resume and exit hooks are empty for subclasses to
 * override.
 */
using UnityEngine;
using UnityEngine.UI;

public class BasePanel : MonoBehaviour
{
    public string panelName; //界面的名称
    private Transform petal;

    protected virtual void Awake()
    {
        petal = GameObject.Find("Canvas/Petal(Clone)").GetComponent<Transform>();
    }

    public virtual void OnEnter()
    {
        // Moving the panel to the petal's index shifts the petal up one place, so the petal draws
        // on top. For example, petal 2 and panel 5 become panel 2 and petal 3.
        if(transform.GetSiblingIndex() > petal.GetSiblingIndex())
            transform.SetSiblingIndex(petal.GetSiblingIndex()); //设置UI界面的显示层级
    }

    public virtual void OnPause() //界面暂停，如进入二级菜单，在二级菜单 OnEnter 一级菜单调用OnPause
    {
        
    }

    public virtual void OnResume()  //界面恢复，如退出二级菜单，在退出二级菜单 OnExit 一级菜单调用OnResume
    {
        
    }

    public virtual void OnExit()   //界面退出
    {
        
    }
}
