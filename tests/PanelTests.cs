/*
 * Exercises the home screen after Phone.EnterMain, with notes seeded through Phone.Notes into
 * DialogueData.xml. Taps, presses, drags, typing, slider sets and back keys follow, and results
 * are read from the printed shows and the server log. Lines starting "< " in that log are requests
 * as received, each body beginning with user id 1, and the bracketed "online [...]" lines list the
 * notes after a change.
 */
using Xunit;

/// <summary>
/// The home screen's panels: speech, menu, notes list and editor, settings, back.
/// </summary>
public class PanelTests
{
    /// <summary>
    /// This is a tap at screen point 540,1200 followed by 0.8 seconds, after which the tests expect
    /// the spoken text at full alpha.
    /// </summary>
    private const string Talk = "tap 540 1200\nwait 0.8\n";

    private static string Bubble(string show) => Phone.Line(show, "      Text |");

    [Fact]
    public void TapsSpeakTheNotesOneSentenceATimeThenFadeOut()
    {
        using Phone phone = new Phone();
        // The first note holds two lines, which are spoken on separate taps.
        phone.Write("DialogueData.xml", Phone.Notes("one\ntwo", "three"));
        // Taps 1 and 2 speak the two lines, tap 3 fades the bubble out, and tap 4 starts the next
        // note, "three".
        string[] shows = phone.Play(Phone.EnterMain + Talk + "show\ntap 540 1200\nwait 1.4\nshow\n" + Talk + "show\n" + Talk + "show");
        Assert.Contains("Text \"one\" alpha 1.00", shows[1]);
        Assert.Contains("Text \"two\" alpha 1.00", shows[2]);
        Assert.Contains("TextBG | Image alpha 0.00", shows[3]);
        Assert.Contains("Text \"three\" alpha 1.00", shows[4]);
    }

    [Fact]
    public void RandomOrderNeverRepeatsANoteAndNoNotesSayHello()
    {
        using Phone phone = new Phone();
        phone.Write("DialogueData.xml", Phone.Notes("A", "B"));
        phone.Write("PlayerPrefs.json", "{\"DialogueInOrder\": 0}");
        // Shows come after taps 1, 3 and 5, since every other tap fades the bubble; with two notes
        // and no repeats, the first and third shows must match.
        string[] shows = phone.Play(Phone.EnterMain + Talk + "show\n" + Talk + Talk + "show\n" + Talk + Talk + "show");
        Assert.NotEqual(Bubble(shows[1]), Bubble(shows[2]));
        Assert.Equal(Bubble(shows[1]), Bubble(shows[3]));

        File.Delete(Path.Combine(phone.DataPath, "DialogueData.xml"));
        using Phone empty = new Phone();
        shows = empty.Play(Phone.EnterMain + Talk + Talk + Talk + "show");
        Assert.Contains("Text \"hello\" alpha 1.00", shows[1]);
        Assert.DoesNotContain("Exception", shows[0]);
    }

    [Fact]
    public void ATapDuringTheFadeFinishesIt()
    {
        using Phone phone = new Phone();
        phone.Write("DialogueData.xml", Phone.Notes("one"));
        // The second tap comes 0.2 seconds in, mid-fade, and sets the text to full alpha, while
        // the background is at 0.39 at that moment.
        string[] shows = phone.Play(Phone.EnterMain + "tap 540 1200\nwait 0.2\ntap 540 1200\nshow");
        Assert.Contains("Text \"one\" alpha 1.00", shows[1]);
        Assert.Contains("TextBG | Image alpha 0.39", shows[1]);
    }

    [Fact]
    public void MenuUnfoldsAndFoldsByTapOrBackKey()
    {
        using Phone phone = new Phone();
        string[] shows = phone.Play(Phone.EnterMain + "tap Canvas/MainPanel(Clone)\nwait 0.5\nshow\ntap Canvas/MainPanel(Clone)\nwait 0.5\nshow\n"
            + "tap Canvas/MainPanel(Clone)\nwait 0.5\nkey Escape\nwait 0.5\nshow");
        Assert.Contains("Edit | Text \"编辑\" alpha 1.00", shows[1]);
        Assert.Contains("Setting | Text \"设置\" alpha 1.00", shows[1]);
        Assert.DoesNotContain("Edit |", shows[2]);
        Assert.DoesNotContain("Edit |", shows[3]);
        Assert.DoesNotContain("SaveUserSetting", phone.ServerLog);
    }

