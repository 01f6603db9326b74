// The player: stands in for the phone's screen and touch. It reads commands from standard input,
// one a line, and runs frames between them, at most 60 a second.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        private static readonly Stopwatch clock = Stopwatch.StartNew();
        private static double lastFrame;

        /// <summary>
        /// Builds the first scene and plays until quit, the end of input or Application.Quit.
        /// </summary>
        public static void Run(string firstScene)
        {
            SceneManager.LoadScene(firstScene);
            string line;
            while (!Application.quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                Engine.Safe(() => Command(line.Trim()));
            }
            if (Application.quitting)
            {
                // Answers already on their way are still handled.
                Thread.Sleep(1000);
            }
            Environment.Exit(0);
        }

        private static void Command(string line)
        {
            string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return;
            }
            string rest = line.Substring(words[0].Length).Trim();
            Vector2? point;
            switch (words[0])
            {
                case "wait":
                    Frames(float.Parse(rest, CultureInfo.InvariantCulture));
                    break;
                case "press":
                    if ((point = Point(rest)) != null)
                    {
                        Press(point.Value);
                    }
                    break;
                case "move":
                    if ((point = Point(rest)) != null)
                    {
                        Input.fingerPosition = point.Value;
                        EventSystem.Move(point.Value);
                        Frames(0);
                    }
                    break;
                case "release":
                    Release();
                    break;
                case "tap":
                    if ((point = Point(rest)) != null)
                    {
                        Press(point.Value);
                        Frames(0.05f - Time.deltaTime);
                        Release();
                    }
                    break;
                case "key":
                    Input.keyThisFrame = (KeyCode)Enum.Parse(typeof(KeyCode), rest);
                    Frames(0);
                    break;
                case "type":
                    Find(words[1]).GetComponent<InputField>().text = words.Length > 2 ? words[2].Replace("\\n", "\n") : "";
                    Frames(0);
                    break;
                case "set":
                    Transform slider = Find(rest.Substring(0, rest.LastIndexOf(' ')));
                    Press(slider.position);
                    slider.GetComponent<Slider>().value = float.Parse(rest.Substring(rest.LastIndexOf(' ') + 1), CultureInfo.InvariantCulture);
                    Frames(0);
                    Release();
                    break;
                case "show":
                    Console.WriteLine($"--- show at {Time.time:0.00} s");
                    foreach (Transform root in Engine.roots.ToArray())
                    {
                        Show(root, 0);
                    }
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }

        private static void Press(Vector2 point)
        {
            Input.down = true;
            Input.pressedThisFrame = true;
            Input.fingerPosition = point;
            EventSystem.Press(point);
            Frames(0);
        }

        private static void Release()
        {
            Input.down = false;
            Input.releasedThisFrame = true;
            EventSystem.Release(Input.fingerPosition);
            Frames(0);
        }

        /// <summary>
        /// Runs the frames of that many seconds, at least one.
        /// </summary>
        private static void Frames(float seconds)
        {
            int count = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime));
            for (int i = 0; i < count && !Application.quitting; i++)
            {
                double wait = lastFrame + Time.deltaTime * 1000 - clock.Elapsed.TotalMilliseconds;
                if (wait > 0)
                {
                    Thread.Sleep((int)Math.Ceiling(wait));
                }
                lastFrame = clock.Elapsed.TotalMilliseconds;
                Engine.Frame();
                Input.pressedThisFrame = false;
                Input.releasedThisFrame = false;
                Input.keyThisFrame = KeyCode.None;
            }
        }

        /// <summary>
        /// "X Y" in screen pixels, or the centre of the object at a path from a root.
        /// </summary>
        private static Vector2? Point(string target)
        {
            string[] numbers = target.Split(' ');
            if (numbers.Length == 2 && float.TryParse(numbers[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                && float.TryParse(numbers[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
            {
                return new Vector2(x, y);
            }
            return Find(target)?.position;
        }

        /// <summary>
        /// A path from a root; a segment #N picks the N-th child, from 0.
        /// </summary>
        private static Transform Find(string path)
        {
            string[] parts = path.Split('/');
            Transform found = Engine.roots.Find(r => r.name == parts[0] && r.gameObject.activeSelf);
            for (int i = 1; i < parts.Length && found != null; i++)
            {
                string part = parts[i];
                found = part.StartsWith("#")
                    ? (int.Parse(part.Substring(1)) < found.childCount ? found.GetChild(int.Parse(part.Substring(1))) : null)
                    : found.children.Find(c => c.name == part && c.gameObject.activeSelf) ?? found.Find(part);
            }
            if (found == null)
            {
                Console.WriteLine("no object " + path);
            }
            return found;
        }

        private static void Show(Transform t, int depth)
        {
            if (!t.gameObject.activeSelf || t.gameObject.destroyed)
            {
                return;
            }
            string line = new string(' ', depth * 2) + t.name;
            foreach (Component component in t.gameObject.components)
            {
                string description = component.Describe();
                if (description != null)
                {
                    line += " | " + description;
                }
            }
            Console.WriteLine(line);
            foreach (Transform child in t.children.ToArray())
            {
                Show(child, depth + 1);
            }
        }
    }
}
