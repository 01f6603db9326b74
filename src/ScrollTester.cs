/*
 * Auto-scrolls the remember list while a row is dragged. The objects named BottomScroll or
 * TopScroll catch raycasts only while srcIndex is not -1, and while the pointer is over one of
 * them the list content moves 10 units per frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollTester : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    private bool entered;

    private RememberPanel rememberPanel;
    private RectTransform rectTransform;

    private void Start()
    {
        rememberPanel = GameObject.Find("Canvas/RememberPanel(Clone)").GetComponent<RememberPanel>();
        rectTransform = GameObject.Find("RememberPanel(Clone)/Scroll View/Viewport/Content").GetComponent<RectTransform>();
    }
    private void Update()
    {
        if (rememberPanel.srcIndex != -1)
        {
            GetComponent<Image>().raycastTarget = true;

            if (entered)
            {
                // The limit grows with the list length; for example, with 10 dialogues the content
                // moves only while its local y is at most 875 (240 * 10 - 1525).
                if (transform.name == "BottomScroll" && rectTransform.localPosition.y <= 240 * GetComponentInParent<RememberPanel>().dialogueList.Count - 1525)
                {
                    rectTransform.position += new Vector3(0, 10, 0);
                }
                if (transform.name == "TopScroll" && rectTransform.localPosition.y >= 0)
                {
                    rectTransform.position -= new Vector3(0, 10, 0);
                }
            }
        }
        else
        {
            GetComponent<Image>().raycastTarget = false;
        }
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        entered = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        entered = false;
    }
}
