/*
 * Shows dialogue one sentence at a time in a speech box. Paragraphs come from MainPanelManager as
 * a jagged array, indexed by a 1-based paragraphIndex and by a sentenceIndex that points at the
 * next sentence to show. The first Talk call fades the box in; later calls either cross-fade to
 * the next sentence or fade the whole box out once the paragraph is used up. FinishTalk pauses all
 * DOTween tweens and sets the box to the state the interrupted animation would have reached, using
 * the initedTalk, continuingTalk and faded flags to tell which animation that was. finishedTalk is
 * false while an animation runs and is read through GetFinished.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DialoguePanel : BasePanel
{
    /// <summary>
    /// 1-based, so array access is always dialogueArr[paragraphIndex - 1]; a value of 0 means no
    /// paragraph has been chosen, so the next in-order pick lands on 1.
    /// </summary>
    private int paragraphIndex;
    /// <summary>
    /// Index of the next sentence to show; UpdateTalk post-increments it, so after the first
    /// sentence is shown it holds 1.
    /// </summary>
    private int sentenceIndex;
    private string[][] dialogueArr;
    private float fadeTime = 0.6f;
    /// <summary>
    /// Text length is compared with this value and with twice it to pick one of three box sizes.
    /// </summary>
    private int singleLineCharLength = 16;
    private float txtHeight;
    /// <summary>
    /// Base box height taken at load; every resize scales from it, so repeated resizes do not
    /// compound.
    /// </summary>
    private float textBgHeight;
    private Transform txtTransform;
    private Transform buttonTransform;
    private Transform textBgTransform;
    private Text txtTalk;
    private Image finishSignImage;
    private int inOrder;
    private bool finishedTalk;
    private bool initedTalk;
    /// <summary>
    /// Set by the second and later Talk calls; cleared only when a hide animation completes.
    /// </summary>
    private bool continuingTalk;
    /// <summary>
    /// True between the sentence swap and the end of the fade-in, which tells FinishTalk that the
    /// new sentence is already in place.
    /// </summary>
    private bool faded;
    protected override void Awake()
    {
        base.Awake();
        textBgTransform = transform.Find("TextBG");
        buttonTransform = transform.Find("Button");
        txtTransform = transform.Find("TextBG/Text");
        txtTalk = txtTransform.GetComponent<Text>();
        txtHeight = txtTransform.GetComponent<RectTransform>().rect.height;
        textBgHeight = textBgTransform.GetComponent<RectTransform>().rect.height;
        finishSignImage = transform.Find("TextBG/FinishImage").GetComponent<Image>();
        paragraphIndex = MainPanelManager.Instance.GetInitParagraphIndex();
        // Starts true so GetFinished reports idle before any talk has begun.
        finishedTalk = true;
        initedTalk = false;
        continuingTalk = false;
        faded = false;
    }

    public override void OnEnter()
    {
        base.OnEnter();
    }

    public void Talk()
     {
         // Stays false until an animation's completion callback or FinishTalk sets it back.
         finishedTalk = false;
         if (!initedTalk) {
             InitTalk();
             return;
         }
         ContinueTalk();
     }

    public void FinishTalk() {
        finishedTalk = true;
        // PauseAll stops every DOTween tween, not only this panel's, so the completion callbacks
        // never run; the rest of this method applies their end state by hand.
        DG.Tweening.DOTween.PauseAll();
        if (!continuingTalk) {
            // Interrupted during the first fade-in: the sign and text become fully visible and the
            // background gets its usual 100/255 alpha.
            SetDialogueAlpha(1, 1, 100.0f / 255.0f);
            return;
        }
        // The sentence was already swapped in mid-fade, or there is no stored dialogue to advance,
        // so only the alpha needs restoring.
        if (faded || dialogueArr.Length == 0) {
            SetDialogueAlpha(1, 1);
            return;
        }
        // Sentences left means the fade-out was cut before its callback swapped the text, so the
        // swap happens here; otherwise the hide was cut, so a fresh paragraph is loaded and the
        // box stays visible.
        if (sentenceIndex < dialogueArr[paragraphIndex - 1].Length) {
            UpdateTalk();
            SetDialogueAlpha(1, 1);
        } else {
            InitTalkContent();
            SetDialogueAlpha(1, 1, 100.0f / 255.0f);
        }
    }

    //初始化阶段
    void InitTalk()
    {
        initedTalk = true;
        InitTalkContent();
        InitTalkAnim();
    }

    void ContinueTalk()
    {
        continuingTalk = true;
        faded = false;
        // With an empty array only the placeholder text is shown, and nothing advances.
        if (dialogueArr.Length != 0) {
            if (sentenceIndex < dialogueArr[paragraphIndex - 1].Length) {
                NextScentenceAnim();
            } else {
                HideTalkAnim();
            }
        }
    }
    void InitTalkContent()
    {
        // Reloaded on each initialisation, so changes to the manager's dialogue show up in the
        // next paragraph.
        dialogueArr = MainPanelManager.Instance.GetDialogueArr();
        sentenceIndex = 0;
        if (dialogueArr.Length == 0) {
            txtTalk.text = "hello";
            return;
        }
        // Mode 1 steps through paragraphs in order and wraps; with 3 paragraphs the index goes 3,
        // then 4, which wraps to 1.
        if (MainPanelManager.Instance.GetDialogueInOrder() == 1) {
            paragraphIndex++;
            if (paragraphIndex > dialogueArr.Length) {
                paragraphIndex = 1;
            }
        }
        else {
            // Otherwise a random paragraph different from the current one is drawn. The int
            // overload of Random.Range excludes its upper bound, which gives 1..Length; with a
            // single paragraph the loop ends after one draw.
            int tempParagraphIndex = paragraphIndex;
            while (tempParagraphIndex == paragraphIndex) {
                paragraphIndex = UnityEngine.Random.Range(1, dialogueArr.Length + 1);
                if (dialogueArr.Length == 1) {
                    break;
                }
            }
        }
        UpdateTalk();
    }

    void UpdateTalk() {
            txtTalk.text = dialogueArr[paragraphIndex - 1][sentenceIndex++];
            // With 16 characters per line: 40 characters gives the tallest box (1.7×), 20 gives
            // 1.2×, and 10 keeps the base size.
            if (txtTalk.text.Length > singleLineCharLength * 2) {
                ResizeDialoguePanel(1.7f, 1.5f, -78f, 120.75f);
            } else if (txtTalk.text.Length > singleLineCharLength && txtTalk.text.Length <= singleLineCharLength * 2) {
                ResizeDialoguePanel(1.2f, 1f, -35.79f, 75.62f);
            }
            else {
                ResizeDialoguePanel(1f, 1f, -20f, 80.5f);
            }
    }

    void InitTalkAnim()
    {
        // Starts fully transparent, so the fade-in begins from nothing whatever the previous
        // alphas were.
        SetDialogueAlpha(0, 0, 0);
        txtTalk.DOColor(new Color(0.0f, 0.0f, 0.0f, 1.0f), fadeTime);
        // On completion: marks the talk finished, shows the finish sign and resets the button's
        // touch tester flag.
        textBgTransform.GetComponent<Image>().DOColor(new Color(1.0f, 1.0f, 1.0f, 100.0f / 255.0f), fadeTime).OnComplete(() => {
            finishedTalk = true;
            finishSignImage.color = new Color(1, 1, 1, 1);
            buttonTransform.GetComponent<DialoguePanelTouchTester>().currentCheck = false;
        });
    }

    void NextScentenceAnim()
    {
        txtTalk.DOColor(new Color(0.0f, 0.0f, 0.0f, 0.0f), fadeTime);
        // The swap waits for the sign's fade-out, so the text changes while it is invisible.
        finishSignImage.DOColor(new Color(1, 1, 1, 0.0f), fadeTime).OnComplete(() => {
            UpdateTalk();
            faded = true;
            txtTalk.DOColor(new Color(0.0f, 0.0f, 0.0f, 1.0f), fadeTime).OnComplete(() => {
                finishedTalk = true;
                finishSignImage.color = new Color(1, 1, 1, 1);
                faded = false;
            });
        });
    }

    void HideTalkAnim() {
        txtTalk.DOColor(new Color(0.0f, 0.0f, 0.0f, 0.0f), fadeTime);
        finishSignImage.DOColor(new Color(1, 1, 1, 0.0f), fadeTime);
        // Clearing initedTalk on completion makes the next Talk load a new paragraph and fade the
        // box in again.
        textBgTransform.GetComponent<Image>().DOColor(new Color(1, 1, 1, 0.0f), fadeTime).OnComplete(() => {
            finishedTalk = true;
            initedTalk = false;
            continuingTalk = false;
        });
    }

    void SetDialogueAlpha(float finishSignImageAlpha, float txtTalkAlpha) {
        finishSignImage.color = new Color(1, 1, 1, finishSignImageAlpha);
        txtTalk.color = new Color(0f, 0f, 0f, txtTalkAlpha);
    }

    void SetDialogueAlpha(float finishSignImageAlpha, float txtTalkAlpha, float textBgAlpha) {
        finishSignImage.color = new Color(1, 1, 1, finishSignImageAlpha);
        txtTalk.color = new Color(0f, 0f, 0f, txtTalkAlpha);
        textBgTransform.GetComponent<Image>().color = new Color(1f, 1f , 1f, textBgAlpha);
    }

    /// <summary>
    /// Both heights are scaled from the box's base height captured in Awake; the text's x position
    /// is fixed and only y varies.
    /// </summary>
    void ResizeDialoguePanel(float textBgHeightFactor, float txtHeightFactor, float textBgLocationY, float txtLocationY) {
        textBgTransform.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, textBgHeight * textBgHeightFactor);
        txtTransform.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, textBgHeight * txtHeightFactor);
        textBgTransform.GetComponent<RectTransform>().localPosition = new Vector3(0, textBgLocationY);
        txtTransform.GetComponent<RectTransform>().localPosition = new Vector3(-436.35f, txtLocationY);
    }

    public void HideAnimation()
    {
        // Starts HideTalkAnim's 0.6 s fades, then 0.3 s fades on the same graphics; the completion
        // below resets the same flags and then pauses all tweens.
        HideTalkAnim();
        txtTalk.DOColor(new Color(0.0f, 0.0f, 0.0f, 0.0f), 0.3f);
        finishSignImage.DOColor(new Color(1, 1, 1, 0.0f), 0.3f);
        textBgTransform.GetComponent<Image>().DOColor(new Color(1, 1, 1, 0.0f), 0.3f).OnComplete(() =>
        {
            //隐藏文字
            finishedTalk = true;
            initedTalk = false;
            continuingTalk = false;
            DG.Tweening.DOTween.PauseAll();
        });
    }

    public void EnableDialoguePanel()
    {
        // Turns the button's raycast back on, so the box receives clicks again.
        buttonTransform.GetComponent<Image>().raycastTarget = true;
    }

    public void ResetDialogue() {
        // 0 makes the next in-order pick start at the first paragraph.
        paragraphIndex = 0;
    }

    public void SetParagraphIndex (int paragraphIndex) {
        this.paragraphIndex = paragraphIndex;
    }

    public bool GetFinished () {
        return finishedTalk;
    }
}
