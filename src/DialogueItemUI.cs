/*
 * Drives one row of the remember-panel dialogue list and turns raw touches into tap-to-edit,
 * drag-to-reorder and slide-to-delete gestures. Each frame Update builds a Border around the row.
 * On a single touch inside it, Update starts CheckDown, which waits 0.1 s and compares the finger
 * with RememberPanel.enterPos to classify the gesture. State is shared through RememberPanel's
 * public fields: srcIndex marks the dragged row, deletingIndex marks the row showing its delete
 * button, and maskDown, isDeleting and moving gate the checks. When the touch ends over a row
 * during a drag, the two rows are exchanged.
 */
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;

public class DialogueItemUI : MonoBehaviour
{
    private Text dcontentText;          //对话文本
    private string did;                 //当前的一号唯一标识(在内存DaialogueParagraph中用索引器标识访问的)    

    private RememberPanel rememberPanel;//RememberPanel刷新

    private Rect itemRect;
    private Border border; 
    /// <summary>
    /// True while the single touch is over this row; it is read when the touch ends to decide
    /// whether this row is the drop target.
    /// </summary>
    private bool hangOn;

    /// <summary>
    /// Latched on the first frame a touch is over the row so that CheckDown starts once per touch;
    /// cleared once there is no longer exactly one touch.
    /// </summary>
    private bool touched;

    private bool currentCheck;          //当前是否在判断触控类型

    /// <summary>
    /// This is the result of CheckTouchType, which never returns UpDownSlide.
    /// </summary>
    private enum TouchType
    {
        Unknown,      //未知(触控前, 多点位触控, 点击时间过长)
        Drag,         //拖拽(无位置变换)
        LeftSlide,    //左移
        RightSlide,   //右移
        UpDownSlide   //后定义(不作试用判定)...
    }

