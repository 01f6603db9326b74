// Part of the stand-in game server: what it keeps of one user, in memory.
using System.Collections.Generic;
using System.Linq;

namespace Server
{
    public class UserState
    {
        public readonly Dictionary<string, string> settings = new Dictionary<string, string>();
        // What the app shows now.
        public List<string> online = new List<string>();
        // What the app saved when it last quit, by note id.
        public readonly SortedDictionary<int, string> saved = new SortedDictionary<int, string>();

        public static List<string> ParseNotes(string notes)
        {
            return notes == "" ? new List<string>() : notes.Split('#').Select(n => n.Substring(n.IndexOf('$') + 1)).ToList();
        }

        public string SavedNotes()
        {
            return string.Join("#", saved.Select(n => n.Key + "$" + n.Value));
        }

        public override string ToString()
        {
            return "settings {" + string.Join(", ", settings.Select(s => s.Key + "=" + s.Value)) + "}"
                + " online [" + string.Join(" | ", online).Replace("\n", "\\n") + "]"
                + " saved [" + SavedNotes().Replace("\n", "\\n") + "]";
        }
    }
}
