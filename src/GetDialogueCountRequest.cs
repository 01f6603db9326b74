/*
 * Asks the server for the user's saved note count and compares it with the local list.
 */
using System;
using Common;
using UnityEngine;

public class GetDialogueCountRequest : BaseRequest
{
    public override void Awake()
    {
        requestCode = RequestCode.Save;
        actionCode = ActionCode.GetUserDialogueCount;
        base.Awake();
    }

    public override void OnResponse(string data)
    {
        // The reply is "code&count", and both fields are parsed before the code is checked. With
        // Success and 5 notes on the server against 3 locally, DeleteData(5) runs; any other
        // outcome closes the connection.
        string[] s = data.Split('&');
        ReturnCode returnCode = (ReturnCode)(int.Parse(s[0]));
        int dialogueCount = int.Parse(s[1]);
        // 判断服务器保存的段落中，是否存在本地段落中没有的段落
        if (returnCode == ReturnCode.Success && dialogueCount > DialogueManager.Instance.GetDialogueList().Count)
        {
            DataManager.Instance.DeleteData(dialogueCount);
        }
        else
        {
            // 关闭连接
            ClientManager.Instance.CloseSocketAsync();
        }
    }
}
