/*
 * Stops the Live2D model's look-at when a pointer goes down on this element.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ContentTouchTester : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        Live2DManager.Instance.StopLookAt();
    }

}
