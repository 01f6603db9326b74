/*
 * Checks the note list by building it from the server's answer, where pieces are split on '#' and
 * each piece is 'id$content'. The tests then move, remove, read empty or broken answers, and save
 * and reload the notes, comparing the list after each step.
 */
using Xunit;

/// <summary>
/// The notes' rules that the list, the server and the saved file rest on: ids stay 0..n-1.
/// </summary>
public class DialogueDataTests
{
    private static DialogueData Data(string notes)
    {
        DialogueData data = new DialogueData();
        data.ResponseInitDialogue(notes);
        return data;
    }

    /// <summary>
    /// Writes each note as id=content in list order, so one string checks both the order and the
    /// numbering.
    /// </summary>
    private static string Ids(DialogueData data) => string.Join(",", data.dialogueList.Select(d => d.DialogueId + "=" + d.DialogueContent));

    [Fact]
    public void MovingANoteUpOrDownShiftsTheOthersAndRenumbers()
    {
        DialogueData data = Data("0$a#1$b#2$c#3$d");
        // Moving the note at index 3 to index 1 turns a,b,c,d into a,d,b,c, because the notes from
        // index 1 on shift down one place; every id is then rewritten to the note's new position
        // rather than carried along.
        data.ExchangeDialogue(3, 1);
        Assert.Equal("0=a,1=d,2=b,3=c", Ids(data));
        // The other direction: a leaves index 0 for index 2, so d and b move up one place, giving
        // d,b,a,c.
        data.ExchangeDialogue(0, 2);
        Assert.Equal("0=d,1=b,2=a,3=c", Ids(data));
        // Removing index 1 (b) closes the gap, and a and c drop to ids 1 and 2.
        data.RemoveDialogue(1);
        Assert.Equal("0=d,1=a,2=c", Ids(data));
    }

    [Fact]
    public void AnEmptyAnswerAddsNothingAPieceWithoutIdIsSkippedAndTheFileFormRoundTrips()
    {
        Assert.Empty(Data("").dialogueList);
        // The piece 'b' has no '$' and so no id, so it is dropped while '0$a' is kept.
        Assert.Equal("0=a", Ids(Data("0$a#b")));
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
        // This content holds a newline, which must survive the save to XML and the reload.
        DialogueData data = Data("0$one\ntwo#1$three");
        data.InitDialogueData(path);
        DialogueData read = new DialogueData();
        // Reading the file and turning it back into the server form must give back the exact input
        // string and the same list.
        Assert.Equal("0$one\ntwo#1$three", read.ParseDialogueData(read.ReadLocalDialogueData(path)));
        Assert.Equal(Ids(data), Ids(read));
        File.Delete(path);
    }
}
