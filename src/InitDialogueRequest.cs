/*
 * Requests the note list from the server and passes a successful payload on to RequestManager.
 */
using System;
using Common;
using UnityEngine;

public class InitDialogueRequest : BaseRequest
{
    public override void Awake()
    {
        requestCode = RequestCode.Dialogue;
        actionCode = ActionCode.InitDialogue;
        base.Awake();
    }

    public override void OnResponse(string data)
    {
        // The reply is "code&payload". On InitSuccess only s[1] goes to ResponseInitDialogue, so
        // text after a second '&' is dropped; other codes log the raw reply.
        string[] s = data.Split('&');
        ReturnCode returnCode = (ReturnCode)int.Parse(s[0]);
        if (returnCode == ReturnCode.InitSuccess)
        {
            string responseDialogueStr = s[1];
            RequestManager.Instance.ResponseInitDialogue(responseDialogueStr);
        }
        else
        {
            Debug.Log(data);
        }
    }
}
