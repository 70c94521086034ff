// The start of the game: stands in for the Unity player. It loads the game scene, runs one frame,
// then one more after each typed command. End of input quits as "quit" does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Reads commands from standard input and prints whatever each one returns; Main prints nothing
    /// of its own.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // A name is passed only when the first two arguments are "--user NAME", so "--user
            // NAME extra" still gives NAME. Any other arguments pass null, and then nothing is
            // stored.
            Game.Start(args.Length > 1 && args[0] == "--user" ? args[1] : null);
            string line;
            while (!EngineHost.hasQuit && (line = Console.ReadLine()) != null) Console.Write(Game.Run(line));
            // When input ends before a quit, a final "quit" runs the game's own quit path and one
            // last frame. What it returns is not printed.
            if (!EngineHost.hasQuit) Game.Run("quit");
        }
    }

    public static class Game
    {
        /// <summary>
        /// Seconds that each simulated frame lasts. Every command except wait, show, an empty line
        /// or an unknown word moves the game on by at least one such frame.
        /// </summary>
        public const float FrameTime = 0.1f;

        /// <summary>--user NAME stands for the login scene, which is not part of this code.</summary>
        public static void Start(string user)
        {
            // Stored before the scene is loaded, so it is already in place when the scene's
            // components first run.
            if (user != null) PlayerPrefs.SetString("LoginUsername", user);
            // Layer 8 is the layer that Scene.Build gives to every potion object.
            EngineHost.layers["Potion"] = 8;
            // The build list holds only Scene.Build, so LoadScene(0) always builds that scene.
            EngineHost.buildScenes.Clear();
            EngineHost.buildScenes.Add(Scene.Build);
            EngineHost.LoadScene(0);
            EngineHost.Frame(FrameTime);
        }

        /// <summary>Runs one typed command and the frames it takes; returns what it prints.</summary>
        public static string Run(string line)
        {
            // The line is split into at most three pieces, so text after the path keeps its
            // spaces: "type PATH 12 gc" gives the text "12 gc".
            try { return Act(line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries)); }
            catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException) { return e.Message + "\n"; }
        }

        /// <summary>
        /// A missing word throws IndexOutOfRangeException, a bad number FormatException and an
        /// unknown path ArgumentException. Each is thrown before any frame runs, and Run returns
        /// its message as the output.
        /// </summary>
        static string Act(string[] words)
        {
            if (words.Length == 0) return "";
            string output = "";
            switch (words[0])
            {
                case "click":
                    Button button = Find(words[1]).GetComponent<Button>();
                    // A button that is hidden, disabled or not interactable is not clicked. The
                    // message is returned, but the frame after the switch still runs.
                    if (button != null && button.isActiveAndEnabled && button.interactable) button.onClick.Invoke();
                    else output = words[1] + " is not an active, interactable button\n";
                    break;
                case "type":
                    Find(words[1]).GetComponent<InputField>().text = words.Length > 2 ? words[2] : "";
                    break;
                case "drag":
                    // Both positions are read before the mouse moves.
                    Vector3 from = Find(words[1]).transform.position, to = Find(words[2]).transform.position;
                    EngineHost.MoveMouse(from);
                    EngineHost.PressMouse();
                    // The mouse moves in six steps at i/5 of the way (0, 0.2 … 1), each after a
                    // frame, then gets one more frame at the target before release. Counting the
                    // frame after the switch, a drag takes eight frames.
                    for (int i = 0; i <= 5; i++)
                    {
                        EngineHost.Frame(FrameTime);
                        EngineHost.MoveMouse(from + (to - from) * (i / 5f));
                    }
                    EngineHost.Frame(FrameTime);
                    EngineHost.ReleaseMouse();
                    break;
                case "wait":
                    // Frames last at most half a second each: "wait 1.2" runs 0.5, 0.5 and about
                    // 0.2. The 0.001 threshold keeps float rounding from adding a near-empty
                    // frame, and wait returns before the closing frame below.
                    for (float left = float.Parse(words[1], CultureInfo.InvariantCulture); left > 0.001f; left -= 0.5f)
                        EngineHost.Frame(Math.Min(left, 0.5f));
                    return "";
                case "pause": EngineHost.Pause(true); break;
                case "resume": EngineHost.Pause(false); break;
                case "focus": EngineHost.Focus(words[1] == "on"); break;
                case "show": return Show();
                case "quit": Application.Quit(); break;
                default: return "commands: click PATH, type PATH TEXT, drag FROM TO, wait SECONDS, pause, resume, focus off|on, show, quit\n";
            }
            // The first root is remembered so the code can tell whether that frame loaded another
            // scene.
            GameObject firstRoot = EngineHost.sceneRoots[0];
            EngineHost.Frame(FrameTime);
            // A scene loaded after that frame gets its first frame too, as at the start.
            if (EngineHost.sceneRoots[0] != firstRoot) EngineHost.Frame(FrameTime);
            return output;
        }

        static GameObject Find(string path)
        {
            GameObject found = EngineHost.Find(path);
            if (found == null) throw new ArgumentException("no object at " + path);
            return found;
        }

        /// <summary>Every active text, image sprite and button state, one per line.</summary>
        public static string Show()
        {
            // Two passes over all roots: every Text and Image line comes first, then every Button
            // line.
            StringBuilder shown = new StringBuilder();
            foreach (GameObject root in EngineHost.sceneRoots.ToArray())
                foreach (Graphic graphic in root.GetComponentsInChildren<Graphic>())
                {
                    Text text = graphic as Text;
                    Image image = graphic as Image;
                    // Line breaks in a text are written as \n so each object stays on one line. An
                    // image with no sprite shows "none".
                    if (text != null) shown.Append(EngineHost.PathOf(text.gameObject) + ": " + text.text.Replace("\n", "\\n") + "\n");
                    else if (image != null) shown.Append(EngineHost.PathOf(image.gameObject) + ": sprite " + (image.sprite ? image.sprite.name : "none") + "\n");
                }
            foreach (GameObject root in EngineHost.sceneRoots.ToArray())
                foreach (Button button in root.GetComponentsInChildren<Button>())
                    shown.Append(EngineHost.PathOf(button.gameObject) + ": button" + (button.interactable ? "" : " not interactable") + "\n");
            return shown.ToString();
        }
    }
}
