/*
 * Checks the opening of a fresh game: the statement and audio panels under Canvas first, then
 * after three seconds the title screen with a labelled Start button.
 */
using Example;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheStartShowsTheStatementThenTheTitleScreen()
        {
            Scenes.Fresh();
            string screen = GameStart.Show();
            Assert.StartsWith("Canvas\n", screen);
            Assert.Contains("\n  StatementPanel\n", screen);
            Assert.Contains("\n  AudioPanel\n", screen);
            GameStart.Wait(3);
            screen = GameStart.Show();
            Assert.DoesNotContain("StatementPanel", screen);
            Assert.Contains("\n  StartUIPanel\n", screen);
            Assert.Contains("Start\n        Text: Start game\n", screen);
        }
    }
}
