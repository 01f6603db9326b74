/*
 * Keeps the ordered notes in dialogueList and moves them between three forms. The first is an XML
 * file whose DialogueData root holds Dialogue elements. The second is the in-memory list, and the
 * third is a '#'-separated "id$content" string for the server. After moves and removals, the
 * editing methods renumber ids to match list positions. Reading from the file or from the server
 * string appends to the list instead of replacing it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using UnityEngine;

/// <summary>
/// 段落管理类
/// </summary>
public class DialogueData
{
    /// <summary>
    /// Shared by every method below; its order is the note order written to the file and built into
    /// the server string.
    /// </summary>
    public List<Dialogue> dialogueList = new List<Dialogue>();

    #region 读写本地

    /// <summary>
    /// 读取本地 dialogueData
    /// </summary>
    public string ReadLocalDialogueData(string path)
    {
        // 将dialogue格式化到List
        XmlDocument xmlDocument = new XmlDocument();
        // A null resolver stops the parser from fetching external DTDs or entities that the file
        // references.
        xmlDocument.XmlResolver = null;
        xmlDocument.Load(path);
        XmlNode nodeRoot = xmlDocument.SelectSingleNode("DialogueData");
        // Each child is read by position: its first child element is the id and its second is the
        // content, so a Dialogue with fewer than two children throws.
        foreach (XmlNode xmlNode in nodeRoot.ChildNodes)
        {
            string did = xmlNode.ChildNodes[0].InnerText;
            string dcontent = xmlNode.ChildNodes[1].InnerText;
            Dialogue dialogue = new Dialogue(did, dcontent);
            dialogueList.Add(dialogue);
        }

        // 返回dialogueContent
        StringWriter stringWriter = new StringWriter();
        XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter);
        // Writes the loaded document back out as text, so the return value is the file's XML,
        // ready for ParseDialogueData.
        xmlDocument.WriteTo(xmlTextWriter);
        return stringWriter.ToString();
    }

    /// <summary>
    /// 覆盖写入本地 dialogueData
    /// </summary>
    /// <param name="path"></param>
    public void OverwriteDialogueData(string path)
    {
        // 覆盖 XML 文件中的部分，而不是重新创建整个 XML 文件
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.XmlResolver = null;
        // Needs an existing file with a DialogueData root; otherwise nodeRoot is null and
        // RemoveAll throws.
        xmlDocument.Load(path);
        XmlNode nodeRoot = xmlDocument.SelectSingleNode("DialogueData");
        // 先清空 XML 文件中的部分
        nodeRoot.RemoveAll();
        // With the root emptied, one Dialogue element is rebuilt per list entry in list order, so
        // the saved file mirrors dialogueList.
        for (int i = 0; i < dialogueList.Count; i++)
        {
            XmlNode nodeBase = xmlDocument.CreateElement("Dialogue");
            nodeRoot.AppendChild(nodeBase);
            XmlNode nodeDialogueId = xmlDocument.CreateElement("DialogueId");
            XmlNode nodeContent = xmlDocument.CreateElement("DialogueContent");
            nodeDialogueId.InnerText = dialogueList[i].DialogueId;
            nodeContent.InnerText = dialogueList[i].DialogueContent;
            nodeBase.AppendChild(nodeDialogueId);
            nodeBase.AppendChild(nodeContent);
        }

        // Overwrites the file at path with the rebuilt document.
        xmlDocument.Save(path);
    }

    /// <summary>
    /// 初始化本地 dialogueData
    /// </summary>
    public void InitDialogueData(string path)
    {
        // Builds the document from nothing, so unlike OverwriteDialogueData the file need not
        // exist beforehand; an empty list yields an empty DialogueData root.
        XmlDocument xmlDocument = new XmlDocument();
        XmlNode nodeRoot = xmlDocument.CreateElement("DialogueData");
        xmlDocument.AppendChild(nodeRoot);
        for (int i = 0; i < dialogueList.Count; i++)
        {
            XmlNode nodeBase = xmlDocument.CreateElement("Dialogue");
            nodeRoot.AppendChild(nodeBase);
            // 设置段落标识
            XmlNode nodeDialogueId = xmlDocument.CreateElement("DialogueId");
            XmlNode nodeContent = xmlDocument.CreateElement("DialogueContent");
            nodeDialogueId.InnerText = dialogueList[i].DialogueId;
            nodeContent.InnerText = dialogueList[i].DialogueContent;
            nodeBase.AppendChild(nodeDialogueId);
            nodeBase.AppendChild(nodeContent);
        }

        xmlDocument.Save(path);
    }

    #endregion

    #region 操作段落

    /// <summary>
    /// 段落交换
    /// </summary>
    /// <param name="srcIndex">源索引</param>
    /// <param name="destIndex">目标索引</param>
    public void ExchangeDialogue(int srcIndex, int destIndex)
    {
        // Moves the entry rather than swapping it: entries between the two indexes shift one place
        // toward srcIndex and get ids matching their new positions. src is held first because the
        // shifting overwrites its slot. With [A,B,C,D], src 1 and dest 3, C goes to 1, D goes to
        // 2, then B lands at 3, giving [A,C,D,B].
        Dialogue src = dialogueList[srcIndex];
        if (srcIndex < destIndex)
        {
            for (int i = srcIndex + 1;
                 i <= destIndex;
                 i++)
            {
                dialogueList[i - 1] = dialogueList[i];
                dialogueList[i - 1].DialogueId = (i - 1).ToString();
            }
        }
        else if (srcIndex > destIndex)
        {
            // Mirror case: with src 3 and dest 1 on [A,B,C,D], C goes to 3 and B goes to 2, then D
            // lands at 1, giving [A,D,B,C].
            for (int i = srcIndex - 1;
                 i >= destIndex;
                 i--)
            {
                dialogueList[i + 1] = dialogueList[i];
                dialogueList[i + 1].DialogueId = (i + 1).ToString();
            }
        }

        // When srcIndex equals destIndex, neither loop runs and only this entry's id is rewritten;
        // entries outside the moved range keep their ids.
        dialogueList[destIndex] = src;
        dialogueList[destIndex].DialogueId = destIndex.ToString();
    }

    /// <summary>
    /// 段落删除
    /// </summary>
    /// <param name="did"></param>
    public void RemoveDialogue(int did)
    {
        // An out-of-range index throws before anything changes. After the removal every id is
        // rewritten to its position, so removing index 1 from ids 0, 1, 2 leaves ids 0 and 1.
        dialogueList.RemoveAt(did);
        for (int i = 0; i < dialogueList.Count; i++)
        {
            dialogueList[i].DialogueId = i.ToString();
        }
    }

    /// <summary>
    /// 添加段落
    /// </summary>
    /// <param name="dcontent"></param>
    public void AddDialogue(string dcontent)
    {
        // The new id is the count before adding, which equals the new entry's index: with three
        // entries it gets "3".
        Dialogue dialogue = new Dialogue(dialogueList.Count.ToString(), dcontent);
        dialogueList.Add(dialogue);
    }

    /// <summary>
    /// 编辑段落
    /// </summary>
    /// <param name="did"></param>
    /// <param name="dcontent"></param>
    public void EditDialogue(int did, string dcontent)
    {
        // Only the text changes; the id and position stay, and an out-of-range did throws.
        dialogueList[did].DialogueContent = dcontent;
    }

    #endregion

    #region 数据格式转换

    /// <summary>
    /// 解析数据格式，用于传输到服务器
    /// </summary>
    public string ParseDialogueData(string dialogueFileContent)
    {
        // 解析数据，转换为非XML格式的字符串
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.XmlResolver = null;
        // Takes XML text rather than a path, such as the string ReadLocalDialogueData returns.
        xmlDocument.LoadXml(dialogueFileContent);
        XmlNodeList xmlNodeList = xmlDocument.SelectSingleNode("DialogueData").ChildNodes;
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < xmlNodeList.Count; i++)
        {
            string did = xmlNodeList[i].ChildNodes[0].InnerText;
            string dcontent = xmlNodeList[i].ChildNodes[1].InnerText;
            // Each entry becomes id, "$" and escaped content, with "#" between entries but not
            // after the last. Ids 0 and 1 with contents "a#b" and "c" give "0$a%23b#1$c", and an
            // empty list gives "".
            stringBuilder.Append($"{did}" + "$" + $"{EscapeContent(dcontent)}");
            if (i != xmlNodeList.Count - 1)
            {
                stringBuilder.Append("#");
            }
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Percent-encodes '%' and the separators '&amp;', '#' and '$', so a note's text survives the
    /// transfer; ResponseInitDialogue decodes it.
    /// </summary>
    public static string EscapeContent(string dcontent)
    {
        // '%' is replaced first so the '%' signs added by the later replacements are not encoded
        // again: "5%&" becomes "5%25%26", while replacing '&' first would turn it into
        // "5%25%2526".
        return dcontent.Replace("%", "%25").Replace("&", "%26").Replace("#", "%23").Replace("$", "%24");
    }

    public void ResponseInitDialogue(string responsDialogueStr)
    {
        // An empty string adds nothing; otherwise entries are appended to the current list.
        if (responsDialogueStr != "")
        {
            // 解析数据，转换为 List<Dialogue>
            string[] s1 = responsDialogueStr.Split('#');
            foreach (string s in s1)
            {
                // Only ss[0] and ss[1] are read. Any extra "$" pieces are dropped, and a piece
                // without "$" is skipped.
                string[] ss = s.Split('$');
                if (ss.Length > 1)
                {
                    // Uri.UnescapeDataString turns %25, %26, %23 and %24 back into '%', '&', '#'
                    // and '$'; the id is used as received.
                    Dialogue dialogue = new Dialogue(ss[0], Uri.UnescapeDataString(ss[1]));
                    dialogueList.Add(dialogue);
                }
            }
        }
    }

    #endregion
}
