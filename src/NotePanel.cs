/*
 * Edits one dialogue entry in a text field. On entry it asks MainPanelManager for the index being
 * edited and either loads that entry's text or, for an index past the end of the list, starts
 * empty. On exit it hands the text to the manager both locally and as a request, editing by index
 * or adding a new entry, then fades out and deactivates. The two masks stay disabled during both
 * fades and are re-enabled only after the fade-in.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using Newtonsoft.Json;

public class NotePanel : BasePanel
{
    InputField editingText;
    List<Dialogue> dialogueList;
    /// <summary>
    /// An index equal to or beyond the list's Count means a new entry.
    /// </summary>
    int editingIndex;

    protected override void Awake()
    {
        base.Awake();
        editingText = transform.Find("InputField").GetComponent<InputField>();
        // Fetched once in Awake; OnEnter and OnExit compare the editing index with this list's
        // Count.
        dialogueList = MainPanelManager.Instance.GetDialogueList();
    }

    public override void OnEnter()
    {
        base.OnEnter();
        editingIndex = MainPanelManager.Instance.GetEditingIndex();
        // With 3 entries, index 2 loads the third entry and index 3 opens a blank field.
        if (editingIndex < dialogueList.Count) {
            editingText.text = dialogueList[editingIndex].DialogueContent;
        }
        else {
            editingText.text = "";
        }
        
        EnterAnimation();
    }

    public override void OnExit()
    {
        // The same bounds check as in OnEnter decides between editing and adding; the index is
        // sent as a string. Existing entries are saved even when the text has been cleared.
        if (editingIndex < dialogueList.Count) {
            MainPanelManager.Instance.EditDialogue(editingText.text);
            MainPanelManager.Instance.SendEditDialogueRequest(editingIndex.ToString(), editingText.text);
        }
        else {
            if (!editingText.text.Trim().Equals("")) { //敲了字才上传
                MainPanelManager.Instance.AddDialogue(editingText.text);
                MainPanelManager.Instance.SendAddDialogueRequest(editingText.text);
            }
        }
        HideAnimation();
    }

    void EnterAnimation()
    {
        gameObject.SetActive(true);

        //动画期间不允许触发 (更早取消触发舞花时序问题)
        transform.Find("Mask/Mask1").GetComponent<Image>().enabled = false;
        transform.Find("Mask/Mask2").GetComponent<Image>().enabled = false;
        // The light grey background starts transparent and fades to an alpha of 100/255.
        transform.GetComponent<Image>().color = new Color(245.0f / 255, 245.0f / 255, 245.0f / 255, 0.0f / 255);
        transform.GetComponent<Image>().DOFade(100.0f / 255, 0.3f);
        foreach (Transform child in transform.Find("Border")) {
            child.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            child.GetComponent<Image>().DOColor(new Color(1, 1, 1, 1), 0.3f);
        }
        transform.Find("InputField/Text").GetComponent<Text>().color = new Color(0, 0, 0, 0);
        // When the text fade-in completes, the masks are re-enabled, their touch testers are reset
        // and the input field gets focus.
        transform.Find("InputField/Text").GetComponent<Text>().DOColor(new Color(0, 0, 0, 1), 0.3f).OnComplete(() => {
            transform.Find("Mask/Mask1").GetComponent<Image>().enabled = true;
            transform.Find("Mask/Mask2").GetComponent<Image>().enabled = true;
            transform.Find("Mask/Mask1").GetComponent<MaskTouchTester>().currentCheck = false;
            transform.Find("Mask/Mask2").GetComponent<MaskTouchTester>().currentCheck = false;
            transform.Find("InputField").GetComponent<InputField>().ActivateInputField();
        });
    }

    void HideAnimation()
    {
        // The masks are disabled at once; the panel deactivates when the text fade-out finishes.
        transform.Find("Mask/Mask1").GetComponent<Image>().enabled = false;
        transform.Find("Mask/Mask2").GetComponent<Image>().enabled = false;
        transform.GetComponent<Image>().DOFade(0.0f / 255, 0.3f);
        foreach (Transform child in transform.Find("Border")) {
            child.GetComponent<Image>().DOColor(new Color(1, 1, 1, 0), 0.3f);
        }
        transform.Find("InputField/Text").GetComponent<Text>().DOColor(new Color(0, 0, 0, 0), 0.3f).OnComplete(() => {
            gameObject.SetActive(false);
        });
    }
}
