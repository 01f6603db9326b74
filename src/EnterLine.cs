/*
 * On Start, fills a ten-line array of intro texts and shows one line, chosen at random, in this
 * object's Text component.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EnterLine : MonoBehaviour
{
    private string[] enterLines;

    private void Start()
    {
        enterLines = new string[10];
        enterLines[0] = "点击任意键继续";
        enterLines[1] = "你好\n我是ReminderQ";
        enterLines[2] = "你有什么重要的话需要我帮你记住吗？";
        enterLines[3] = "在编辑界面\n左滑可以显示删除按钮";
        enterLines[4] = "在编辑界面\n长按可以调整段落顺序";
        enterLines[5] = "编辑段落时\n使用换行可以将一段话分为多句";
        enterLines[6] = "在设置面板\n可以设置段落播放顺序";
        enterLines[7] = "在设置面板\n可以设置漂浮物是否能够控制音乐播放";
        enterLines[8] = "如果不喜欢场景中的音乐\n可以点击漂浮物关闭";
        enterLines[9] = "入此门者\n当舍弃一切希望";
        // The integer Random.Range excludes its upper bound, so the index runs from 0 to 9 and
        // every line can appear.
        GetComponent<Text>().text = enterLines[UnityEngine.Random.Range(0, enterLines.Length)];
    }
}
