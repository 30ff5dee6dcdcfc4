using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Starts the game anew through the start's own code, on a fresh save folder.</summary>
    static class Scenes
    {
        public static string Configure(string platform = "Android")
        {
            EngineHost.Reset();
            string saves = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            GameStart.Configure(new[] { "--saves", saves, "--platform", platform });
            return saves;
        }

        public static string Fresh(string platform = "Android")
        {
            string saves = Configure(platform);
            GameStart.BuildScene();
            return saves;
        }
    }
}
