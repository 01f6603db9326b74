/*
 * Tells a hold from a tap on a mask. Pointer down stops the look-at and starts a 0.1 s check. If
 * the pointer is still down after that, look-at resumes; otherwise a tap sound plays and panels
 * are popped until MainPanel is on top.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class MaskTouchTester : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool currentCheck;

    private bool isDrag;

    public void OnPointerDown(PointerEventData eventData)
    {
        MainPanelManager.Instance.StopLookAt();


        isDrag = true;

        if(!currentCheck)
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
        yield return new WaitForSeconds(0.1f);

        if (isDrag)
        {   
            MainPanelManager.Instance.StartLookAt();
        }
        else
        {
            MainPanelManager.Instance.PlayTapSound();

            // For example, with MainPanel and two panels stacked above it, two pops leave
            // MainPanel on top and end the loop.
            while (true)
            {
                if (MainPanelManager.Instance.GetPeekPanel().panelName != "MainPanel")
                {
                    MainPanelManager.Instance.PopPanel();
                }
                else
                {
                    break;
                }
            }

        }

        currentCheck = false;
    }
}
