/*
 * Binds the Setting request code and SetDialogueInOrder action, then registers through the base
 * class.
 */
using Common;
using UnityEngine;

public class SetDialogueInOrderRequest : BaseRequest
{
    public override void Awake()
    {
        requestCode = RequestCode.Setting;
        actionCode = ActionCode.SetDialogueInOrder;
        base.Awake();
    }
}
