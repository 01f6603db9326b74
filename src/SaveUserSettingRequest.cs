/*
 * Binds the Save request code and SaveUserSetting action, then registers through the base class.
 */
using Common;
using UnityEngine;

public class SaveUserSettingRequest : BaseRequest
{
    public override void Awake()
    {
        requestCode = RequestCode.Save;
        actionCode = ActionCode.SaveUserSetting;
        base.Awake();
    }
}
