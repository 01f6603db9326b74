/// <summary>
/// Holds one note's id string and its text; ToString renders both as "dialogueId:…,
/// dialogueContent:…".
/// </summary>
public class Dialogue
{
    public Dialogue(string dialogueId, string dialogueContent)
    {
        DialogueId = dialogueId;
        DialogueContent = dialogueContent;
    }

    public string DialogueId { get; set; }

    public string DialogueContent { get; set; }

    public override string ToString()
    {
        return $"dialogueId:{DialogueId}, dialogueContent:{DialogueContent}";
    }
}
