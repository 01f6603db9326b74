/*
 * Runs the main screen panel. A click on the panel folds out or folds back two menu entries, Edit
 * and Setting, which slide up from the panel origin while fading in. Clicking an entry plays a tap
 * sound and pushes the Remember or Setting panel through MainPanelManager. Entering or resuming
 * fades the panel in, and pausing slides the entries back and deactivates the panel.
 * mainPanelState is false while the panel enters or the menu is open; unfolded changes only when
 * the fold tweens finish.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class MainPanel : BasePanel
{
    private Text txtEdit;
    private Text txtSetting;
    /// <summary>
    /// Set only inside tween completion callbacks, so it keeps its old value while a fold animation
    /// is running.
    /// </summary>
    private bool unfolded;
    private int inOrder;
    private int isPetal;
    private bool mainPanelState;

    void Start()
    {
        panelName = "MainPanel";
        GetComponent<Button>().onClick.AddListener(UnfoldMenu);
        txtEdit = transform.Find("Edit").GetComponent<Text>();
        transform.Find("Edit").GetComponent<Button>().onClick.AddListener(PushRememberPanel);
        txtSetting = transform.Find("Setting").GetComponent<Text>();
        transform.Find("Setting").GetComponent<Button>().onClick.AddListener(PushSettingPanel);
        mainPanelState = true;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        EnterAnimation();
    }

    public override void OnPause()
    {
        HideAnimation();
    }

    public override void OnResume()
    {
        EnterAnimation();
    }

    void EnterAnimation()
    {
        gameObject.SetActive(true);
        // False for the first 0.2 s of the 0.3 s fade-in, after which the coroutine sets it to
        // true.
        mainPanelState = false;
        StartCoroutine(TrueMainPanelState());
        transform.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        transform.GetComponent<Image>().DOColor(new Color(1, 1, 1, 1), 0.3f);
    }

    IEnumerator TrueMainPanelState() {
        yield return new WaitForSeconds(0.2f);
        mainPanelState = true;
    }

    void HideAnimation()
    {
        // The entries tween back to y 0, the same spot the unfold starts from.
        txtSetting.transform.DOLocalMoveY(0, 0.3f);
        txtSetting.DOColor(new Color(1, 1, 1, 0.0f), 0.3f);
        txtEdit.transform.DOLocalMoveY(0, 0.3f);
        txtEdit.DOColor(new Color(1, 1, 1, 0.0f), 0.3f);
        // After the fade, the entries and the panel are deactivated and unfolded is cleared, so a
        // resumed panel starts folded.
        GetComponent<Image>().DOColor(new Color(1, 1, 1, 0.0f), 0.3f).OnComplete(()=>{
            unfolded = false;
            txtSetting.gameObject.SetActive(false);
            txtEdit.gameObject.SetActive(false);
            gameObject.SetActive(false);
        });
    }

    public void UnfoldMenu ()
    {
        if (!unfolded) {
            // Stays false for as long as the menu is open.
            mainPanelState = false;
            txtEdit.gameObject.SetActive(true);
            //动画阶段禁用点击事件
            txtEdit.GetComponent<Button>().enabled = false;
            txtEdit.GetComponent<MainPanelItemTouchTester>().currentCheck = false;
            //1. 设置起始条件
            txtEdit.color = new Color(0, 0, 0, 0);
            //2. 插值无法复原, 因此需要手动重置
            txtEdit.DOColor(new Color(0, 0, 0, 1), 0.3f);
            txtEdit.transform.localPosition = new Vector3(0, 0);
            // Edit ends at y 164 and Setting at y 290, stacked above the panel; both start from 0.
            txtEdit.transform.DOLocalMoveY(164, 0.3f);
            //1. 设置起始条件
            txtSetting.gameObject.SetActive(true);
            //动画阶段禁用点击事件
            txtSetting.GetComponent<Button>().enabled = false;
            txtSetting.GetComponent<MainPanelItemTouchTester>().currentCheck = false;
            txtSetting.color = new Color(0, 0, 0, 0);
            //2. 插值无法复原, 因此需要手动重置
            txtSetting.DOColor(new Color(0, 0, 0, 1), 0.3f);
            txtSetting.transform.localPosition = new Vector3(0, 0);
            // Both buttons are re-enabled only when the Setting tween finishes; both tweens run
            // for the same 0.3 s.
            txtSetting.transform.DOLocalMoveY(290, 0.3f).OnComplete(() => {
                txtEdit.GetComponent<Button>().enabled = true;
                txtSetting.GetComponent<Button>().enabled = true;
                unfolded = true;
            });

            MainPanelManager.Instance.HideAnimation();
        }
        else {
            // Folding sets the state to true at once and disables the buttons right away; the
            // entries are deactivated when the Edit fade finishes. Only folding plays the tap
            // sound.
            mainPanelState = true;
            MainPanelManager.Instance.PlayTapSound();
            txtSetting.GetComponent<Button>().enabled = false;
            txtSetting.transform.DOLocalMoveY(0, 0.3f);
            txtSetting.DOColor(new Color(0, 0, 0, 0), 0.3f);
            txtEdit.GetComponent<Button>().enabled = false;
            txtEdit.transform.DOLocalMoveY(0, 0.3f);
            txtEdit.DOColor(new Color(0, 0, 0, 0), 0.3f).OnComplete(()=>{
                unfolded = false;
                txtEdit.gameObject.SetActive(false);
                txtSetting.gameObject.SetActive(false);
            });
        }
    }

    private void PushRememberPanel() {
        MainPanelManager.Instance.PlayTapSound();
        MainPanelManager.Instance.PushPanel(UIPanelType.Remember);
    }

    public void PushSettingPanel() {
        MainPanelManager.Instance.PlayTapSound();
        MainPanelManager.Instance.PushPanel(UIPanelType.Setting);
    }

    public bool GetUnfolded () {
        return unfolded;
    }

    public bool GetMainPanelLock() {
        // The lock comes from the MainPanelTouchTester on the same object.
        return GetComponent<MainPanelTouchTester>().GetMainPanelLock();
    }

    public bool GetMainPanelState() {
        return mainPanelState;
    }
 }