    [Fact]
    public void EditingARowSavesAndSendsItAndGoesHome()
    {
        using Phone phone = new Phone();
        phone.Write("DialogueData.xml", Phone.Notes("a", "b"));
        // Row plus an index names a row of the list; tapping row 1 opens the editor holding "b",
        // and tapping Mask/Mask1 then sends the typed "b2".
        string[] shows = phone.Play(Phone.EnterMain + Phone.OpenList + "show\ntap " + Phone.Row + "1\nwait 0.8\nshow\n"
            + "type Canvas/NotePanel(Clone)/InputField b2\ntap Canvas/NotePanel(Clone)/Mask/Mask1\nwait 0.8\nshow");
        Assert.Contains("DialogueItem(Clone) | Image alpha 0.00\n            Text | Text \"a\"", shows[1]);
        Assert.Contains("DialogueItem(Clone) | Image alpha 0.00\n            Text | Text \"b\"", shows[1]);
        Assert.Contains("InputField | InputField \"b\"", shows[2]);
        Assert.Contains("< EditDialogue 1&1&b2", phone.ServerLog);
        Assert.Contains("online [a | b2]", phone.ServerLog);
        Assert.Contains("MainPanel(Clone) | Image alpha 1.00", shows[3]);
        Assert.DoesNotContain("NotePanel", shows[3]);
        Assert.DoesNotContain("RememberPanel", shows[3]);
    }

    [Fact]
    public void AddButtonAddsTypedTextButNotBlankText()
    {
        using Phone phone = new Phone();
        phone.Write("DialogueData.xml", Phone.Notes("a"));
        // Add opens an empty editor; the first time the script types "c" and leaves by Mask2, the
        // second time it types only spaces and leaves by Escape.
        const string Add = "tap Canvas/RememberPanel(Clone)/AddButton\nwait 0.8\n";
        string[] shows = phone.Play(Phone.EnterMain + Phone.OpenList + Add + "show\ntype Canvas/NotePanel(Clone)/InputField c\n"
            + "tap Canvas/NotePanel(Clone)/Mask/Mask2\nwait 0.8\n" + Phone.OpenList + Add
            + "type Canvas/NotePanel(Clone)/InputField   \nkey Escape\nwait 0.8\nshow");
        Assert.Contains("InputField | InputField \"\"", shows[1]);
        // The spaces-only note is dropped, so there is one AddDialogue, and the log ends with the
        // two-note list and an empty saved list before closing.
        Assert.Single(phone.ServerLog.Split("< AddDialogue").Skip(1));
        Assert.Contains("< AddDialogue 1&c", phone.ServerLog);
        Assert.Contains("online [a | c] saved []\nclosed", phone.ServerLog);
        Assert.Equal(2, shows[2].Split("DialogueItem(Clone)").Length - 1);
    }

    [Fact]
    public void SlidesShowAndHideTheDeleteButtonWhichRemovesTheNote()
    {
        using Phone phone = new Phone();
        phone.Write("DialogueData.xml", Phone.Notes("a", "b", "c"));
        // Left presses at 540,1604 and drags 200 units left over 0.2 seconds, which reveals the
        // delete button; the reverse drag hides it again.
        const string Left = "press 540 1604\nmove 340 1604\nwait 0.2\nrelease\nwait 0.2\n";
        string[] shows = phone.Play(Phone.EnterMain + Phone.OpenList + Left + "show\npress 340 1604\nmove 540 1604\nwait 0.2\nrelease\nwait 0.2\nshow\n"
            + Left + "tap " + Phone.Row + "0/DeleteButton/Button\nwait 0.5\nshow\nkey Escape\nwait 0.5\nkey Escape");
        Assert.Contains("DeleteButton", shows[1]);
        Assert.DoesNotContain("DeleteButton", shows[2]);
        Assert.Contains("< RemoveDialogue 1&0", phone.ServerLog);
        Assert.Contains("online [b | c]", phone.ServerLog);
        Assert.Equal(2, shows[3].Split("DialogueItem(Clone)").Length - 1);
        Assert.DoesNotContain("< EditDialogue", phone.ServerLog);
        // No edit is sent; the remaining notes go out renumbered from 0 as index$text pairs joined
        // by #.
        Assert.Contains("< InsertUserDialogue 1&0$b#1$c", phone.ServerLog);
    }

    [Fact]
    public void HoldingARowAndDroppingItOnAnotherMovesIt()
    {
        using Phone phone = new Phone();
        phone.Write("DialogueData.xml", Phone.Notes("a", "b", "c"));
        // Holding 0.3 seconds before moving starts a drag; row 0 dropped at y 1124 lands as row 2,
        // and the second drag, toward 1822, sends nothing.
        string[] shows = phone.Play(Phone.EnterMain + Phone.OpenList + "press 540 1604\nwait 0.3\nmove 540 1124\nwait 0.1\nrelease\nwait 0.3\nshow\n"
            + "press 540 1604\nwait 0.3\nmove 540 1822\nwait 0.1\nrelease\nwait 0.3\nshow");
        Assert.Contains("< ExchangeDialogue 1&0&2", phone.ServerLog);
        // The result is a move, not a swap: "a" goes to the end and "b" and "c" shift up.
        Assert.Contains("online [b | c | a]", phone.ServerLog);
        Assert.Single(phone.ServerLog.Split("< ExchangeDialogue").Skip(1));
        string Rows(string show) => string.Concat(show.Split('\n').Where(l => l.StartsWith("            Text |")));
        Assert.Equal(Rows(shows[1]), Rows(shows[2]));
        Assert.StartsWith("            Text | Text \"b\"", Rows(shows[1]));
    }

