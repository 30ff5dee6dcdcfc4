/*
 * Plays a new game from the first screen through the story and the home guide to the world map
 * with one long command script. It then checks that the world clock runs, that the guide moves on
 * one step per tap, and that a game quit with GameStart.Run is picked up again from its save slot
 * once the scene is built afresh over the same saves folder.
 */
using System.IO;
using Xunit;

namespace Game.Tests
{
    /// <summary>The way a new player goes, from the start to the world map, and back into the same save.</summary>
    public class JourneyTests
    {
        /// <summary>
        /// Accepts the agreement, starts, takes the save slot and the character, pages through the
        /// story, taps guides 2 to 4 in order, then taps Export and confirms on the exit panel;
        /// each wait gives the next panel time to open.
        /// </summary>
        public const string NewGame =
            "wait 3\nclick Canvas/StartUIPanel/AgreementUI/True\nclick Canvas/StartUIPanel/StartUI/Start\n" +
            "click Canvas/ReadSavePanel/Into\nwait 1\nclick Canvas/SelectPeoplePanel/True\nwait 1\n" +
            "click Canvas/StoryPanel/Next\nwait 1\nclick Canvas/StoryPanel/Next\nwait 8\n" +
            "click Canvas/StoryPanel/Next\nwait 1\nclick Canvas/StoryPanel/Next\nwait 1\nclick Canvas/StoryPanel/Next\nwait 2\n" +
            "click Canvas/HomeGuideHintPanel/Button\nwait 2\nclick Canvas/MainPanel/UpLeft/Guide_2\nwait 2\n" +
            "click Canvas/MainPanel/UpRight/Guide_3\nwait 2\nclick Canvas/MainPanel/RightDown/Guide_4\nwait 2\n" +
            "click Canvas/HomePanel/FunctionBtn/Export\nwait 2\nclick Canvas/ExitPanel/True\nwait 2";

        [Fact]
        public void ANewGameGoesFromTheStatementToTheWorldMapAndTimeRuns()
        {
            string saves = Scenes.Fresh();
            // The story's pages take as long however long the statement was read.
            Scenes.Commands("wait 4\n" + NewGame);
            string screen = Scenes.Commands("show");
            Assert.Contains("\n  WorldMapPanel\n", screen);
            Assert.Contains("\n  MainPanel\n", screen);
            Assert.Contains("Text: Choose an area.", screen);
            string hp = PlayerData.Me.GetHero().Hp.ToString();
            string time = PlayerData.Me.GetWorldInfo().WorldTime;
            Scenes.Commands("wait 30");
            // WorldTime is kept as a numeric string, so both values are parsed to long before
            // comparing.
            Assert.True(long.Parse(PlayerData.Me.GetWorldInfo().WorldTime) > long.Parse(time));
            // The screen after 30 seconds must differ from the earlier one somewhere in its text.
            Assert.NotEqual(screen, Scenes.Commands("show"));
        }

        [Fact]
        public void TheGuideGoesOneStepForEachPlaceTapped()
        {
            Scenes.Fresh();
            // After the new game, opens fog area 1 and then place 1001; the guide text is checked
            // after each tap.
            Scenes.Commands(NewGame + "\nclick Canvas/WorldMapPanel/Fog/1\nwait 1\nclick Canvas/ChapterSceneListPanel/SceneList/Viewport/Content/1001/Button\nwait 1");
            Assert.Contains("Text: Here is the place info.", Scenes.Commands("show"));
            Assert.Contains("Text: Tap to enter.", Scenes.Commands("click Canvas/SceneInfoPanel/Button\nwait 1\nshow"));
        }

        [Fact]
        public void AGameQuitIsContinuedFromTheSaveSlotScreen()
        {
            string saves = Scenes.Fresh();
            Scenes.Commands(NewGame);
            // GameStart.Run reads its commands from the reader, here only quit.
            Example.GameStart.Run(new StringReader("quit"), new StringWriter());
            string worldTime = PlayerData.Me.GetWorldInfo().WorldTime;
            int guide = PlayerData.Me.GetexplorationSchedule().GuideID;

            // Scenes.Configure, GameStart.Configure with the same saves folder, and BuildScene are
            // called in this order to start a new scene over that folder.
            Scenes.Configure();
            Example.GameStart.Configure(new[] { "--saves", saves });
            Example.GameStart.BuildScene();
            Scenes.Commands("wait 3\nclick Canvas/StartUIPanel/StartUI/Start");
            // The first slot now lists Survivor-0.
            Assert.Contains("1\n        Text: Survivor-0,", Scenes.Commands("show"));
            Scenes.Commands("click Canvas/ReadSavePanel/Into\nwait 1");
            Assert.Contains("\n  WorldMapPanel\n", Scenes.Commands("show"));
            Assert.Equal(guide, PlayerData.Me.GetexplorationSchedule().GuideID);
            // World time can only have stayed the same or grown since the quit.
            Assert.True(long.Parse(PlayerData.Me.GetWorldInfo().WorldTime) >= long.Parse(worldTime));
        }
    }
}
