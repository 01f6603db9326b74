using System.Globalization;
using Xunit;

/// <summary>
/// The home screen's managers: scene, notes at start, clock, petal and music, trail and gaze, save
/// and quit.
/// </summary>
public class HomeTests
{
    [Fact]
    public void EnteringBuildsTheHomeScreenAndPlaysTheMusic()
    {
        using Phone phone = new Phone();
        // The saved volume 0.3 must reach the music source, which the dump prints as volume 0.30.
        phone.Write("PlayerPrefs.json", "{\"MusicVolume\": 0.3}");
        string[] shows = phone.Play(Phone.EnterMain + "show");
        foreach (string part in new[] { "Trail(Clone)", "Petal(Clone)", "TimeUI(Clone)", "DialoguePanel(Clone)", "MainPanel(Clone)" })
        {
            // The two leading spaces require each clone to sit at least one level below a root in
            // the dump's indent.
            Assert.Contains("  " + part, shows[1]);
        }
        Assert.Contains("MusicSource | AudioSource Morning volume 0.30 playing", shows[1]);
    }

    [Fact]
    public void LocalNotesArePushedAndWithoutThemTheServersFillTheList()
    {
        using Phone phone = new Phone();
        // With notes on the phone, leaving must push them in the same '#'-joined 'id$content' form
        // that the note list parses.
        phone.Write("DialogueData.xml", Phone.Notes("first", "second"));
        phone.Play(Phone.EnterMain + "key Escape");
        Assert.Contains("< UpdateDialogueOnline 1&0$first#1$second", phone.ServerLog);
        Assert.Contains("online [first | second]", phone.ServerLog);

        // With the local file gone, opening the list must ask the server instead, show its answer
        // and write the answer back as DialogueData.xml.
        File.Delete(Path.Combine(phone.DataPath, "DialogueData.xml"));
        // The 0.8 s wait is 48 frames at 1/60 s, which gives the server's answer time to arrive
        // before the dump.
        string[] shows = phone.Play(Phone.EnterMain + "tap 540 1200\nwait 0.8\nshow");
        Assert.Contains("< InitDialogue 1", phone.ServerLog);
        Assert.Contains("Text \"first\" alpha 1.00", shows[1]);
        Assert.Contains("<DialogueData", phone.Read("DialogueData.xml"));

        // The separators of the server's form come back whole in a note's text.
        phone.Write("DialogueData.xml", Phone.Notes("Tea &amp; cake #2 $5"));
        phone.Play(Phone.EnterMain + "key Escape");
        File.Delete(Path.Combine(phone.DataPath, "DialogueData.xml"));
        shows = phone.Play(Phone.EnterMain + "tap 540 1200\nwait 0.8\nshow");
        Assert.Contains("Text \"Tea & cake #2 $5\" alpha 1.00", shows[1]);
    }

