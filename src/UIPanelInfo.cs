/*
 * A Unity-serialized panel entry. After deserializing, panelTypeString is parsed into the enum
 * field panelType, and Enum.Parse throws if no UIPanelType name matches.
 */
using UnityEngine;


[System.Serializable]
public class UIPanelInfo : ISerializationCallbackReceiver
{
    [System.NonSerialized]
    public UIPanelType panelType;        //运行时反序列化成功！

    public string panelTypeString;
    public string path;

    public void OnAfterDeserialize()
    {
        UIPanelType type = (UIPanelType)System.Enum.Parse(typeof(UIPanelType), panelTypeString);
        panelType = type;
    }

    public void OnBeforeSerialize()
    {
    }
}
