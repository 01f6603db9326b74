/*
 * Handles presses on main panel items: each press stops the look-at and plays the tap sound. A
 * press still held after 0.1 seconds turns the look-at back on, and currentCheck stops a second
 * press in that window from starting another check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class MainPanelItemTouchTester : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private bool isDrag;

    public bool currentCheck;

    public void OnPointerDown(PointerEventData eventData)
    {
        MainPanelManager.Instance.StopLookAt();
        MainPanelManager.Instance.PlayTapSound();
        isDrag = true;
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
        yield return new WaitForSeconds(0.1f);
        if (isDrag)
        {
            MainPanelManager.Instance.StartLookAt();
        }

        currentCheck = false;
    }
}
