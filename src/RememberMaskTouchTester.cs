/*
 * Watches a mask over the remember panel. Pointer down and up set RememberPanel.maskDown, which
 * DialogueItemUI checks so that rows ignore touches while the mask is pressed. Each frame with a
 * single touch, it tracks whether the finger is over the mask; when such a touch ends over it, it
 * asks the panel to reset its exchange state.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RememberMaskTouchTester : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private Rect itemRect;
    private Border border;
    private bool hangOn;

    private RememberPanel rememberPanel;

    // Start is called before the first frame update
    void Start()
    {
        itemRect = GetComponent<RectTransform>().rect;

        // A RememberPanel must exist on this object or one of its parents.
        rememberPanel = GetComponentInParent<RememberPanel>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount == 1)
        {
            border = new Border(transform.position.y + itemRect.height / 2, transform.position.y - itemRect.height / 2, transform.position.x - itemRect.width / 2, transform.position.x + itemRect.width / 2);

            if (border.ContainPoint(Input.GetTouch(0).position))
            {
                hangOn = true;
            }
            else
            {
                hangOn = false;
            }
        }
        else
        {

            if (hangOn)
            {
                rememberPanel.ResetExchangeStateMiss();
                hangOn = false;
            }
        }
    }


    public void OnPointerDown(PointerEventData eventData)
    {
        rememberPanel.maskDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        rememberPanel.maskDown = false;
    }
}
