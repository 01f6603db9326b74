using System.Diagnostics;
using System.Text;

/// <summary>
/// Runs the game as a user does: the server stand-in, then the example fed with player commands.
/// Each phone has its own loopback address and data folder, so tests can run side by side.
/// </summary>
public sealed class Phone : IDisposable
{
    // Enter the home screen of a new or stored user.
    public const string EnterMain = "wait 0.5\ntap Canvas/LoginPanel(Clone)/LoginButton\nwait 0.6\ntap Canvas/LoginPanel(Clone)/Enter/Button\nwait 1.2\n";
    // Open the notes list from the home screen.
    public const string OpenList = "tap Canvas/MainPanel(Clone)\nwait 0.5\ntap Canvas/MainPanel(Clone)/Edit\nwait 0.8\n";
    public const string Row = "Canvas/RememberPanel(Clone)/Scroll View/Viewport/Content/#";

    private static int nextAddress = 10;
    private static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
    private static readonly string Configuration = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
    private readonly Process server;
    private readonly StringBuilder serverOutput = new StringBuilder();
    public readonly string Ip = "127.0.0." + Interlocked.Increment(ref nextAddress);
    public readonly string DataPath = Directory.CreateTempSubdirectory("phone").FullName;

    public Phone(bool withServer = true)
    {
        if (!withServer)
        {
            return;
        }
        server = Start("stubs/Server", "Server");
        server.OutputDataReceived += (_, e) => { lock (serverOutput) serverOutput.AppendLine(e.Data); };
        server.BeginOutputReadLine();
        for (int i = 0; i < 100 && !ServerLog.Contains("listening"); i++)
        {
            Thread.Sleep(50);
        }
    }

    public string ServerLog
    {
        get { lock (serverOutput) return serverOutput.ToString(); }
    }

    /// <summary>
    /// Writes a file into the phone's data folder before a run.
    /// </summary>
    public void Write(string name, string content)
    {
        File.WriteAllText(Path.Combine(DataPath, name), content);
    }

    public string Read(string name)
    {
        return File.ReadAllText(Path.Combine(DataPath, name));
    }

    /// <summary>
    /// The first line of a show that holds the part, as "Enter |".
    /// </summary>
    public static string Line(string show, string part)
    {
        return show.Split('\n').First(l => l.Contains(part));
    }

    public static string Notes(params string[] notes)
    {
        return "<DialogueData>" + string.Concat(notes.Select((n, i) => $"<Dialogue><DialogueId>{i}</DialogueId><DialogueContent>{n}</DialogueContent></Dialogue>")) + "</DialogueData>";
    }

    /// <summary>
    /// Plays the commands and returns what the player printed; the shows are split at their
    /// headers, so Shows[1] is the first show.
    /// </summary>
    public string[] Play(string commands)
    {
        int closed = ServerLog.Split("closed").Length;
        Process game = Start("example", "Example");
        game.StandardInput.Write(commands + "\nquit\n");
        game.StandardInput.Close();
        string output = game.StandardOutput.ReadToEnd();
        game.WaitForExit();
        // The server has read every request once it prints that the connection closed.
        for (int i = 0; i < 100 && server != null && ServerLog.Split("closed").Length == closed; i++)
        {
            Thread.Sleep(50);
        }
        return output.Split("--- show");
    }

    private Process Start(string folder, string name)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(Root, folder, "bin", Configuration, "net10.0", name + ".dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            WorkingDirectory = DataPath,
        };
        info.Environment["SERVER_IP"] = Ip;
        info.Environment["PERSISTENT_DATA_PATH"] = DataPath;
        return Process.Start(info);
    }

    public void Dispose()
    {
        server?.Kill();
        server?.WaitForExit();
        Directory.Delete(DataPath, true);
    }
}
