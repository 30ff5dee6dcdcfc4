using System.IO;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheStartBuildsTheScenesCanvasAndPanels()
        {
            Scenes.Fresh();
            string screen = GameStart.Show();
            Assert.StartsWith("Canvas\n", screen);
            foreach (string panel in new[] { "PlayerHandPanel", "WeatherEffectPanel", "AudioPanel", "GameHintPanel", "GuidePanel" })
                Assert.Contains("\n  " + panel + "\n", screen);
        }
    }
}
