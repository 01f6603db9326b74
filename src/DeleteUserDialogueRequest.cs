/*
 * Binds the Save request code and DeleteUserDialogue action, then registers through the base
 * class.
 */
using Common;
using UnityEngine;

public class DeleteUserDialogueRequest : BaseRequest
{
    public override void Awake()
    {
        requestCode = RequestCode.Save;
        actionCode = ActionCode.DeleteUserDialogue;
        base.Awake();
    }
}