    [Fact]
    public void ClockShowsTimeDateAndWeekdayAndKeepsThemCurrent()
    {
        using Phone phone = new Phone();
        // The two dumps are 1.1 s (66 frames) apart, so the seconds text must differ between them.
        string[] shows = phone.Play(Phone.EnterMain + "show\nwait 1.1\nshow");
        DateTime now = DateTime.Now;
        // Starts from Sunday because .NET's DayOfWeek numbers Sunday as 0.
        string[] weekdays = { "星期日", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六" };
        Assert.Contains($"Date | Text \"{now.Year}/{now.Month}/{now.Day}\"", shows[1]);
        Assert.Contains($"DayOfWeek | Text \"{weekdays[(int)now.DayOfWeek]}\"", shows[1]);
        Assert.Matches("HourMinute \\| Text \"\\d\\d : \\d\\d\"", shows[1]);
        Assert.Contains(now.ToString("HH : mm", CultureInfo.InvariantCulture), shows[1] + now.AddMinutes(-1).ToString("HH : mm"));
        Assert.NotEqual(Phone.Line(shows[1], "Second |"), Phone.Line(shows[2], "Second |"));
    }

    [Fact]
    public void PetalControlsTheMusicOnlyWhenSetTo()
    {
        using Phone phone = new Phone();
        phone.Write("PlayerPrefs.json", "{\"FloatIsControlling\": 1}");
        // With control on, a tap pauses the music and a second tap resumes it. A 0.4 s hold
        // switches the Morning clip to the Evening one, and the music keeps playing.
        string[] shows = phone.Play(Phone.EnterMain + "tap Canvas/Petal(Clone)\nwait 0.4\nshow\ntap Canvas/Petal(Clone)\nwait 0.4\nshow\n"
            + "press Canvas/Petal(Clone)\nwait 0.4\nrelease\nshow");
        Assert.Contains("MusicSource | AudioSource Morning volume 0.80 paused", shows[1]);
        Assert.Contains("MusicSource | AudioSource Morning volume 0.80 playing", shows[2]);
        Assert.Contains("MusicSource | AudioSource Evening volume 0.80 playing", shows[3]);
        // Each tap or hold sends one SetMusicIsPlaying request, and its last field follows the
        // playing state: 0 after the pause, then 1 after the resume and after the hold.
        Assert.Equal(new[] { "1&0", "1&1", "1&1" }, phone.ServerLog.Split("< SetMusicIsPlaying ").Skip(1).Select(s => s.Split('\n')[0]));

        // With control off, a tap must leave the music playing and send nothing, so the count
        // stays at the three requests from the first run.
        phone.Write("PlayerPrefs.json", "{\"FloatIsControlling\": 0}");
        shows = phone.Play(Phone.EnterMain + "tap Canvas/Petal(Clone)\nwait 0.4\nshow");
        Assert.Contains("MusicSource | AudioSource Morning volume 0.80 playing", shows[1]);
        Assert.Equal(3, phone.ServerLog.Split("< SetMusicIsPlaying ").Length - 1);
    }

    [Fact]
    public void TrailFollowsTheFingerAndTheGazeFollowsAHold()
    {
        using Phone phone = new Phone();
        string[] shows = phone.Play(Phone.EnterMain + "press 810 1440\nwait 0.3\nshow\nmove 270 480\nwait 0.1\nshow\nrelease\n"
            + "press 810 480\nshow\nwait 0.3\nshow\nrelease");
        Assert.Contains("TrailRenderer on at (0.263, 0.48", shows[1]);
        // On the 1080x1920 screen the centre is 540,960. The point 810,1440 lies 270 px right of
        // it and 480 px above it, which is half of each half-size, hence gaze (0.5, 0.5). The
        // point 270,480 mirrors it to (-0.5, -0.5).
        Assert.Contains("gaze (0.5, 0.5)", shows[1]);
        Assert.Contains("TrailRenderer on at (-0.263, -0.48", shows[2]);
        Assert.Contains("gaze (-0.5, -0.5)", shows[2]);
        // A new press stops the gaze until it is held.
        Assert.Contains("gaze (0, 0)", shows[3]);
        // After 0.3 s holding at 810,480: (810-540)/540 = 0.5 and (480-960)/960 = -0.5.
        Assert.Contains("gaze (0.5, -0.5)", shows[4]);
    }

    [Fact]
    public void BackKeySavesAndDeletesWhatTheServerHasBeyondTheLocalList()
    {
        using Phone phone = new Phone();
        phone.Write("DialogueData.xml", Phone.Notes("a", "b", "c"));
        phone.Write("PlayerPrefs.json", "{\"SoundVolume\": 0.5}");
        string[] output = phone.Play(Phone.EnterMain + "key Escape\nshow");
        // Only one part comes back, so the back key must end play before the show command runs.
        Assert.Single(output);
        // The saved sound volume 0.5 appears in the settings sent, next to 0.8, the music volume
        // that the petal test sees when none is saved.
        Assert.Contains("< SaveUserSetting 1&0.8&0.5&1&0", phone.ServerLog);
        Assert.Contains("< InsertUserDialogue 1&0$a#1$b#2$c", phone.ServerLog);
        Assert.Contains("< GetUserDialogueCount 1", phone.ServerLog);
        Assert.DoesNotContain("< DeleteUserDialogue", phone.ServerLog);

        phone.Write("DialogueData.xml", Phone.Notes("x"));
        phone.Play(Phone.EnterMain + "key Escape");
        // The server still holds the three notes of the first run and only one note is left
        // locally, so a delete is now required; the request carries 1 and 3, the local and the
        // earlier note counts.
        Assert.Contains("< DeleteUserDialogue 1&1&3", phone.ServerLog);
        // The log must end with the save answer and then closed, so the save finishes before play
        // stops.
        Assert.EndsWith("saved [0$x]\nclosed\n", phone.ServerLog);
        // The local file is rewritten with the one remaining note.
        Assert.Contains("<DialogueContent>x</DialogueContent>", phone.Read("DialogueData.xml"));
    }
}
