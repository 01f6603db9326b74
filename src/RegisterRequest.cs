/*
 * Sends registration requests under the User request and Register action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Common;

public class RegisterRequest : BaseRequest
{
    private RegisterRequest registerRequest;

    public override void Awake()
    {
        requestCode = RequestCode.User;
        actionCode = ActionCode.Register;
        base.Awake();
    }

    public override void OnResponse(string data)
    {
        // A Success reply is "code&userId": the new id is written to local user data, then login
        // starts, both through RequestManager. Any other code is ignored.
        string[] s = data.Split('&');
        ReturnCode returnCode = (ReturnCode)int.Parse(s[0]);
        if (returnCode == ReturnCode.Success)
        {
            // 记录新注册用户的信息到本地
            string userId = s[1];
            RequestManager.Instance.WriteUserDataAsync(userId);
            RequestManager.Instance.StartLoginAsync();
        }
    }
}
