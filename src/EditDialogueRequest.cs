/*
 * Binds the Dialogue request code and EditDialogue action, then registers through the base class.
 */
using Common;
using UnityEngine;

public class EditDialogueRequest : BaseRequest
{
    public override void Awake()
    {
        requestCode = RequestCode.Dialogue;
        actionCode = ActionCode.EditDialogue;
        base.Awake();
    }
}
