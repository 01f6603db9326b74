/*
 * Keeps a flag that is cleared while this button is held and set again 0.2 seconds after it is
 * released or clicked. A click also asks the enclosing RememberPanel to add a dialogue. The flag
 * is read through GetAddButtonLock.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AddButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private bool addButtonLock;                               // 是否可以在新建对话框中新建对话的锁
    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(AddDialogue);
        // The flag starts open, so it reads true before the first press.
        addButtonLock = true;
    }

    // 个性化聊天框中新建按钮被触发
    private void AddDialogue()
    {
        StartCoroutine(TrueAddButtonLockAnimIE());
        GetComponentInParent<RememberPanel>().AddDialogue();
    }

    // 记忆界面下触发时关闭新建对话锁
    public void OnPointerDown(PointerEventData eventData)
    {
        MainPanelManager.Instance.PlayTapSound();
        addButtonLock = false;
        // Reopens still pending from the last release would open the lock during this press.
        StopAllCoroutines();
    }

    // 获取新建对话锁是否开启
    public bool GetAddButtonLock()
    {
        return addButtonLock;
    }

    // 记忆界面下触发时打开新建对话锁
    public void OnPointerUp(PointerEventData eventData)
    {
        StartCoroutine(TrueAddButtonLockAnimIE());
    }

    private IEnumerator TrueAddButtonLockAnimIE()
    {
        // A click reaches AddDialogue after OnPointerUp, so two of these may be pending at once;
        // both only set the flag to true.
        yield return new WaitForSeconds(0.2f);
        addButtonLock = true;
    }

    
}
