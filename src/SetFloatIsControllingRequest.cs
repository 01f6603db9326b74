/*
 * Binds the Setting request code and SetFloatIsControlling action, then registers through the base
 * class.
 */
using Common;
using UnityEngine;

public class SetFloatIsControllingRequest : BaseRequest
{
    public override void Awake()
    {
        requestCode = RequestCode.Setting;
        actionCode = ActionCode.SetFloatIsControlling;
        base.Awake();
    }
}
