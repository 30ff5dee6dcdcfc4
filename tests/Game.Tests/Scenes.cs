using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Starts the game anew through the start's own code, as a new process would.</summary>
    static class Scenes
    {
        /// <summary>A fresh save folder, or one holding a copy of the save in data/saves/NAME.</summary>
        public static string Configure(string platform = "Android", string save = null, params string[] settings)
        {
            EngineHost.Reset();
            typeof(PlayerData).GetField("ms_me", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Activator.CreateInstance(typeof(PlayerData), true));
            string saves = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            if (save != null) Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "saves", save), Path.Combine(saves, "FileSave"));
            List<string> args = new List<string> { "--saves", saves, "--platform", platform, "--cloud", Path.Combine(saves, "cloud") };
            args.AddRange(settings);
            GameStart.Configure(args.ToArray());
            return saves;
        }

        public static string Fresh(string platform = "Android", string save = null, params string[] settings)
        {
            string saves = Configure(platform, save, settings);
            GameStart.BuildScene();
            return saves;
        }

        /// <summary>Starts on the save in data/saves/NAME and continues it from the title screen.</summary>
        public static string Continue(string save)
        {
            string saves = Fresh("Android", save);
            Commands("wait 3\nclick Canvas/StartUIPanel/StartUI/Start\nclick Canvas/ReadSavePanel/Into\nwait 1");
            return saves;
        }

        /// <summary>Runs the start's commands without its closing quit; returns what they printed.</summary>
        public static string Commands(string commands)
        {
            StringWriter output = new StringWriter();
            foreach (string line in commands.Split('\n'))
            {
                int space = line.IndexOf(' ');
                GameStart.Execute(space < 0 ? line : line.Substring(0, space), space < 0 ? "" : line.Substring(space + 1), output);
            }
            return output.ToString();
        }

        /// <summary>Runs frames until the condition holds: the panels' uploads run on worker threads in real time.</summary>
        public static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
            {
                Commands("wait 0.1");
                System.Threading.Thread.Sleep(50);
            }
        }

        public static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from)) Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        }
    }
}
