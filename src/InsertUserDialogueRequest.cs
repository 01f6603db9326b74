/*
 * Binds the Save request code and InsertUserDialogue action, then registers through the base
 * class.
 */
using Common;
using UnityEngine;

public class InsertUserDialogueRequest : BaseRequest
{
    public override void Awake()
    {
        requestCode = RequestCode.Save;
        actionCode = ActionCode.InsertUserDialogue;
        base.Awake();
    }
}
