/*
 * Binds the Dialogue request code and ExchangeDialogue action, then registers through the base
 * class.
 */
using Common;
using UnityEngine;

public class ExchangeDialogueRequest : BaseRequest
{
    public override void Awake()
    {
        requestCode = RequestCode.Dialogue;
        actionCode = ActionCode.ExchangeDialogue;
        base.Awake();
    }
}
