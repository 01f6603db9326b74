/*
 * Shows the dialogue entries from MainPanelManager as a scrolling list, rebuilding one
 * DialogueItem prefab row per entry on enter, on resume and after every exchange or removal. Enter
 * and hide fade the rows, the add button and the scroll view background with 0.3 second DOTween
 * tweens. The add button and the mask become usable only once the enter fade of the scroll view
 * has completed. The fields srcIndex and deletingIndex hold -1 for "none" and are shared with the
 * rows, since each row is given this panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Common;
public class RememberPanel : BasePanel
{
    /// <summary>
    /// Fetched once in Awake; every rebuild creates rows from this reference in list order.
    /// </summary>
    public List<Dialogue> dialogueList;
    GameObject dialogueItemUI;
    Transform contentTransform;
    /// <summary>
    /// Latches so enterPos keeps the point where a single touch began rather than where it is now.
    /// </summary>
    public bool touched = false;
    public Vector2 enterPos;
    public int srcIndex;
    public int destIndex;
    public int deletingIndex;
    public bool isDeleting = false;
    public bool moving = false;
    public bool maskDown = false;

    protected override void Awake()
    {
        base.Awake();
        dialogueList = MainPanelManager.Instance.GetDialogueList();
        dialogueItemUI = Resources.Load<GameObject>("Prefabs/Panel/MainPanel/RememberPanel/DialogueItem");
        srcIndex = -1;
        contentTransform = transform.Find("Scroll View/Viewport/Content");
    }


    void Update()
    {
        // Only the first frame with exactly one finger down records enterPos; further fingers
        // neither record nor reset.
        if (Input.touchCount == 1 && !touched)
        {
            enterPos = Input.GetTouch(0).position;
            touched = true;
        }
        else if (Input.touchCount == 0)
        {
            touched = false;
            moving = false;
        }
    }

    public override void OnEnter()
    {
        base.OnEnter();
        gameObject.SetActive(true);
        // Rows are about to be recreated, so an old delete index would point at a row being
        // destroyed.
        deletingIndex = -1;
        CreateAllDialogueItem();
        EnterAnimation();
    }

    public override void OnExit()
    {
        // Exit and pause both fade out and then deactivate the panel.
        HideAnimation();
    }

    public override void OnPause()
    {
        HideAnimation();
    }

    public override void OnResume()
    {
        gameObject.SetActive(true);
        deletingIndex = -1;
        CreateAllDialogueItem();
        EnterAnimation();
    }


    void EnterAnimation()
    {
        // Hidden until the scroll view fade below completes.
        transform.Find("AddButton").gameObject.SetActive(false);

        // Mask初始化
        transform.Find("Mask").GetComponent<Image>().enabled = false;

        // 对话初始化
        foreach (Transform t in transform.Find("Scroll View/Viewport/Content"))
        {
            t.Find("Text").GetComponent<Text>().color = new Color(0, 0, 0, 0);
            t.Find("Text").GetComponent<Text>().DOColor(new Color(0, 0, 0, 1), 0.3f);
            t.Find("Image").GetComponent<Image>().color = new Color(1, 1, 1, 0);
            t.Find("Image").GetComponent<Image>().DOColor(new Color(1, 1, 1, 1), 0.3f);
        }

        // The background starts as fully transparent light grey and fades to alpha 100/255, about
        // 0.39.
        transform.Find("Scroll View").GetComponent<Image>().color = new Color(245 / 255.0f, 245 / 255.0f, 245 / 255.0f, 0);
        transform.Find("Scroll View").GetComponent<Image>().DOFade(100 / 255.0f, 0.3f).OnComplete(() =>
        {
            transform.Find("AddButton").gameObject.SetActive(true);
            transform.Find("AddButton").GetComponent<Image>().color = new Color(1, 1, 1, 0);
            transform.Find("AddButton").GetComponent<Image>().DOColor(new Color(1, 1, 1, 1), 0.3f);
            transform.Find("AddButton/Image").GetComponent<Image>().color = new Color(1, 1, 1, 0);
            transform.Find("AddButton/Image").GetComponent<Image>().DOColor(new Color(1, 1, 1, 1), 0.3f);
            // Mask初始化
            transform.Find("Mask").GetComponent<Button>().enabled = true;
            transform.Find("Mask").GetComponent<MaskTouchTester>().currentCheck = false;
            transform.Find("Mask").GetComponent<Image>().enabled = true;
            MainPanelManager.Instance.ResetTouchedState();
        });

    }

    void HideAnimation()
    {
        transform.Find("Mask").GetComponent<Image>().enabled = false;
        foreach (Transform t in transform.Find("Scroll View/Viewport/Content"))
        {
            t.Find("Text").GetComponent<Text>().DOColor(new Color(0, 0, 0, 0), 0.3f);
            t.Find("Image").GetComponent<Image>().DOColor(new Color(1, 1, 1, 0), 0.3f);
        }

        // Only the row currently showing its delete button fades it; the light red RGB stays while
        // alpha goes to 0.
        if (deletingIndex != -1)
        {
            contentTransform.GetChild(deletingIndex).Find("DeleteButton").GetComponent<Image>().DOColor(new Color(245 / 255.0f, 145 / 255.0f, 145 / 255.0f, 0), 0.3f);
        }

        transform.Find("AddButton").GetComponent<Image>().DOColor(new Color(1, 1, 1, 0), 0.3f);
        transform.Find("AddButton/Image").GetComponent<Image>().DOColor(new Color(1, 1, 1, 0), 0.3f);

        // The target equals the alpha already reached on enter, so this fade mainly waits 0.3
        // seconds, matching the other fades, before deactivating.
        transform.Find("Scroll View").GetComponent<Image>().DOFade(100 / 255.0f, 0.3f).OnComplete(() =>
        {
            transform.Find("AddButton").gameObject.SetActive(false);
            gameObject.SetActive(false);
        });
    }


    public void CreateAllDialogueItem()
    {
        // Destroy takes effect at the end of the frame, so until then the old rows still sit
        // before the new ones under contentTransform.
        foreach (Transform t in contentTransform)
        {
            GameObject.Destroy(t.gameObject);
        }

        for (int i = 0; i < dialogueList.Count; i++)
        {
            GameObject.Instantiate(dialogueItemUI, contentTransform).GetComponent<DialogueItemUI>().SetUIValue(dialogueList[i].DialogueId, dialogueList[i].DialogueContent, this);
        }
    }

    public void ExchangeDialogue(int srcIndex, int destIndex)
    {
        // The parameters hide the fields of the same name; ResetExchangeState below uses the field
        // srcIndex, not the argument.
        MainPanelManager.Instance.ExchangeDialogue(srcIndex, destIndex);
        MainPanelManager.Instance.SendExchangeDialogueRequest(srcIndex, destIndex);
        CreateAllDialogueItem();
        ResetExchangeState();
    }

    public void RemoveDialogue(int did)
    {
        MainPanelManager.Instance.RemoveDialogue(did);
        // The manager's removal request takes the id as a string.
        MainPanelManager.Instance.SendRemoveDialogueRequest(did.ToString());
        CreateAllDialogueItem();
    }

    public void AddDialogue()
    {
        // The index is the list count, one past the last entry, e.g. 3 for three entries, so the
        // Note panel opens on a new slot.
        EditDialogue(dialogueList.Count);
    }

    public void ResetExchangeState()
    {
        // Requires srcIndex to be a valid child index; at -1 GetChild throws.
        contentTransform.GetChild(srcIndex).GetComponent<Button>().enabled = true;
        srcIndex = -1;
        deletingIndex = -1;
        SetAddButtonState(true);
    }

    public void ResetExchangeStateMiss()
    {
        // Clears the selected row's highlight by making its image transparent, without touching
        // its button.
        if (srcIndex != -1)
        {
            contentTransform.GetChild(srcIndex).GetComponent<Image>().color = new Color(0, 0, 0, 0);
            srcIndex = -1;
        }
    }

    public void EditDialogue(int did)
    {
        MainPanelManager.Instance.SetEditingIndex(did);
        MainPanelManager.Instance.PushPanel(UIPanelType.Note);
    }

    public void SetAddButtonState(bool b)
    {
        transform.Find("AddButton").gameObject.SetActive(b);
    }

    public void DisableRemoveButton()
    {
        // Requires deletingIndex to name an existing row; it is then cleared to -1.
        contentTransform.GetChild(deletingIndex).GetComponent<DialogueItemUI>().SetRemoveButtonState(false);
        deletingIndex = -1;
    }
    public bool GetAddButtonLock()
    {
        return transform.Find("AddButton").GetComponent<AddButton>().GetAddButtonLock();
    }
}
