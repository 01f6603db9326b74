/*
 * Parses an XML string with a MusicList root into musicList, one Music per child, reading the
 * first child element as the id and the second as the name.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// 歌曲列表(歌曲数据类)
/// </summary>
public class MusicData
{
    public List<Music> musicList = new List<Music>();
    
    public void ReadXmlContent(string xmlContent)
    {
        // 将music格式化到List
        XmlDocument xmlDocument = new XmlDocument();
        // External DTDs and entities are not resolved.
        xmlDocument.XmlResolver = null;
        xmlDocument.LoadXml(xmlContent);
        XmlNode nodeRoot = xmlDocument.SelectSingleNode("MusicList");
        // Entries are appended to musicList; a missing MusicList root makes nodeRoot null, and the
        // loop throws.
        foreach (XmlNode xmlNode in nodeRoot.ChildNodes)
        {
            string mid = xmlNode.ChildNodes[0].InnerText;
            string mname = xmlNode.ChildNodes[1].InnerText;
            Music music = new Music(mid, mname);
            musicList.Add(music);
        }
    }
}