    void Awake()
    {
        dcontentText = transform.Find("Text").GetComponent<Text>();

        GetComponent<Button>().onClick.AddListener(EditDialogue);

        itemRect = GetComponent<RectTransform>().rect;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount == 1)
        {
            // The hit box is rebuilt every frame because the row moves as the list scrolls. For
            // example, centre (500, 800) with a 1000x240 rect gives top 920, bottom 680, left 0
            // and right 1000.
            border = new Border(transform.position.y + itemRect.height / 2, transform.position.y - itemRect.height / 2, transform.position.x - itemRect.width / 2, transform.position.x + itemRect.width / 2);

            // RememberMaskTouchTester sets maskDown while its mask is pressed, which stops rows
            // from reacting.
            if (border.ContainPoint(Input.GetTouch(0).position) && !rememberPanel.maskDown)
            {
                hangOn = true;

                if (!touched)
                {
                    touched = true;
                    if (!currentCheck)
                    {
                        StartCoroutine(CheckDown());
                    }

                }

                // While another row is being dragged, hovering over this row tints it as a drop
                // target; the source row keeps its own tint.
                if (rememberPanel.srcIndex != -1 && rememberPanel.srcIndex != int.Parse(did))
                {
                    GetComponent<Image>().color = new Color(221 / 255f, 1f, 204 / 255f, 100 / 255f);
                }
            }
            else
            {
                hangOn = false;

                // Clears the tint when the finger leaves, except on the row being dragged.
                if (rememberPanel.srcIndex != int.Parse(did))
                {
                    GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                }
            }
        }
        else
        {
            touched = false;

            // The touch ended over this row during a drag, so this row becomes destIndex and the
            // rows are swapped. Dropping on the source row itself calls ExchangeDialogue with
            // equal indices and plays no sound.
            if (rememberPanel.srcIndex >= 0 && hangOn)
            {
                if(rememberPanel.srcIndex != int.Parse(did))
                {
                    MainPanelManager.Instance.PlayFinishDragSound();
                }               

                rememberPanel.destIndex = int.Parse(did);
                
                rememberPanel.ExchangeDialogue(rememberPanel.srcIndex, rememberPanel.destIndex);
            }

            // Reset on every frame without exactly one touch, so these flags only last for one
            // touch.
            rememberPanel.isDeleting = false;
            rememberPanel.maskDown = false;
        }
    }


    /*----------反复延时判定(为了更好地对变量赋初始化值)--------*/
    IEnumerator CheckDown()
    {

        // The whole check is skipped while moving is set; it is set below when a touch proves to
        // be neither a drag nor a slide.
        if (!rememberPanel.moving)  //记忆友邻拖拽刷新 
        {
            currentCheck = true;

            // Scrolling is blocked during the 0.1 s wait so the list does not move before the
            // gesture is known.
            SetScrollViewState(false);
            yield return new WaitForSeconds(0.1f);

            //1.检测触控类型
            Vector2 currentPos = Vector2.zero;
            // If the finger lifted, or a second finger landed during the wait, currentPos stays
            // zero.
            if(Input.touchCount == 1)
            {
                currentPos = Input.GetTouch(0).position;
            }

            // A finger that has not moved from enterPos counts as a drag, which acts as a long
            // press; a drag also needs both lock checks to return true.
            if (CheckTouchType(currentPos, rememberPanel.enterPos) == TouchType.Drag    &&
                GetPetalLockAnim()                                                      &&
                GetAddButtonLock())
            {

  
                MainPanelManager.Instance.PlayStartDragSound();

                // The button is disabled so that releasing the drag does not also run
                // EditDialogue.
                GetComponent<Button>().enabled = false;
                rememberPanel.srcIndex = int.Parse(did);                                    //记录当前拖拽的索引
                GetComponent<Image>().color = new Color(1f, 217 / 255f, 162 / 255f, 100 / 255f);

            }
            else if (rememberPanel.srcIndex == -1)
            {
                // A zero currentPos (the touch is gone) is excluded. For example, enterPos (600,
                // 500) and currentPos (450, 520) give dx -150 and slope 0.13, which is a left
                // slide.
                if(currentPos != Vector2.zero && CheckTouchType(currentPos, rememberPanel.enterPos) == TouchType.LeftSlide)     //判断类型..2.3都是撤销上次的2(3)
                {
                   if(!rememberPanel.isDeleting)
                    {

                        MainPanelManager.Instance.PlayDeleteSlideSound();

                        // If no row is showing its delete button, the add button is hidden;
                        // otherwise the other row's delete button is closed first, so only one
                        // stays open.
                        if (rememberPanel.deletingIndex == -1)
                        {
                            rememberPanel.SetAddButtonState(false);
                        }
                        else if(rememberPanel.deletingIndex != -1)
                        {
                            rememberPanel.DisableRemoveButton();
                        }                       

                        SetRemoveButtonState(true);
                        rememberPanel.deletingIndex = int.Parse(did);
                        rememberPanel.isDeleting = true;
                       
                    }
                   
                   if (transform.parent.GetComponent<RectTransform>().localPosition.y < -10f)
                   {
                       SetScrollViewState(true);
                   }                  
                }

                else if (CheckTouchType(currentPos, rememberPanel.enterPos) == TouchType.RightSlide)
                {

                   if(rememberPanel.deletingIndex != -1)
                    {
                        MainPanelManager.Instance.PlayDeleteSlideSound();

                        rememberPanel.DisableRemoveButton();
                        rememberPanel.SetAddButtonState(true);
                    }

                    if(transform.parent.GetComponent<RectTransform>().localPosition.y < -10f)
                    {
                        SetScrollViewState(true);
                    }
                }

                else
                {
                    // The touch is neither a drag nor a horizontal slide, so it is treated as a
                    // scroll.
                    SetScrollViewState(true);
                    rememberPanel.moving = true;
                }
            }

            currentCheck = false;
        } 
    }





    /*-----用于判定是滑动还是拖动(开销为1 * 1、4 * 1)----*/
    private TouchType CheckTouchType(Vector2 currentPos, Vector2 enterPos)
    {
        //1.1
        if (currentPos == enterPos)
        {
            return TouchType.Drag;
        }

        //1.2
        if (Mathf.Abs((currentPos.y - enterPos.y) / (currentPos.x - enterPos.x)) <= 1 && currentPos.x - enterPos.x > 100)
        {
            // A slope of at most 1 means the motion is mostly horizontal. For example, (100, 300)
            // to (250, 360) gives slope 0.4 and dx 150, which is a right slide.
            return TouchType.RightSlide;
        }

        //1.3
        if (Mathf.Abs((currentPos.y - enterPos.y) / (currentPos.x - enterPos.x)) <= 1 && currentPos.x - enterPos.x < -100)
        {
            return TouchType.LeftSlide;
        }
        // Mostly vertical moves, and horizontal moves of 100 pixels or less, return Unknown.
        return TouchType.Unknown;
    }


    /*------------开启、屏蔽ScrollView----------*/
    private void SetScrollViewState(bool b)
    {
        // Looks the scroll view up by name on each call, so it depends on the instantiated object
        // keeping the name RememberPanel(Clone).
        GameObject.Find("RememberPanel(Clone)/Scroll View").GetComponent<ScrollRect>().vertical = b;
    }


    /*-------移除按钮激活、关闭状态设置---------*/
    public void SetRemoveButtonState(bool b)
    {
        transform.Find("DeleteButton").gameObject.SetActive(b);
    }

    /*----------四个功能函数(进行对话管理)----------*/
    private void EditDialogue()
    {
        MainPanelManager.Instance.PlayTapSound();

        MainPanelManager.Instance.SetParagraphIndex(int.Parse(did));
        rememberPanel.EditDialogue(int.Parse(did));                           
    }
    //设置对话数据
    public void SetUIValue(string did, string dcontent, RememberPanel rememberPanel)
    {
        // Call this right after the row is created: Update and every gesture handler read
        // rememberPanel and parse did, which must be an integer string.
        this.did = did;
        dcontentText.text = dcontent;

        this.rememberPanel = rememberPanel;
    }

    //删除对话数据
    public void RemoveDialogue()
    {
        // Clears deletingIndex and shows the add button before removing the row, so the panel
        // leaves delete mode.
        rememberPanel.deletingIndex = -1;
        rememberPanel.SetAddButtonState(true);
        rememberPanel.RemoveDialogue(int.Parse(did));
    }

    //为了当前类UI与PetalTouchTester交互
    public bool GetPetalLockAnim()
    {
        // A drag starts only while this lock from MainPanelManager is true.
        return MainPanelManager.Instance.GetPetalLock();
    }

    //为了当前类UI与RememberPanel交互
    public bool GetAddButtonLock()
    {
        // A drag also needs the panel's add-button lock to be true.
        return rememberPanel.GetAddButtonLock();
    }
}
