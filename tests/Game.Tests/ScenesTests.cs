/*
 * Drives the world map and scene screens through Scenes.Continue on the explorer, forager and
 * pathfinder saves, clicking paths under Canvas. It asserts on the text tree that the show command
 * prints, where two spaces of indent per level mean a panel written after a newline and two spaces
 * sits directly under Canvas. Wait lengths advance the game so timed steps such as travel and
 * events finish, and state is then checked through PlayerData.Me.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The world map's areas and scenes: choosing a scene, travelling and entering, its events, race
    /// and fragment screens, passing it, opening a chapter and leaving.
    /// </summary>
    public class ScenesTests
    {
        /// <summary>
        /// Prefix of the rows in an area's scene list; a row is named by its scene id, such as 1001
        /// for the forest.
        /// </summary>
        const string List = "Canvas/ChapterSceneListPanel/SceneList/Viewport/Content/";
        /// <summary>
        /// Prefix inside the scene map; groups under MonsterList are named by event and race ids,
        /// such as 14_20002 for event 14 or 9_50000 for race 50000, and fragments sit under
        /// DebrisList.
        /// </summary>
        const string Map = "Canvas/SceneMapPanel/Image/";
        /// <summary>
        /// Opens area 1 and picks scene 1001, leaving the SceneInfoPanel up; travel only starts
        /// when its Button is clicked afterwards.
        /// </summary>
        const string GoToForest = "click Canvas/WorldMapPanel/Fog/1\nwait 1\nclick " + List + "1001/Button\nwait 1";

        [Fact]
        public void AnAreaListsItsOpenScenesAndTheirPassConditions()
        {
            Scenes.Continue("explorer");
            string screen = Scenes.Commands("click Canvas/WorldMapPanel/Fog/1\nwait 1\nshow");
            Assert.Contains("Title: Chapter 1 Adrift", screen);
            Assert.Contains("Name: Forest Path", screen);
            Assert.Contains("Desc: Clear Forest Path to open", screen);
            // Scenes not yet open are left out of the area's list.
            Assert.DoesNotContain("Creek Valley", screen);
            screen = Scenes.Commands("click " + List + "1001/PassCondition\nwait 1\nshow");
            Assert.Contains("PassConditionHintPanel\n    Title: Forest Path", screen);
            Assert.Contains("2、Pick the mushrooms(not done)", screen);
        }

        [Fact]
        public void TheHeroMarkerWalksToTheChosenScene()
        {
            Scenes.Continue("explorer");
            // Picking a scene shows its distance before any travel starts.
            Assert.Contains("Desc: 250.6km", Scenes.Commands(GoToForest + "\nshow"));
            Assert.Contains("Desc: Mushrooms grow in the shade", Scenes.Commands("click Canvas/SceneInfoPanel/PassCondition/Info/2/Help\nwait 1\nshow"));
            // Closes the help hint and starts travel; five seconds in, the move is only partway.
            Scenes.Commands("click Canvas/ShowHintInfoPanel/Button\nclick Canvas/SceneInfoPanel/Button\nwait 5");
            HeroMoveState move = PlayerData.Me.GetHero().MoveState;
            Vector3 marker = GameObject.Find("Canvas/WorldMapPanel/Hero").transform.localPosition;
            Assert.True(move.IsMoving);
            // An x from -219 to -1 means the marker is on its way but has not yet reached the
            // destination x of -220 asserted below.
            Assert.InRange(marker.x, -219f, -1f);
            // Nine more seconds make fourteen in all, the same 14 the entering tests wait before
            // clicking again.
            Scenes.Commands("wait 9");
            Assert.False(move.IsMoving);
            Assert.Equal(1001, move.StartPlaceID);
            Assert.Equal(new Vector3(-220, 120), GameObject.Find("Canvas/WorldMapPanel/Hero").transform.localPosition);
            Assert.Contains("Text: You are here", Scenes.Commands("show"));
        }

        [Fact]
        public void EnteringASceneShowsTheRacesOfItsEvents()
        {
            Scenes.Continue("explorer");
            Scenes.Commands(GoToForest + "\nclick Canvas/SceneInfoPanel/Button\nwait 14");
            // The second click on the same Button enters the scene once travel has ended, and it
            // must log no errors.
            Assert.Empty(Logs.Errors(() => Scenes.Commands("click Canvas/SceneInfoPanel/Button\nwait 1")));
            string screen = Scenes.Commands("show");
            Assert.Contains("\n  SceneMapPanel\n", screen);
            Assert.DoesNotContain("\n  WorldMapPanel\n", screen);
            // The group for event 1 with race 10001 shows its Image, and each race line shows its
            // count over its total.
            Assert.Contains("1_10001\n          Image\n", screen);
            Assert.Contains("Name: Rabbit\n            Num: 10/10", screen);
            Assert.Contains("Name: Dry Branches\n            Num: 5/5", screen);
            Assert.Contains("Name: Wild Mushrooms\n            Num: 6/6", screen);
            Assert.Equal(1001, PlayerData.Me.GetHero().MoveState.MapID);
            Assert.Contains(1001, PlayerData.Me.GetexplorationSchedule().IntoSceneID);
        }

        [Fact]
        public void AFightEventAsksFirstWhenThePetIsHungry()
        {
            Scenes.Continue("forager");
            // Event 0 of the group asks before entering; answering False closes the hint without
            // entering.
            Assert.Contains("Text: Enter this event?", Scenes.Commands("click " + Map + "MonsterList/1_10001/0/Image\nwait 1\nshow"));
            Assert.DoesNotContain("IntoEventHintPanel", Scenes.Commands("click Canvas/IntoEventHintPanel/False\nwait 1\nshow"));
            // Event 1 asks as well, and True opens the fight panel.
            string screen = Scenes.Commands("click " + Map + "MonsterList/1_10001/1/Image\nwait 1\nclick Canvas/IntoEventHintPanel/True\nwait 1\nshow");
            Assert.Contains("\n  FightEventPanel\n", screen);
            Assert.DoesNotContain("IntoEventHintPanel", screen);
        }

        [Fact]
        public void PickingTheLastMarkedEventPassesTheScene()
        {
            Scenes.Continue("forager");
            // Ten seconds let the event resolve; picking event 14 records it as passed, and scene
            // 1001 with it.
            Assert.Contains("\n  OtherEventPanel\n", Scenes.Commands("click " + Map + "MonsterList/14_20002/0/Image\nwait 10\nshow"));
            Assert.Contains(14, PlayerData.Me.GetexplorationSchedule().PassEventID);
            Assert.Contains(1001, PlayerData.Me.GetexplorationSchedule().PassSceneID);
            Assert.Contains("2: Pick the mushrooms(done)", Scenes.Commands("click Canvas/SceneMapPanel/FunctionBtn/SceneInfo\nwait 1\nshow"));
        }

        [Fact]
        public void TheRaceInfoRestoresAnExtinctRaceForDiamonds()
        {
            Scenes.Continue("forager");
            string screen = Scenes.Commands("click " + Map + "MonsterList/9_50000/Image\nwait 1\nshow");
            Assert.Contains("1: Number: 0/5", screen);
            Assert.Contains("Desc: Restore this population for 5 diamonds?", Scenes.Commands("click Canvas/RaceInfoPanel/ReLiveBtn\nwait 1\nshow"));
            screen = Scenes.Commands("click Canvas/RaceInfoPanel/ReLiveHintUI/True\nwait 1\nshow");
            Assert.Contains("1: Number: 5/5", screen);
            Assert.DoesNotContain("ReLiveHintUI", screen);
            // The restore sets the stored count for race 50000 to 5, and the diamond total then
            // reads 5.
            Assert.Equal(5, PlayerData.Me.GetRaceDic()["50000"].Num);
            Assert.Equal(5, PlayerData.Me.GetGProperty().Diamond);
        }

        [Fact]
        public void AFragmentFoundInASceneIsReadAgainInTheNotices()
        {
            Scenes.Continue("forager");
            Assert.Contains("Title: Beach Diary", Scenes.Commands("click " + Map + "DebrisList/1\nwait 1\nshow"));
            // The fragment id is recorded when the fragment is first shown.
            Assert.Contains(1, PlayerData.Me.GetVolumeIDList());
            Scenes.Commands("click Canvas/DebrisInfoPanel\nwait 1\nclick Canvas/MainPanel/RightDown/Notice\nwait 1");
            const string Units = "Canvas/DebrisPanel/Scroll View/Viewport/Content/";
            // Unit 1/2 is a fragment not yet found, and 1/1 is the one just read.
            Assert.Contains("Text: You have not found this fragment yet", Scenes.Commands("click " + Units + "1/2\nwait 1\nshow"));
            Assert.Contains("DebrisInfoPanel\n    Title: Beach Diary", Scenes.Commands("click " + Units + "1/1\nwait 1\nshow"));
        }

        [Fact]
        public void ANewChapterOpensAfterItsStory()
        {
            Scenes.Continue("pathfinder");
            // Opening chapter 2 from the pathfinder save starts its story, and each Button click
            // turns to the next page.
            Assert.Contains("Desc: You have a foothold now.", Scenes.Commands("click Canvas/WorldMapPanel/Fog/2\nwait 1\nclick Canvas/ChapterOpenPanel/Open\nwait 1\nshow"));
            Assert.Contains("Desc: Take a torch and step into the dark.", Scenes.Commands("click Canvas/ChapterScenarioPanel/Button\nwait 1\nshow"));
            // After the last page the open panel is left with Cancel, yet chapter 2 counts as
            // opened.
            Scenes.Commands("click Canvas/ChapterScenarioPanel/Button\nwait 1\nclick Canvas/ChapterOpenPanel/Cancel\nwait 1");
            Assert.Equal(2, PlayerData.Me.GetHero().NowOpenChapterID);
            Assert.Equal(2, PlayerData.Me.GetGAchievement().OpenChapterNum);
            Assert.Contains("Name: Cave", Scenes.Commands("click Canvas/WorldMapPanel/Fog/2\nwait 1\nshow"));
        }

        [Fact]
        public void AChapterStoryLeftOpenIsShownAgainOnContinuing()
        {
            string saves = Scenes.Continue("pathfinder");
            Scenes.Commands("click Canvas/WorldMapPanel/Fog/2\nwait 1\nclick Canvas/ChapterOpenPanel/Open\nwait 1");
            // A lone quit runs the start's closing step; Scenes.Configure then gives a new
            // PlayerData, and the start is pointed back at this saves folder, as a restart would
            // do.
            Example.GameStart.Run(new StringReader("quit"), new StringWriter());
            Scenes.Configure();
            Example.GameStart.Configure(new[] { "--saves", saves });
            Example.GameStart.BuildScene();
            string screen = null;
            // Continuing must log no errors and show the story again from its first page.
            Assert.Empty(Logs.Errors(() => screen = Scenes.Commands("wait 3\nclick Canvas/StartUIPanel/StartUI/Start\nclick Canvas/ReadSavePanel/Into\nwait 1\nshow")));
            Assert.Contains("Desc: You have a foothold now.", screen);
            Assert.Contains("Desc: Take a torch and step into the dark.", Scenes.Commands("click Canvas/ChapterScenarioPanel/Button\nwait 1\nshow"));
        }

        [Fact]
        public void ALockedChapterTellsWhatItStillNeeds()
        {
            Scenes.Continue("explorer");
            // Area 4 shows only a placeholder description.
            Assert.Contains("Desc: Coming soon.", Scenes.Commands("click Canvas/WorldMapPanel/Fog/4\nwait 1\nshow"));
            // From the explorer save, opening area 2 lists each unmet requirement and opens no
            // story page.
            string screen = Scenes.Commands("click Canvas/ChapterDescPanel/Button\nclick Canvas/WorldMapPanel/Fog/2\nwait 1\nclick Canvas/ChapterOpenPanel/Open\nwait 1\nshow");
            Assert.Contains("Num: <color=#ab0e0e>10/5</color>", screen);
            Assert.Contains("Text: Not enough materials", screen);
            Assert.Contains("Text: Unlock condition not met", screen);
            Assert.Contains("Text: Not open yet", screen);
            Assert.DoesNotContain("ChapterScenarioPanel", screen);
            Assert.Equal(1, PlayerData.Me.GetHero().NowOpenChapterID);
        }

        [Fact]
        public void LeavingASceneReturnsToTheWorldMapWhereTheSceneLies()
        {
            Scenes.Continue("forager");
            // Export asks to exit, and True returns to the world map within two seconds.
            Scenes.Commands("click Canvas/SceneMapPanel/FunctionBtn/Export\nwait 1\nclick Canvas/ExitPanel/True\nwait 2");
            string screen = Scenes.Commands("show");
            Assert.Contains("\n  WorldMapPanel\n", screen);
            Assert.DoesNotContain("SceneMapPanel", screen);
            // MapID becomes 100, and the marker ends at (-220, 120), the same spot the travel test
            // reaches for scene 1001.
            Assert.Equal(100, PlayerData.Me.GetHero().MoveState.MapID);
            Assert.Equal(new Vector3(-220, 120), GameObject.Find("Canvas/WorldMapPanel/Hero").transform.localPosition);
        }

        [Fact]
        public void AnEscapeItemsStoryPagesTurnBackAndForth()
        {
            Scenes.Continue("pathfinder");
            // Escape item 60000 opens on one page, Ret turns to the other page, and two Button
            // clicks close the panel.
            Assert.Contains("Desc: On the back: sail east.", Scenes.Commands("click Canvas/MainPanel/RightDown/Target\nwait 1\nclick Canvas/MainTargetPanel/Target/60000\nwait 1\nshow"));
            Assert.Contains("Desc: A raft also needs a sail and rope.", Scenes.Commands("click Canvas/EscapeInfoPanel/Content/Ret\nwait 1\nshow"));
            Assert.DoesNotContain("EscapeInfoPanel", Scenes.Commands("click Canvas/EscapeInfoPanel/Content/Button\nwait 1\nclick Canvas/EscapeInfoPanel/Content/Button\nwait 1\nshow"));
        }

        [Fact]
        public void ARaceGroupHeldShowsTheRaceAndDraggedMovesTheMapInstead()
        {
            Scenes.Continue("explorer");
            Scenes.Commands(GoToForest + "\nclick Canvas/SceneInfoPanel/Button\nwait 14\nclick Canvas/SceneInfoPanel/Button\nwait 1");
            Transform map = GameObject.Find("Canvas/SceneMapPanel/Image").transform;
            Vector3 at = map.localPosition;
            // The map follows the finger from the frame after it left the group.
            Scenes.Commands("drag " + Map + "MonsterList/1_10001/0/Image 150 75\nwait 1");
            // The map moved (140, 70) for a drag of (150, 75); the missing (10, 5) is the part of
            // the drag made while the finger was still on the group.
            Assert.Equal(at + new Vector3(140, 70, 0), map.localPosition);
            string screen = Scenes.Commands("show");
            Assert.DoesNotContain("RaceInfoPanel", screen);
            Assert.DoesNotContain("FightEventPanel", screen);
            // Holding the same group for one second opens the race info instead.
            Assert.Contains("Title: Rabbit", Scenes.Commands("hold " + Map + "MonsterList/1_10001/0/Image 1\nwait 1\nshow"));
        }
    }
}