    [Fact]
    public void TheBottomStripScrollsTheListUnderAHeldRow()
    {
        using Phone phone = new Phone();
        phone.Write("DialogueData.xml", Phone.Notes("0", "1", "2", "3", "4", "5", "6"));
        // The 0.6-second hold at y 290 lets the list scroll before release.
        phone.Play(Phone.EnterMain + Phone.OpenList + "press 540 1604\nwait 0.3\nmove 540 290\nwait 0.6\nrelease\nwait 0.3");
        // Unscrolled, the finger would be over row 5.
        Assert.Contains("< ExchangeDialogue 1&0&6", phone.ServerLog);
    }

    [Fact]
    public void SettingsChangeAtOnceAreSentAndReset()
    {
        using Phone phone = new Phone();
        const string Content = "Canvas/SettingPanel(Clone)/Content/";
        // Opens settings and shows the defaults, changes the sliders and toggles, taps Random a
        // second time, then taps Reset.
        string[] shows = phone.Play(Phone.EnterMain + "tap Canvas/MainPanel(Clone)\nwait 0.5\ntap Canvas/MainPanel(Clone)/Setting\nwait 0.8\nshow\n"
            + $"set {Content}Music/Slider 0.3\nset {Content}Sound/Slider 0.5\ntap {Content}Order/Random/Background\n"
            + $"tap {Content}Float/ControlMusic/Background\ntap {Content}Order/Random/Background\nwait 0.3\nshow\n"
            + $"tap {Content}Reset/Image\nwait 0.3\nshow");
        Assert.Contains("Slider | Slider 0.80", shows[1]);
        // [^$]* spans lines but not a dollar sign, so InOrder's line must come before Random's.
        Assert.Matches("InOrder \\| Toggle on[^$]*Random \\| Toggle off", shows[1]);
        Assert.Matches("ControlMusic \\| Toggle off[^$]*Decorate \\| Toggle on", shows[1]);
        Assert.Contains("MusicSource | AudioSource Morning volume 0.30 playing", shows[2]);
        Assert.Contains("SoundSource | AudioSource - volume 0.50", shows[2]);
        Assert.Matches("InOrder \\| Toggle off[^$]*Random \\| Toggle on", shows[2]);
        Assert.Matches("ControlMusic \\| Toggle on[^$]*Decorate \\| Toggle off", shows[2]);
        // Each request is matched together with its newline, so the body must end there;
        // ResetSetting carries 0.8, 0.8, 1 and 0, matching the values shown after the reset.
        foreach (string request in new[] { "SetMusicVolume 1&0.3", "SetSoundVolume 1&0.5", "SetDialogueInOrder 1&0", "SetFloatIsControlling 1&1", "ResetSetting 1&0.8&0.8&1&0" })
        {
            Assert.Contains("< " + request + "\n", phone.ServerLog);
        }
        // Tapping Random while it is already on sends no second request.
        Assert.Single(phone.ServerLog.Split("< SetDialogueInOrder 1&0").Skip(1));
        Assert.Contains("MusicSource | AudioSource Morning volume 0.80 playing", shows[3]);
        Assert.Matches("InOrder \\| Toggle on[^$]*Random \\| Toggle off", shows[3]);
        Assert.Matches("ControlMusic \\| Toggle off[^$]*Decorate \\| Toggle on", shows[3]);
    }

    [Fact]
    public void BackKeyClosesTheTopPanelAndSavesTheEditedNote()
    {
        using Phone phone = new Phone();
        phone.Write("DialogueData.xml", Phone.Notes("a"));
        // Escape in the editor saves "a2" and returns to the list; a second Escape returns home.
        string[] shows = phone.Play(Phone.EnterMain + Phone.OpenList + "tap " + Phone.Row + "0\nwait 0.8\n"
            + "type Canvas/NotePanel(Clone)/InputField a2\nkey Escape\nwait 0.8\nshow\nkey Escape\nwait 0.8\nshow");
        Assert.Contains("< EditDialogue 1&0&a2", phone.ServerLog);
        Assert.DoesNotContain("NotePanel", shows[1]);
        Assert.Contains("Text | Text \"a2\"", shows[1]);
        Assert.DoesNotContain("RememberPanel", shows[2]);
        Assert.Contains("MainPanel(Clone) | Image alpha 1.00", shows[2]);
    }
}
