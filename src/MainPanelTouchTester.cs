/*
 * Tracks presses on the main panel. A press plays the tap sound and pauses the look-at, and it
 * also clears mainPanelLock until 0.2 seconds after release. GetMainPanelLock exposes that flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class MainPanelTouchTester : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private bool isDrag;

    private bool currentCheck;

    private bool mainPanelLock; // 上一次点击是否对漂浮物操作过

    private Coroutine lockCoroutine;

    private void Start()
    {
        // Starts true, since no press has cleared it yet.
        mainPanelLock = true;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        mainPanelLock = false;
        // A reopen still pending from the last release would open the lock during this press.
        if (lockCoroutine != null)
        {
            StopCoroutine(lockCoroutine);
        }
        MainPanelManager.Instance.StopLookAt();
        MainPanelManager.Instance.PlayTapSound();
        isDrag = true;
        if(!currentCheck)
        {
            StartCoroutine(CheckDown());
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Example: a release at 0 s sets the lock at 0.2 s, but a new press at 0.15 s stops that
        // coroutine, so the lock stays false until 0.2 s after the next release.
        lockCoroutine = StartCoroutine(TrueMainButtonLockIE());
        isDrag = false;
    }

    IEnumerator TrueMainButtonLockIE()
    {
        yield return new WaitForSeconds(0.2f);
        mainPanelLock = true;
    }

    IEnumerator CheckDown()
    {
        currentCheck = true;
        // The look-at resumes only if the press outlasts 0.1 seconds.
        yield return new WaitForSeconds(0.1f);
        if(isDrag)
        {
            MainPanelManager.Instance.StartLookAt();
        }
        currentCheck = false;
    }

    public bool GetMainPanelLock()
    {
        return mainPanelLock;
    }
}
