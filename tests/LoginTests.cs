/*
 * Checks the login scene by playing command scripts through Phone and reading the printed shows
 * and the server's log. Play splits output at show headers, so shows[1] is the first show. Files
 * written beforehand act as stored preferences and user data, and a second Play on the same Phone
 * reuses that folder and server.
 */
using Xunit;

/// <summary>
/// Start, register, log in and enter (the login scene).
/// </summary>
public class LoginTests
{
    [Fact]
    public void StartShowsLoginPanelPlaysMusicAndConnects()
    {
        using Phone phone = new Phone();
        phone.Write("PlayerPrefs.json", "{\"MusicVolume\": 0.5}");
        string[] shows = phone.Play("wait 0.5\nshow");
        // A regex is used because the Enter text is not fixed; it starts hidden at alpha 0.00.
        Assert.Matches("Enter \\| Text \".+\" alpha 0.00", shows[1]);
        Assert.Contains("LoginButton | Text \"登录\" alpha 0.71", shows[1]);
        Assert.Contains("AudioSource GentleRomance volume 0.50 playing", shows[1]);
        Assert.Contains("ConnectFailText | Text \"无法连接到服务器\" alpha 0.00", shows[1]);
    }

    [Fact]
    public void WithoutServerTheFailTextFadesIn()
    {
        using Phone phone = new Phone(withServer: false);
        // With no server the connection fails, so by 0.8 seconds the fail text is at 0.71 and no
        // login button exists.
        string[] shows = phone.Play("wait 0.8\nshow");
        Assert.Contains("ConnectFailText | Text \"无法连接到服务器\" alpha 0.71", shows[1]);
        Assert.DoesNotContain("LoginButton", shows[1]);
    }

    [Fact]
    public void FirstTapRegistersWritesTheIdAndLogsIn()
    {
        using Phone phone = new Phone();
        // No UserData.xml exists yet, so the tap registers first and then logs in with the
        // returned id.
        string[] shows = phone.Play("wait 0.5\ntap Canvas/LoginPanel(Clone)/LoginButton\nwait 0.6\nshow");
        Assert.Contains("<UserId>1</UserId>", phone.Read("UserData.xml"));
        // The register request has an empty body, hence the space before the newline.
        Assert.Contains("< Register \n", phone.ServerLog);
        Assert.Contains("< Login 1\n", phone.ServerLog);
        Assert.Contains("alpha 0.71", Phone.Line(shows[1], "Enter |"));
        Assert.Contains("LoginButton | Text \"登录\" alpha 0.00", shows[1]);
    }

    [Fact]
    public void LaterStartLogsInWithTheStoredIdAndAnUnknownIdStays()
    {
        using Phone phone = new Phone();
        phone.Play("wait 0.5\ntap Canvas/LoginPanel(Clone)/LoginButton\nwait 0.6");
        // On the same Phone the second run finds id 1 on disk, so the log must hold one Register
        // but two Login 1 requests.
        string[] shows = phone.Play("wait 0.5\ntap Canvas/LoginPanel(Clone)/LoginButton\nwait 0.6\nshow");
        Assert.Single(phone.ServerLog.Split("< Register").Skip(1));
        Assert.Equal(2, phone.ServerLog.Split("< Login 1\n").Length - 1);
        Assert.Contains("alpha 0.71", Phone.Line(shows[1], "Enter |"));

        // An id the server does not know leaves the button shown and Enter hidden.
        phone.Write("UserData.xml", "<UserData><UserId>42</UserId></UserData>");
        shows = phone.Play("wait 0.5\ntap Canvas/LoginPanel(Clone)/LoginButton\nwait 0.6\nshow");
        Assert.Contains("unknown user 42", phone.ServerLog);
        Assert.Contains("LoginButton | Text \"登录\" alpha 0.71", shows[1]);
        Assert.Contains("alpha 0.00", Phone.Line(shows[1], "Enter |"));
    }

    [Fact]
    public void EnterLoadsTheMainSceneOnTheSameConnection()
    {
        using Phone phone = new Phone();
        string[] shows = phone.Play("wait 0.5\ntap Canvas/LoginPanel(Clone)/LoginButton\nwait 0.6\ntap Canvas/LoginPanel(Clone)/Enter/Button\nwait 0.45\nshow\nwait 1\nshow");
        Assert.Contains("alpha 0.00", Phone.Line(shows[1], "Enter |"));
        // This is sampled 0.45 seconds after tapping Enter, and the regex needs the loading
        // image's alpha to be at least 0.1.
        Assert.Matches("Loading \\| Image alpha 0\\.[1-9]", shows[1]);
        Assert.Contains("MainSceneFacade", shows[2]);
        Assert.Contains("LoginSceneFacade", shows[2]);
        Assert.Contains("Requests", shows[2]);
        Assert.DoesNotContain("LoginPanel", shows[2]);
        Assert.DoesNotContain("GentleRomance", shows[2]);
        // The main scene's first request goes over the login scene's connection.
        Assert.Contains("< InitDialogue 1", phone.ServerLog);
        Assert.Single(phone.ServerLog.Split("connected").Skip(1));
    }
}
