using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace HeadlessPlayer
{
    /// <summary>
    /// The typed commands of the headless player, one per line: what a player would do with the keyboard, the mouse and
    /// the screen. A command that names no object, or an object that is not active, says so and changes nothing.
    /// </summary>
    public static class Commands
    {
        public const string Help =
            "frames N | press NAME[+NAME] [N] | axis NAME VALUE | click OBJECT | type OBJECT TEXT | toggle OBJECT on|off | " +
            "slide OBJECT VALUE | choose OBJECT INDEX | gui LABEL | look [OBJECT] | quit";

        /// <summary>
        /// Runs one command line and returns what it reports (the game's own log lines go to Engine.LogOutput). A use of
        /// the UI happens in a frame, as a player's click does: the frame runs right after it.
        /// </summary>
        public static string Run(string line)
        {
            string[] words = (line ?? "").Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            string arg1 = words.Length > 1 ? words[1] : null;
            string rest = words.Length > 2 ? words[2] : null;
            try
            {
                switch (words[0])
                {
                    case "frames":
                        Engine.Frames(Count(arg1, 1));
                        return "time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture);
                    case "press":
                        string key = Name(line, out int held);
                        if (key == "") return "press what?";
                        held = Math.Max(1, held);
                        foreach (string one in key.Split('+'))
                        {
                            Input.Hold(one, held);
                            // Unity's default input settings give the "Cancel" button the Esc key.
                            if (one == "Escape") Input.Hold("Cancel", held);
                        }
                        Engine.Frames(held + 1);
                        return "pressed " + key + " for " + held + " frame(s)";
                    case "axis":
                        string axisName = line.Trim().Substring(4).Trim();
                        int cut = axisName.LastIndexOf(' ');
                        if (cut < 0 || !float.TryParse(axisName.Substring(cut + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float axis)) return "axis NAME VALUE";
                        Input.SetAxis(axisName.Substring(0, cut), axis);
                        return "axis " + axisName.Substring(0, cut) + " = " + axis.ToString(CultureInfo.InvariantCulture);
                    case "click":
                        return Use<Button>(arg1, b => b.onClick.Invoke(), "clicked");
                    case "type":
                        return Use<InputField>(arg1, f =>
                        {
                            f.ActivateInputField();
                            f.text = rest ?? "";
                            f.DeactivateInputField();
                        }, "typed into");
                    case "toggle":
                        if (rest != "on" && rest != "off") return "toggle OBJECT on|off";
                        return Use<Toggle>(arg1, t => t.isOn = rest == "on", "set");
                    case "slide":
                        if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float value)) return "slide OBJECT VALUE";
                        return Use<Slider>(arg1, s => s.value = value, "moved");
                    case "choose":
                        if (!int.TryParse(rest, out int index)) return "choose OBJECT INDEX";
                        return Use<Dropdown>(arg1, d => d.value = index, "chose in");
                    case "gui":
                        string label = line.Trim().Substring(3).Trim();
                        if (!new List<string>(GUI.Drawn).Contains("Button: " + label)) return "no button \"" + label + "\" on the screen";
                        GUI.Click(label);
                        Engine.Frame();
                        return "clicked \"" + label + "\"";
                    case "look":
                        return arg1 == null ? Screen() : Describe(arg1);
                    default:
                        return "unknown command: " + words[0] + "\n" + Help;
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
                return "the game threw " + e.GetType().Name;
            }
        }

        static int Count(string text, int fallback) => int.TryParse(text, out int n) && n > 0 ? n : fallback;

        /// <summary>The name after the command word, which may hold spaces ("Strafe Left"), and a count at the end if any.</summary>
        static string Name(string line, out int count)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int end = words.Length;
            count = 0;
            if (end > 2 && int.TryParse(words[end - 1], out count)) end--;
            return string.Join(" ", words, 1, end - 1);
        }

        /// <summary>Finds a live object by name (or a path of names), preferring an active one.</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            GameObject inactive = null;
            foreach (GameObject g in Engine.LiveObjects())
            {
                if (g.name != name && Path(g) != name && !Path(g).EndsWith("/" + name)) continue;
                if (g.activeInHierarchy) return g;
                if (inactive == null) inactive = g;
            }
            return inactive;
        }

        static string Use<T>(string name, Action<T> act, string verb) where T : Selectable
        {
            GameObject g = Find(name);
            if (g == null) return "there is no " + name;
            T ui = g.GetComponent<T>();
            if (ui == null) return name + " is not a " + typeof(T).Name;
            if (!g.activeInHierarchy || !ui.enabled) return name + " is not on the screen";
            if (!ui.interactable) return name + " cannot be used now";
            act(ui);
            Engine.Frame();
            return verb + " " + name;
        }

        static string Path(GameObject g)
        {
            string path = g.name;
            for (Transform t = g.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
            return path;
        }

        /// <summary>What the screen shows: the active UI (texts, buttons, fields, toggles) and what OnGUI drew.</summary>
        static string Screen()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject g in Engine.LiveObjects())
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.GetComponents<Component>())
                {
                    string shown = Shown(c);
                    if (shown != null) sb.AppendLine(shown);
                }
            }
            foreach (string drawn in GUI.Drawn) sb.AppendLine("gui " + drawn);
            return sb.ToString().TrimEnd();
        }

        static string Shown(Component c)
        {
            switch (c)
            {
                case Button b when b.enabled: return "button " + b.name + Caption(b);
                case InputField f when f.enabled: return "field " + f.name + ": \"" + f.text + "\"";
                case Toggle t when t.enabled: return "toggle " + t.name + ": " + (t.isOn ? "on" : "off");
                case Slider s when s.enabled: return "slider " + s.name + ": " + s.value.ToString(CultureInfo.InvariantCulture);
                case Dropdown d when d.enabled: return "dropdown " + d.name + ": " + d.value;
                case Text t when t.enabled && t.text != "" && t.GetComponentInParent<Selectable>() == null: return "text " + t.name + ": \"" + t.text + "\"";
                default: return null;
            }
        }

        static string Caption(Button b)
        {
            Text caption = b.GetComponentInChildren<Text>();
            return caption != null && caption.text != "" ? " \"" + caption.text + "\"" : "";
        }

        /// <summary>A character as the players see it: its name plate, and its team and health.</summary>
        static string Character(playerPlugInScript p) =>
            (p.playerNamePlateTrans.gameObject.activeInHierarchy ? "name plate \"" + p.playerNameText.text + "\", " : "") + "team " + p.team +
            ", health " + p.gartetiaPlayerHealthScript.health + (p.gartetiaPlayerHealthScript.isDead ? ", dead" : "");

        /// <summary>One object's state: where it is, whether it is active, and its components with what they hold.</summary>
        static string Describe(string name)
        {
            GameObject g = Find(name);
            if (g == null) return "there is no " + name;
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(Path(g) + (g.activeInHierarchy ? " (active)" : " (not active)") + " at " + g.transform.position);
            foreach (Component c in g.GetComponents<Component>())
            {
                string shown = c is playerPlugInScript p ? Character(p) : Shown(c);
                sb.AppendLine("  " + c.GetType().Name + (shown != null ? ": " + shown : ""));
            }
            return sb.ToString().TrimEnd();
        }
    }
}
