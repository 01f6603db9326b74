/*
 * Sets the Dialogue request code and AddDialogue action before base registration; replies go to
 * the empty base handler.
 */
using Common;

public class AddDialogueRequest : BaseRequest
{
    public override void Awake()
    {
        requestCode = RequestCode.Dialogue;
        actionCode = ActionCode.AddDialogue;
        base.Awake();
    }

    public override void OnResponse(string data)
    {
        base.OnResponse(data);
    }
}
