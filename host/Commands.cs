/*
 * Reads a script one line at a time and turns each line into simulated player input or a query
 * against the running engine. Run splits a line into words and hands it to Do. Do applies the
 * input, then advances one frame. Errors in use are echoed back beside the line, and the script
 * carries on. Find and Show both walk Engine.Objects and match objects by their clone-free
 * hierarchy names.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The player's side: reads one command a line and runs frames of 1/30 s. Input commands run one
    /// frame after the input; `show` prints the screen.
    /// </summary>
    public static class Commands
    {
        public static void Run(TextReader input, TextWriter output)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                // Words are split on runs of spaces. A blank line, or one whose first word starts
                // with "#", is skipped as a script comment.
                if (words.Length == 0 || words[0].StartsWith("#")) continue;
                try
                {
                    // A false result means the first word is no known command, so the line is
                    // echoed with "?".
                    if (!Do(words, output)) output.WriteLine("? " + line.Trim());
                }
                catch (UsageException e)
                {
                    output.WriteLine("? " + line.Trim() + ": " + e.Message);
                }
                catch (Exception e)
                {
                    // Any other exception goes to the engine log and to stderr rather than to
                    // output, and the loop moves on to the next line.
                    Engine.Log.WriteLine("Exception: " + e);
                    Console.Error.WriteLine("Exception: " + e);
                }
            }
        }

        static bool Do(string[] words, TextWriter output)
        {
            switch (words[0])
            {
                case "wait":
                    // Wait, focus and show return at once, so they add no extra Step after their
                    // own work.
                    Engine.Run(Number(Arg(words, 1)));
                    return true;
                case "click":
                    // The rest of the line is one path, so an object name may contain spaces.
                    UICamera.Click(Find(string.Join(" ", words, 1, words.Length - 1)));
                    break;
                case "slide":
                    // The last word is the value and the words between form the path. Math.Max
                    // keeps the count from going negative when only "slide" is given.
                    UISlider slider = Find(string.Join(" ", words, 1, Math.Max(0, words.Length - 2))).GetComponent<UISlider>();
                    if (slider == null) throw new UsageException("not a slider");
                    slider.value = Number(words[words.Length - 1]);
                    break;
                case "key":
                    // Arg has already checked that words[1] exists. The key is down for one Step,
                    // then released before the shared Step below, so a key press spans two frames.
                    Input.SetKey(Key(Arg(words, 1)), true);
                    Engine.Step();
                    Input.SetKey(Key(words[1]), false);
                    break;
                case "hold":
                case "release":
                    KeyCode key;
                    // Enum.TryParse also accepts numeric strings, so a first word that is a key
                    // name or a number is taken as a key. Any other word starts a path for a UI
                    // press.
                    if (Enum.TryParse(Arg(words, 1), true, out key)) Input.SetKey(key, words[0] == "hold");
                    else UICamera.Press(Find(string.Join(" ", words, 1, words.Length - 1)), words[0] == "hold");
                    break;
                case "mouse":
                    // Any third word other than "up" holds the button down, e.g. "mouse 100 200
                    // down".
                    Input.SetMouse(new Vector3(Number(Arg(words, 1)), Number(Arg(words, 2)), 0f), Arg(words, 3) != "up");
                    break;
                case "focus":
                    Engine.Focus(Arg(words, 1) == "on");
                    return true;
                case "show":
                    Show(output);
                    return true;
                default:
                    return false;
            }
            Engine.Step();
            return true;
        }

        class UsageException : Exception
        {
            public UsageException(string message) : base(message) { }
        }

        static string Arg(string[] words, int i)
        {
            if (i >= words.Length) throw new UsageException("missing argument");
            return words[i];
        }

        static float Number(string s)
        {
            float f;
            if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) throw new UsageException("not a number: " + s);
            return f;
        }

        static KeyCode Key(string s)
        {
            KeyCode k;
            if (!Enum.TryParse(s, true, out k)) throw new UsageException("not a key: " + s);
            return k;
        }

        /// <summary>
        /// The active object named by the path's last part whose parents carry the parts before it.
        /// A copy's "(Clone)" is not part of its name here. Of several, one that takes clicks wins.
        /// </summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            GameObject found = null;
            foreach (GameObject go in Engine.Objects)
            {
                if (!go.activeInHierarchy || !Matches(go.transform, parts)) continue;
                // An active match with a UIEventListener is returned at once. Otherwise the first
                // active match in Engine.Objects order is kept.
                if (go.GetComponent<UIEventListener>() != null) return go;
                if (found == null) found = go;
            }
            if (found == null) throw new UsageException("no active object " + path);
            return found;
        }

        static bool Matches(Transform t, string[] parts)
        {
            // Parts are checked from the last one upward through the parents, so the path need not
            // reach the root. For example, "UIPlayBattle/pause" matches a pause object whose
            // parent is UIPlayBattle. A null parent means the path is longer than the chain of
            // ancestors.
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || Name(t) != parts[i]) return false;
            return true;
        }

        static string Name(Transform t) { return t.name.Replace("(Clone)", ""); }

        static string PathOf(Transform t) { return t.parent == null ? Name(t) : PathOf(t.parent) + "/" + Name(t); }

        /// <summary>
        /// The scene name, then each active label or GUIText as "path: text" and each button as
        /// "path [on]" or "path [off]", in the order the objects were made.
        /// </summary>
        public static void Show(TextWriter output)
        {
            output.WriteLine("== " + Engine.SceneName);
            foreach (GameObject go in Engine.Objects)
            {
                if (!go.activeInHierarchy) continue;
                UILabel label = go.GetComponent<UILabel>();
                if (label != null) output.WriteLine(PathOf(go.transform) + ": " + Flat(label.text));
                GUIText text = go.GetComponent<GUIText>();
                if (text != null) output.WriteLine(PathOf(go.transform) + ": " + Flat(text.text));
                UIButton button = go.GetComponent<UIButton>();
                if (button != null) output.WriteLine(PathOf(go.transform) + (button.isEnabled ? " [on]" : " [off]"));
            }
        }

        /// <summary>
        /// Null text prints as empty, and newlines are escaped so each entry stays on one output
        /// line.
        /// </summary>
        static string Flat(string s) { return (s ?? "").Replace("\n", "\\n"); }
    }
}
