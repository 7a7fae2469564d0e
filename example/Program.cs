/*
 * Drives the game from the command line without a player. Main reads the --platform and --offline
 * options into Application, fixes the storage folder and the random seed, registers the scenes,
 * then passes each remaining argument to Run in the given order. Run splits a command at its first
 * colon into a name and an argument, parses the argument as comma-separated invariant-culture
 * floats, and dispatches to EngineHost calls or to the Press, Click, Show and Prefs helpers. All
 * commands share the engine state that EngineHost advances frame by frame, so each command sees
 * the scene the earlier ones left behind. The first command Run rejects stops the run with exit
 * code 1 and the usage text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The start: plays the Unity player's part. It sets the platform and the device's data folder,
    /// registers the scenes, then runs the commands in order.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Printed by Fail after every rejected option or command; it lists the command forms that
        /// Run's switch accepts.
        /// </summary>
        private const string Usage =
            "usage: [--platform android|ios|desktop|editor] [--offline] [commands...]\n" +
            "  load:<index|name>         load a scene (0 Init, 1/5 Main, 2 Arcade, 3 Tutorial, 4 Checkpoint)\n" +
            "  wait:<seconds>            run frames for that long\n" +
            "  hold:<x>,<y>,<seconds>    press at a world point, keep it held, release\n" +
            "  tap:<x>,<y>               press and release at a world point\n" +
            "  click:<name>              tap the active button of that name\n" +
            "  key:escape                press the back button\n" +
            "  show                      print the active texts, buttons and popcorn\n" +
            "  prefs                     print the stored player data and settings\n" +
            "no commands: load:0 wait:1 show";

        /// <summary>
        /// Maps the --platform value to the RuntimePlatform set on Application; the dictionary uses
        /// the default case-sensitive comparer, so "Android" is rejected.
        /// </summary>
        private static readonly Dictionary<string, RuntimePlatform> Platforms = new Dictionary<string, RuntimePlatform>
        {
            { "android", RuntimePlatform.Android },
            { "ios", RuntimePlatform.IPhonePlayer },
            { "desktop", RuntimePlatform.WindowsPlayer },
            { "editor", RuntimePlatform.WindowsEditor }
        };

        /// <summary>
        /// Returns the process exit code: 0 after all commands ran, 1 for a bad option or for the
        /// first command Run rejects, in which case later commands never run.
        /// </summary>
        private static int Main(string[] args)
        {
            var commands = new List<string>();
            for (var i = 0; i < args.Length; i++)
            {
                if (args[i] == "--platform")
                {
                    // Checks that a value follows and that it is known before consuming it; ++i
                    // then skips the value so it is not read again as a command, e.g. "--platform
                    // ios load:0" sets IPhonePlayer and leaves only load:0.
                    if (i + 1 == args.Length || !Platforms.ContainsKey(args[i + 1]))
                        return Fail("--platform takes android, ios, desktop or editor");
                    Application.platform = Platforms[args[++i]];
                }
                else if (args[i] == "--offline")
                    Application.offline = true;
                else if (args[i].StartsWith("-"))
                    return Fail("unknown option " + args[i]);
                else
                    commands.Add(args[i]);
            }
            // With no commands the run loads scene 0, runs one second of frames and prints what is
            // on screen.
            if (commands.Count == 0)
                commands.AddRange(new[] { "load:0", "wait:1", "show" });

            // Like a phone's storage: the same folder on every run, so saved data stays.
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "example-device-storage");
            // A fixed seed gives code that draws from UnityEngine.Random the same sequence on
            // every run.
            UnityEngine.Random.InitState(1);
            // Registration happens once, after the platform, offline flag and storage folder are
            // set and before any command can load a scene.
            Scenes.Scenes.RegisterAll();

            foreach (var command in commands)
            {
                // Echoes each command before running it, so its output appears under its own line.
                Console.WriteLine("> " + command);
                if (!Run(command))
                    return Fail("cannot run " + command);
            }
            return 0;
        }

        private static bool Run(string command)
        {
            // Only the first colon splits: "load:Main:x" gives name "load" and argument "Main:x";
            // a command without a colon gets an empty argument.
            var colon = command.IndexOf(':');
            var name = colon < 0 ? command : command.Substring(0, colon);
            var arg = colon < 0 ? "" : command.Substring(colon + 1);
            // Each comma-separated piece becomes a float or NaN when it does not parse, e.g.
            // "1.5,-2,x" gives [1.5, -2, NaN]; an empty argument still yields one element, NaN,
            // because Split returns a single empty string.
            var numbers = Array.ConvertAll(arg.Split(','), s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : float.NaN);
            int index;
            switch (name)
            {
                // Guards are tried top to bottom, so a numeric argument always loads by build
                // index: "load:3" loads index 3, never a scene named "3".
                case "load" when int.TryParse(arg, out index):
                    EngineHost.LoadScene(index);
                    return true;
                case "load" when arg != "":
                    EngineHost.LoadScene(arg);
                    return true;
                // Exactly one number is accepted, so "wait:" (one NaN) and "wait:1,2" both fall
                // through to default.
                case "wait" when numbers.Length == 1 && !float.IsNaN(numbers[0]):
                    EngineHost.RunSeconds(numbers[0]);
                    return true;
                // NaN propagates through addition, so one sum tests every coordinate at once;
                // "hold:1,2" fails the count check and "hold:1,a,2" the NaN check.
                case "hold" when numbers.Length == 3 && !float.IsNaN(numbers[0] + numbers[1] + numbers[2]):
                    return Press(numbers[0], numbers[1], numbers[2]);
                case "tap" when numbers.Length == 2 && !float.IsNaN(numbers[0] + numbers[1]):
                    // A tap is a hold of zero seconds, which Press stretches to one frame.
                    return Press(numbers[0], numbers[1], 0f);
                case "click" when arg != "":
                    Click(arg);
                    return true;
                // Only escape is accepted; the Step after the press runs one frame before the next
                // command.
                case "key" when arg == "escape":
                    EngineHost.PressKey(KeyCode.Escape);
                    EngineHost.Step();
                    return true;
                case "show":
                    Show();
                    return true;
                case "prefs":
                    Prefs();
                    return true;
                // Unknown names and commands whose guard fails, such as "key:space", land here and
                // make Main stop with the usage text.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Presses at a world point for the given time (at least a frame), releases and runs a frame.
        /// </summary>
        private static bool Press(float x, float y, float seconds)
        {
            // Without a main camera the press is skipped with a note, and returning true keeps the
            // run going instead of failing it.
            if (Camera.main == null)
            {
                Console.WriteLine("no main camera in this scene");
                return true;
            }
            // The point is converted once and reused for press and release, so both happen at the
            // same screen position.
            var screenPoint = EngineHost.WorldToScreen(new Vector3(x, y, 0f));
            EngineHost.SetMouse(screenPoint, true);
            // Math.Max keeps the mouse down for at least one frame: tap passes 0 seconds, which
            // becomes FrameTime, while hold:0,0,2 keeps it down for 2 seconds.
            EngineHost.RunSeconds(Math.Max(seconds, EngineHost.FrameTime));
            EngineHost.SetMouse(screenPoint, false);
            // The final Step runs a frame with the mouse up after the release.
            EngineHost.Step();
            return true;
        }

        private static void Click(string buttonName)
        {
            // Only the first usable match is clicked; an inactive, disabled or non-interactable
            // button of that name is passed over, and a missing one is only reported, so the run
            // still goes on.
            foreach (var go in EngineHost.ActiveObjects())
            {
                var button = go.GetComponent<Button>();
                if (go.name == buttonName && IsUsable(button))
                {
                    EngineHost.Click(button);
                    EngineHost.Step();
                    return;
                }
            }
            Console.WriteLine("no active button named " + buttonName);
        }

        /// <summary>
        /// The active texts and usable buttons, in the order they were made (a button's label is
        /// shown beside it), then the popcorn counted by name.
        /// </summary>
        private static void Show()
        {
            Console.WriteLine("-- scene " + SceneManager.GetActiveScene().name);
            foreach (var go in EngineHost.ActiveObjects())
            {
                var button = go.GetComponent<Button>();
                var text = go.GetComponent<Text>();
                // The button test comes first, so an object holding both a Button and a Text
                // prints as a button.
                if (IsUsable(button))
                {
                    // GetComponentInChildren also looks at the object itself, so a button with its
                    // own Text uses that as its label.
                    var label = go.GetComponentInChildren<Text>();
                    Console.WriteLine("button  " + go.name + (label != null && label.text != "" ? "  \"" + label.text + "\"" : ""));
                }
                else if (text != null && text.enabled && (go.transform.parent == null || go.transform.parent.GetComponent<Button>() == null))
                {
                    // Reached only for texts whose parent has no Button, usable or not, so button
                    // labels are never listed twice and labels of unusable buttons are not printed
                    // either.
                    Console.WriteLine("text  " + go.name + ": \"" + text.text + "\"");
                }
            }
            // The popcorn in play, by prefab (a skin's prefabs carry its name).
            foreach (var kind in EngineHost.ActiveObjects().Where(go => go.GetComponent<Popcorn>() != null).GroupBy(go => go.name))
            {
                // Popcorn is grouped by GameObject name, so two copies of one prefab print on one
                // line as "x2".
                Console.WriteLine("popcorn  " + kind.Key + " x" + kind.Count());
            }
        }

        private static void Prefs()
        {
            // Without a PlayerManager instance the player data is replaced by a hint, but the
            // settings below still print.
            if (PlayerManager.Instance == null)
            {
                Console.WriteLine("player data: not loaded (load:0 first)");
            }
            else
            {
                var data = PlayerManager.Instance.GetPlayerDataFromDisk();
                Console.WriteLine("coins " + data.Coins + ", ghost high score " + data.GhostHighScore
                    + ", checkpoint high score " + data.CheckpointHighScore + ", ghost mode unlocked " + data.GhostModeUnlocked);
                // A null ActiveSkinID prints as "(default)".
                Console.WriteLine("active skin " + (data.ActiveSkinID ?? "(default)") + ", unlocked skins [" + string.Join(", ", data.UnlockedSkins) + "]");
                Console.WriteLine("popcorns popped " + data.GameStatistics.PopcornsPopped + ", pots filled " + data.GameStatistics.PotsFilled
                    + ", longest perfect streak " + data.GameStatistics.LongestPerfectionStreak);
            }
            Console.WriteLine("sound " + GlobalSettings.SFXEnabled + ", music " + GlobalSettings.MusicEnabled
                + ", rated " + GlobalSettings.Rated + ", viewed tutorial " + GlobalSettings.ViewedTutorial);
        }

        private static bool IsUsable(Button button)
        {
            // Click and Show share this test, so the buttons Show lists are exactly the ones Click
            // can press by name.
            return button != null && button.enabled && button.interactable;
        }

        /// <summary>
        /// Prints the message, then the usage, and gives Main the exit code 1.
        /// </summary>
        private static int Fail(string message)
        {
            Console.WriteLine(message);
            Console.WriteLine(Usage);
            return 1;
        }
    }
}
