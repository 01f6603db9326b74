/*
 * Binds the Dialogue request code and UpdateDialogueOnline action, then registers through the base
 * class.
 */
using Common;
using UnityEngine;

public class UpdateDialogueOnlineRequest : BaseRequest
{
    public override void Awake()
    {
        requestCode = RequestCode.Dialogue;
        actionCode = ActionCode.UpdateDialogueOnline;
        base.Awake();
    }
}
