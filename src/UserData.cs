/*
 * Reads and writes the local file that holds the user id as the text of a UserId element under a
 * UserData root.
 */
using System;
using System.Xml;
using UnityEngine;

public class UserData
{
    /// <summary>
    /// 读取本地 UserData
    /// </summary>
    /// <param name="path"></param>
    /// <returns>返回用户id</returns>
    public String ReadUserData(string path)
    {
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.XmlResolver = null;
        xmlDocument.Load(path);
        XmlNode nodeRoot = xmlDocument.SelectSingleNode("UserData");
        // SelectSingleNode returns null when a node is missing, so a file without UserData or
        // UserId throws on the next access.
        XmlNode nodeUserId = nodeRoot.SelectSingleNode("UserId");

        string userId = nodeUserId.InnerText;
        return userId;
    }

    /// <summary>
    /// 写入本地 UserData
    /// </summary>
    /// <param name="path"></param>
    /// <param name="userId"></param>
    public void WriteUserData(string path, string userId)
    {
        // Builds a new document, so Save replaces any existing file instead of merging into it.
        XmlDocument xmlDocument = new XmlDocument();
        XmlNode nodeRoot = xmlDocument.CreateElement("UserData");
        xmlDocument.AppendChild(nodeRoot);
        XmlNode nodeUserId = xmlDocument.CreateElement("UserId");
        nodeUserId.InnerText = userId;
        nodeRoot.AppendChild(nodeUserId);
        xmlDocument.Save(path);
    }
}
