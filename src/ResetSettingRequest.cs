/*
 * Binds the Setting request code and ResetSetting action, then registers through the base class.
 */
using Common;
using UnityEngine;

public class ResetSettingRequest : BaseRequest
{
    public override void Awake()
    {
        requestCode = RequestCode.Setting;
        actionCode = ActionCode.ResetSetting;
        base.Awake();
    }
}
