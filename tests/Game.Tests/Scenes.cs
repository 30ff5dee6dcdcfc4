using System;
using System.IO;
using Example;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>Starts the game anew through the start's own code, on a fresh save folder.</summary>
    static class Scenes
    {
        public static string Fresh(string platform = "Android")
        {
            EngineHost.Reset();
            string saves = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            GameStart.Configure(new[] { "--saves", saves, "--platform", platform });
            GameStart.BuildScene();
            return saves;
        }
    }
}
