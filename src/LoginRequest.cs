/*
 * Sends login requests under the User request and Login action. On a Success reply, it stores the
 * returned id as the current User and starts the login UI.
 */
using System;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class LoginRequest : BaseRequest
{
    private LoginPanel loginPanel;

    public override void Awake()
    {
        requestCode = RequestCode.User;
        actionCode = ActionCode.Login;
        loginPanel = GetComponent<LoginPanel>();
        base.Awake();
    }

    public override void OnResponse(string data)
    {
        // The reply has the form "code&userId"; s[1] is read only after a Success code, so other
        // replies may carry just the code and are otherwise ignored.
        string[] s = data.Split('&');
        ReturnCode returnCode = (ReturnCode)int.Parse(s[0]);
        if (returnCode == ReturnCode.Success)
        {
            // 初始化User
            string userId = s[1];
            RequestManager.Instance.SetUser(new User(userId));
            LoginPanelManager.Instance.StartLoginAsync();
        }
    }
}
