/*
 * Binds the Dialogue request code and RemoveDialogue action, then registers through the base
 * class.
 */
using Common;
using UnityEngine;

public class RemoveDialogueRequest : BaseRequest
{
    public override void Awake()
    {
        requestCode = RequestCode.Dialogue;
        actionCode = ActionCode.RemoveDialogue;
        base.Awake();
    }
}
