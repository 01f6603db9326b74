/*
 * Plays the tap sound when the child named Button is clicked, then asks the enclosing
 * DialogueItemUI to remove its dialogue.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeleteButton : MonoBehaviour
{
    private void Start()
    {
        transform.Find("Button").GetComponent<Button>().onClick.AddListener(DeleteItem);
    }

    // 触发按钮下完成删除操作
    private void DeleteItem()
    {
        MainPanelManager.Instance.PlayTapSound();
        GetComponentInParent<DialogueItemUI>().RemoveDialogue();
    }
}
