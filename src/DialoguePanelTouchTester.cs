/*
 * Handles taps on the dialogue panel. Update treats the end of a one-finger touch as a tap and,
 * when both locks and the panel state allow it, advances or completes the current talk. Each press
 * stops the look-at, which restarts only if the press is still held after 0.225 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class DialoguePanelTouchTester : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private bool isDrag;

    public bool currentCheck;

    void Update()
    {
        // touched marks that a one-finger touch was seen; the first frame with any other finger
        // count, none or two or more, counts as the release.
        if (Input.touchCount == 1)
        {
            touched = true;
        }
        else if (touched)
        {
            touched = false;
            bool unfolded = MainPanelManager.Instance.GetUnfolded();
            bool mainPanelLock = MainPanelManager.Instance.GetMainPanelLock();
            bool petalLock = MainPanelManager.Instance.GetPetalLock();
            bool mainPanelState = MainPanelManager.Instance.GetMainPanelState();
            // Both locks must be true, and an unfolded menu takes the tap for UnfoldMenu instead
            // of the talk.
            if (mainPanelLock & petalLock)
            {
                if (unfolded)
                {
                    MainPanelManager.Instance.UnfoldMenu();
                }
                else if (MainPanelManager.Instance.GetPeekPanel().panelName == "MainPanel" & mainPanelState)
                {
                    MainPanelManager.Instance.PlayTapSound();
                    // A tap during unfinished talk calls FinishTalk; only once the talk is
                    // finished does the next tap start Talk.
                    if (GetComponentInParent<DialoguePanel>().GetFinished())
                        GetComponentInParent<DialoguePanel>().Talk();
                    else
                        GetComponentInParent<DialoguePanel>().FinishTalk();
                }
            }
        }
    }

    private bool touched;

    public void OnPointerDown(PointerEventData eventData)
    {
        MainPanelManager.Instance.StopLookAt();
        isDrag = true;
        // currentCheck keeps a second press inside the wait from starting another CheckDown.
        if (!currentCheck)
        {
            StartCoroutine(CheckDown());
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDrag = false;
    }

    IEnumerator CheckDown()
    {
        currentCheck = true;
        yield return new WaitForSeconds(0.225f);
        // OnPointerUp clears isDrag, so look-at resumes only for a press still held when the wait
        // ends.
        if (isDrag)
        {
            MainPanelManager.Instance.StartLookAt();
        }

        currentCheck = false;
    }
}
