// The player's typed commands, one a line; each is followed by a frame, as the game keeps running.
using System;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    public const float Frame = 1 / 30f;

    /// <summary>Whether wait sleeps through its frames (the start command) or runs them at once (tests).</summary>
    public static bool realTime;

    /// <summary>Runs one command; returns what it shows, or why it could not run.</summary>
    public static string Run(string line)
    {
        var words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string arg = words.Length > 1 ? words[1] : "";
        GameObject target = words.Length > 1 ? PlayerLoop.FindPath(arg) : null;
        switch (words[0])
        {
            case "show":
                return PlayerLoop.Describe();
            case "click":
                var button = target == null ? null : target.GetComponent<Button>();
                if (button == null) return "no active button " + arg;
                Touch();
                button.onClick.Invoke();
                break;
            case "toggle":
                var toggle = target == null ? null : target.GetComponent<Toggle>();
                if (toggle == null) return "no active toggle " + arg;
                Touch();
                if (!toggle.isOn || toggle.group == null || toggle.group.allowSwitchOff) toggle.isOn = !toggle.isOn;
                break;
            case "type":
                var input = target == null ? null : target.GetComponent<InputField>();
                if (input == null) return "no active input " + arg;
                input.text = words.Length > 2 ? words[2] : "";
                break;
            case "key":
                KeyCode key;
                if (!Enum.TryParse(arg, true, out key)) return "no key " + arg;
                PlayerLoop.Press(key);
                break;
            case "wait":
                float seconds;
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return "wait takes seconds";
                for (int i = 0; i < (int)Math.Round(seconds / Frame); i++)
                {
                    PlayerLoop.RunFrame(Frame);
                    if (realTime) Thread.Sleep(TimeSpan.FromSeconds(Frame));
                }
                return "";
            case "pause":
            case "resume":
                PlayerLoop.Pause(words[0] == "pause");
                break;
            case "event":
                if (target == null || words.Length < 3) return "event takes an active PATH and a METHOD";
                target.SendMessage(words[2]);
                break;
            case "quit":
                Application.Quit();
                return "";
            default:
                return "commands: show, click PATH, toggle PATH, type PATH TEXT, key NAME, wait SECONDS, pause, resume, event PATH METHOD, quit";
        }
        PlayerLoop.RunFrame(Frame);
        return "";
    }

    /// <summary>A touch is a press for one frame before the widget reacts, as a finger goes down and up.</summary>
    static void Touch()
    {
        PlayerLoop.Press(KeyCode.Mouse0);
        PlayerLoop.RunFrame(Frame);
    }
}
