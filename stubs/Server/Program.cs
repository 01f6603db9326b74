// The stand-in for the game server: listens on SERVER_IP (127.0.0.1 when unset) port 9001, keeps
// users, settings and notes in memory, and prints each request and the state that follows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Common;

namespace Server
{
    public static class Program
    {
        private static readonly Dictionary<string, UserState> users = new Dictionary<string, UserState>();

        public static void Main()
        {
            IPAddress address = IPAddress.Parse(Environment.GetEnvironmentVariable("SERVER_IP") ?? "127.0.0.1");
            TcpListener listener = new TcpListener(address, 9001);
            listener.Start();
            Console.WriteLine("listening on " + listener.LocalEndpoint);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private static void Serve(TcpClient client)
        {
            Console.WriteLine("connected");
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    byte[] header;
                    while ((header = Read(stream, 4)) != null)
                    {
                        byte[] frame = Read(stream, BitConverter.ToInt32(header, 0));
                        ActionCode action = (ActionCode)BitConverter.ToInt32(frame, 4);
                        string body = Encoding.UTF8.GetString(frame, 8, frame.Length - 8);
                        string answer;
                        lock (users)
                        {
                            Console.WriteLine("< " + action + " " + body.Replace("\n", "\\n"));
                            try
                            {
                                answer = Handle(action, body);
                            }
                            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
                            {
                                Console.WriteLine("  refused: " + e.Message);
                                answer = null;
                            }
                        }
                        if (answer != null)
                        {
                            byte[] data = Encoding.UTF8.GetBytes(answer);
                            stream.Write(BitConverter.GetBytes(4 + data.Length));
                            stream.Write(BitConverter.GetBytes((int)action));
                            stream.Write(data);
                        }
                    }
                }
                catch (IOException)
                {
                }
            }
            Console.WriteLine("closed");
        }

        private static byte[] Read(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0)
                {
                    return null;
                }
                read += n;
            }
            return buffer;
        }

        private static string Code(ReturnCode code)
        {
            return ((int)code).ToString();
        }

        /// <summary>
        /// Returns the answer, or null for actions that get none.
        /// </summary>
        private static string Handle(ActionCode action, string body)
        {
            if (action == ActionCode.Register)
            {
                string newId = (users.Count + 1).ToString();
                users[newId] = new UserState();
                Print(newId);
                return Code(ReturnCode.Success) + "&" + newId;
            }
            string[] fields = body.Split('&', 2);
            if (!users.TryGetValue(fields[0], out UserState user))
            {
                Console.WriteLine("  unknown user " + fields[0]);
                return action == ActionCode.Login ? Code(ReturnCode.Fail) : null;
            }
            string rest = fields.Length > 1 ? fields[1] : "";
            string[] values = rest.Split('&');
            string answer = null;
            switch (action)
            {
                case ActionCode.Login:
                    answer = Code(ReturnCode.Success) + "&" + fields[0];
                    break;
                case ActionCode.InitDialogue:
                    answer = Code(ReturnCode.InitSuccess) + "&" + user.SavedNotes();
                    break;
                case ActionCode.UpdateDialogueOnline:
                    user.online = UserState.ParseNotes(rest);
                    break;
                case ActionCode.AddDialogue:
                    user.online.Add(rest);
                    break;
                case ActionCode.EditDialogue:
                    user.online[int.Parse(values[0])] = rest.Substring(values[0].Length + 1);
                    break;
                case ActionCode.RemoveDialogue:
                    user.online.RemoveAt(int.Parse(values[0]));
                    break;
                case ActionCode.ExchangeDialogue:
                    string moved = user.online[int.Parse(values[0])];
                    user.online.RemoveAt(int.Parse(values[0]));
                    user.online.Insert(int.Parse(values[1]), moved);
                    break;
                case ActionCode.SetMusicVolume:
                case ActionCode.SetSoundVolume:
                case ActionCode.SetDialogueInOrder:
                case ActionCode.SetFloatIsControlling:
                case ActionCode.SetMusicIsPlaying:
                    user.settings[action.ToString().Substring(3)] = rest;
                    break;
                case ActionCode.ResetSetting:
                case ActionCode.SaveUserSetting:
                    user.settings["MusicVolume"] = values[0];
                    user.settings["SoundVolume"] = values[1];
                    user.settings["DialogueInOrder"] = values[2];
                    user.settings["FloatIsControlling"] = values[3];
                    break;
                case ActionCode.InsertUserDialogue:
                    foreach (string note in rest == "" ? new string[0] : rest.Split('#'))
                    {
                        user.saved[int.Parse(note.Substring(0, note.IndexOf('$')))] = note.Substring(note.IndexOf('$') + 1);
                    }
                    break;
                case ActionCode.GetUserDialogueCount:
                    answer = Code(ReturnCode.Success) + "&" + user.saved.Count;
                    break;
                case ActionCode.DeleteUserDialogue:
                    for (int id = int.Parse(values[0]); id < int.Parse(values[1]); id++)
                    {
                        user.saved.Remove(id);
                    }
                    break;
            }
            Print(fields[0]);
            return answer;
        }

        private static void Print(string userId)
        {
            Console.WriteLine("  user " + userId + ": " + users[userId]);
        }
    }
}
