/*
 * Drives the world map with scripted scene commands and, after each step, checks the saved
 * exploration plan, the bag counts and the screen dump. Each test loads a named save with
 * Scenes.Continue. It then sends newline-separated click, wait, tilt and show commands through
 * Scenes.Commands and searches the panel tree that "show" returns as indented text. Plan and Count
 * read live state on every call, so each assertion sees what the commands just before it changed.
 * Reach wraps the common pattern of clicking a place, pressing its panel button, waiting for the
 * walk and dumping the screen.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The special places of the world map, each reached by travelling there from the map, on saves of the
    /// explorer a step further on the island: "butterfly" (the butterflies came, a bait in the bag),
    /// "tracked" (the tracker found the red points, the first locked, a red crystal left), "lizardman"
    /// (both points locked), "river" (the cave boss dead, two console digits set, a collector of 14 h
    /// sunlight), "fog" (the fog dispersed, the bridge's first stage in the bag), "bridge" (the bridge built,
    /// the altar's offerings in the bag), "stone" (both bosses dead, noon, the spyglass worn, two hidden
    /// elements locked, a red crystal), "walker" (the creek and the wilds on the chapter lists), "clues"
    /// (the drum, the pocket watch and the collector in the bag at nine) and "fullmoon".
    /// </summary>
    public class MapPlacesTests
    {
        /// <summary>
        /// Prefix for elements on the world map; callers append a group and a place such as
        /// PlayTips_1/Butterflies, and the whole path is clicked by name.
        /// </summary>
        const string Map = "Canvas/WorldMapPanel/MapElement/";
        /// <summary>
        /// Path to the bag's item list; its numbered children 0, 1 and 2 open the drum, the pocket
        /// watch and the collector panels in the "clues" save, as the bag tests below show.
        /// </summary>
        const string Clues = "Canvas/PlayerInfoPanel/Content/BG/1/Right/3/Scroll View/Viewport/Content/PropList(Clone)/";

        /// <summary>
        /// Looked up anew on each access rather than kept, so the plan read always belongs to the
        /// save that the test loaded and reflects the last commands sent.
        /// </summary>
        static ExplorationSchedule Plan { get { return PlayerData.Me.GetexplorationSchedule(); } }

        /// <summary>
        /// Bag count for an item type and id; tests compare it before and after an action to prove
        /// that exactly the expected amount was spent or granted.
        /// </summary>
        static int Count(int type, int id) { return BackpackModule.GetPropNum(type, id); }

        /// <summary>Clicks a place on the map and sets off with its panel's button; the panel opens again there.</summary>
        static string Reach(string place, string button)
        {
            // The wait of 40 lets the walk to the place finish before the screen is dumped, so the
            // returned text shows the panel that opens on arrival rather than the one pressed to
            // set off.
            Scenes.Commands("click " + Map + place + "\nclick Canvas/" + button + "\nwait 40");
            return Scenes.Commands("show");
        }

        [Fact]
        public void TheTrackerAtTheButterfliesTracksWithTheBaitAndShowsItsResult()
        {
            Scenes.Continue("butterfly");
            // The first press of the tracker button only sets off; "Start tracking" in Reach's
            // result proves the panel reopened at the butterflies.
            Assert.Contains("Text: Start tracking", Reach("PlayTips_1/Butterflies", "TrackerPanel/Button"));
            // The second press puts the bait in: StartPlaceID reads -1, IsPutInTracker turns true
            // and the bag holds no more (1, 10091).
            Scenes.Commands("click Canvas/TrackerPanel/Button\nwait 1");
            Assert.Equal(-1, PlayerData.Me.GetHero().MoveState.StartPlaceID);
            Assert.True(Plan.IsPutInTracker);
            Assert.Equal(0, Count(1, 10091));
            // Waiting 110 lets the tracking run its course; the same button pressed again then
            // shows the result and sets IsViewTrackerResult.
            Scenes.Commands("wait 110\nclick Canvas/TrackerPanel/Button\nwait 1");
            Assert.True(Plan.IsViewTrackerResult);
            Assert.Contains("Desc: The result is marked on the map", Scenes.Commands("show"));
        }

        [Fact]
        public void TheButterfliesGiveTheTrackingTipOnceTheRedPointsShow()
        {
            Scenes.Continue("tracked");
            // No walk is needed here: in the "tracked" save a plain click on the butterflies opens
            // the tracking tip after one second.
            Scenes.Commands("click " + Map + "PlayTips_1/Butterflies\nwait 1");
            Assert.Contains("Title: Tracking tip\n    Desc: The tracking result is on the map", Scenes.Commands("show"));
            // The tip's own button closes it, and the check that follows proves the panel is gone
            // from the tree, not just hidden text.
            Scenes.Commands("click Canvas/PlayTipsPanel/Button\nwait 1");
            Assert.DoesNotContain("PlayTipsPanel", Scenes.Commands("show"));
        }

        [Fact]
        public void ARedPointIsLockedWithARedCrystalAndTheCaveBossComesOut()
        {
            Scenes.Continue("tracked");
            Assert.Contains("Text: Put in", Reach("PlayTips_1/RetPoint_2", "EnergyLockPanel/Button"));
            // Putting in spends the bag's (1, 10090), sets IsFinishLocking_2 and shows the lock
            // hint that the way is open.
            Scenes.Commands("click Canvas/EnergyLockPanel/Button\nwait 1");
            Assert.True(Plan.IsFinishLocking_2);
            Assert.Equal(0, Count(1, 10090));
            Assert.Contains("LockHint: The way is open", Scenes.Commands("show"));
            // The next press, given two seconds, brings the cave boss out: LizardManIsShow turns
            // true and a map child named 1000 appears, the element that
            // TheCaveBossIsReachedAndFought then walks to.
            Scenes.Commands("click Canvas/EnergyLockPanel/Button\nwait 2");
            Assert.True(Plan.LizardManIsShow);
            Assert.Contains("\n        1000\n", Scenes.Commands("show"));
        }

        [Fact]
        public void TheCaveBossIsReachedAndFought()
        {
            Scenes.Continue("lizardman");
            Assert.Contains("Title: Cave Lizard", Reach("PlayTips_1/1000", "BossInfoPanel/Button"));
            // Pressing the boss panel's button starts the fight at once: StartPlaceID takes -1000,
            // matching the boss element's name, and the fight panel replaces the info panel.
            Scenes.Commands("click Canvas/BossInfoPanel/Button\nwait 1");
            Assert.Equal(-1000, PlayerData.Me.GetHero().MoveState.StartPlaceID);
            string screen = Scenes.Commands("show");
            Assert.Contains("\n  FightEventPanel\n", screen);
            Assert.DoesNotContain("BossInfoPanel", screen);
        }

        [Fact]
        public void TheConsoleTakesTheWatchDigitsAndItsSunlightClearsTheFog()
        {
            Scenes.Continue("river");
            // Reach's result is not needed; the walk only has to open the console so that the slot
            // clicks below reach its first page.
            Reach("PlayTips_2/DataConsole", "DigitalConsolePanel/1/Button");
            // One click on the third slot's material; the number of repetitions in each batch is
            // what the console checks against its digit.
            string slot = "click Canvas/DigitalConsolePanel/1/Materials/3\n";
            // The watch stopped at 17:45:05: the third digit is 0 + 5.
            Scenes.Commands(slot + slot + slot + slot + "click Canvas/DigitalConsolePanel/1/Materials/3/Button\nwait 1");
            // A batch of four is turned down: the desk stays inactive and the bag still holds 5 of
            // (3, 10001).
            Assert.False(Plan.IsActivateDigitalDesk_3);
            Assert.Equal(5, Count(3, 10001));
            // A batch of five is accepted, matching the digit, and it uses up the bag's (3,
            // 10001).
            Scenes.Commands(slot + slot + slot + slot + slot + "click Canvas/DigitalConsolePanel/1/Materials/3/Button\nwait 1");
            Assert.True(Plan.IsActivateDigitalDesk_3);
            Assert.Equal(0, Count(3, 10001));
            // With the third digit set, the console's third line names the 14 o'clock sunlight it
            // needs next.
            Assert.Contains("3: It needs the sunlight of 14 o'clock", Scenes.Commands("show"));
            // Using the collector on the second page spends its stored sunlight: IsDisperse turns
            // true and CollectSunshine_Hour falls from the save's 14 to -1.
            Scenes.Commands("click Canvas/DigitalConsolePanel/2/Prop\nwait 1");
            Assert.True(Plan.IsDisperse);
            Assert.Equal(-1, Plan.CollectSunshine_Hour);
            // Confirming closes the console, and the Bridge element shows on the map, the place
            // the "fog" save starts from.
            Scenes.Commands("click Canvas/DigitalConsolePanel/2/True\nwait 1");
            Assert.Contains("\n        Bridge\n", Scenes.Commands("show"));
        }

        [Fact]
        public void AWrongCountActivatedAwayFromTheConsoleStaysInTheSlot()
        {
            Scenes.Continue("river");
            // Four wood were loaded at the console; the hero has walked on since.
            Plan.DigitalDesk_3_num = 4;
            // The console is opened by a click with no walk, so activating only reports that the
            // hero must go there first.
            Scenes.Commands("click " + Map + "PlayTips_2/DataConsole\nwait 1\nclick Canvas/DigitalConsolePanel/1/Materials/3/Button\nwait 0.5");
            string screen = Scenes.Commands("show");
            Assert.Contains("Text: Go to the console first", screen);
            // The slot keeps its loaded 4 beside the 5 held in the bag, and neither the count nor
            // the activation flag in the plan changes.
            Assert.Contains("Text: Held: 5\n          Num: 4\n", screen);
            Assert.Equal(4, Plan.DigitalDesk_3_num);
            Assert.False(Plan.IsActivateDigitalDesk_3);
        }

        [Fact]
        public void TheBridgeIsBuiltAStageWithThatStagesMaterials()
        {
            Scenes.Continue("fog");
            Assert.Contains("Text: Build", Reach("PlayTips_2/Bridge", "BridgePanel/Button"));
            // The build press plus six more seconds lets the stage finish before BridgeLv is read
            // as 1 and the panel reports level 1 of 3.
            Scenes.Commands("click Canvas/BridgePanel/Button\nwait 1");
            Scenes.Commands("wait 6");
            Assert.Equal(1, Plan.BridgeLv);
            Assert.Contains("Lv: Level: 1/3\n    FinishDesc: Bridge upgraded", Scenes.Commands("show"));
            // Stage 1 takes 10 wood and 5 vines; the stone is for stage 2.
            Assert.Equal(5, Count(3, 10001));
            Assert.Equal(0, Count(3, 10003));
            Assert.Equal(5, Count(3, 10002));
        }

        [Fact]
        public void ATurtleOverTheBridgeIsReachedAndFought()
        {
            Scenes.Continue("bridge");
            // The built bridge's OK only closes its panel: the hero does not walk back to it.
            Scenes.Commands("click " + Map + "PlayTips_2/Bridge\nclick Canvas/BridgePanel/Button\nwait 10");
            // The panel has closed after ten seconds, so the turtle can be reached from the map
            // without the bridge panel in the way.
            Assert.DoesNotContain("BridgePanel", Scenes.Commands("show"));
            Assert.Contains("Title: Reef Turtle", Reach("PlayTips_2/Turtles/1", "TurtlesPanel/Button"));
            // Starting the turtle fight sets StartPlaceID to -6 and opens the fight panel.
            Scenes.Commands("click Canvas/TurtlesPanel/Button\nwait 1");
            Assert.Equal(-6, PlayerData.Me.GetHero().MoveState.StartPlaceID);
            Assert.Contains("\n  FightEventPanel\n", Scenes.Commands("show"));
        }

        [Fact]
        public void TheAltarTakesTheOfferingsAndTheWolfKingComes()
        {
            Scenes.Continue("bridge");
            Assert.Contains("Text: Offer", Reach("PlayTips_2/Altars", "AltarsPanel/Button"));
            // One offer takes the whole set: (3, 10010) and (100, 1) go to zero, (3, 10002) to
            // one, and IsSummoningMutantLizardMan turns true.
            Scenes.Commands("click Canvas/AltarsPanel/Button\nwait 1");
            Assert.True(Plan.IsSummoningMutantLizardMan);
            Assert.Equal(0, Count(3, 10010));
            Assert.Equal(1, Count(3, 10002));
            Assert.Equal(0, Count(100, 1));
            string screen = Scenes.Commands("show");
            // A map child named 1011 appears in place of the altars element, which is no longer in
            // the tree.
            Assert.Contains("\n        1011\n", screen);
            Assert.DoesNotContain("Altars", screen);
        }

        [Fact]
        public void AHiddenElementInTheSunIsLockedWithARedCrystal()
        {
            Scenes.Continue("stone");
            // One press on the third element's panel locks it; Prop_3_IsLock turns true and the
            // bag is left with no (1, 10090).
            Scenes.Commands("click " + Map + "PlayTips_3/HiddenElement/3\nclick Canvas/HiddenElementPanel/Button\nwait 1");
            Assert.True(Plan.Prop_3_IsLock);
            Assert.Equal(0, Count(1, 10090));
            Assert.Contains("State: State: Locked", Scenes.Commands("show"));
        }

        [Fact]
        public void TheStoneTableRisesWhenAllThreeAreLockedAndGivesItsTreasure()
        {
            Scenes.Continue("stone");
            // A second press, given two seconds, raises the stone table, since this lock completes
            // the three that StonePlatformIsShow waits for.
            Scenes.Commands("click " + Map + "PlayTips_3/HiddenElement/3\nclick Canvas/HiddenElementPanel/Button\nwait 1\nclick Canvas/HiddenElementPanel/Button\nwait 2");
            Assert.True(Plan.StonePlatformIsShow);
            // A single click on the risen table searches it: IsSearchStone turns true, and the
            // treasure adds one (102, 10006) and two (1, 10090).
            Scenes.Commands("click " + Map + "PlayTips_3/Stone\nwait 1");
            Assert.True(Plan.IsSearchStone);
            Assert.Equal(1, Count(102, 10006));
            Assert.Equal(2, Count(1, 10090));
            Assert.Contains("Title: Ancient Stone Table", Scenes.Commands("show"));
        }

        [Fact]
        public void TheCollectorInTheBagGathersTheSunlightOfTheHour()
        {
            Scenes.Continue("clues");
            // The bag opens from the main panel, and the third listed item opens the collector
            // panel.
            Scenes.Commands("click Canvas/MainPanel/RightDown/Bag\nwait 1\nclick " + Clues + "2/Image\nwait 1");
            // Collecting needs the secondary confirmation as well; the wait of 6 lets it finish
            // before CollectSunshine_Hour is read as 9, the save's hour.
            Scenes.Commands("click Canvas/UltravioletCollectorPanel/CollectBtn\nclick Canvas/UltravioletCollectorPanel/SecondaryUI/True\nwait 6");
            Assert.Equal(9, Plan.CollectSunshine_Hour);
            Assert.Contains("3: Sunlight of 9 o'clock(Collected)", Scenes.Commands("show"));
        }

        [Fact]
        public void TheDrumAndThePocketWatchInTheBagShowTheirClues()
        {
            Scenes.Continue("clues");
            Scenes.Commands("click Canvas/MainPanel/RightDown/Bag\nwait 1\nclick " + Clues + "0/Image\nwait 1");
            Assert.Contains("Title: Old Drum", Scenes.Commands("show"));
            // Closing the drum panel and opening the second item in the same command shows the
            // watch time that the console test's digit comes from.
            Scenes.Commands("click Canvas/ScratchingMusicPanel/Button\nclick " + Clues + "1/Image\nwait 1");
            string screen = Scenes.Commands("show");
            Assert.DoesNotContain("ScratchingMusicPanel", screen);
            Assert.Contains("Text: 17:45:05", screen);
        }

        [Fact]
        public void TheFullMoonIconTellsOfTheFullMoonNight()
        {
            Scenes.Continue("fullmoon");
            Scenes.Commands("click Canvas/MainPanel/UpRight/FullMoon\nwait 1");
            Assert.Contains("Title: Full moon night\n    Desc: On full moon nights the wolves go wild.", Scenes.Commands("show"));
        }

        [Fact]
        public void AFallOnTheWayToTheCreekCostsHpAndVigorAndTheWalkGoesOn()
        {
            Scenes.Continue("walker");
            // The first fogged area opens the chapter's scene list, and scene 1002 becomes the
            // walk's destination.
            Scenes.Commands("click Canvas/WorldMapPanel/Fog/1\nclick Canvas/ChapterSceneListPanel/SceneList/Viewport/Content/1002/Button");
            // Seeding Unity's random generator just before setting off makes the rolls on the way
            // repeat on every run, so seed 2 brings the fall.
            UnityEngine.Random.InitState(2);
            double hp = PlayerData.Me.GetHero().Hp;
            Scenes.Commands("click Canvas/SceneInfoPanel/Button\nwait 20");
            Assert.Contains("Title: A bad fall\n    Desc: You hurt your leg.", Scenes.Commands("show"));
            Assert.Contains("Loss: Losses: / HP-10Vigor-5", Scenes.Commands("show"));
            // The hour on the way costs a little more.
            Assert.InRange(PlayerData.Me.GetHero().Hp, hp - 11, hp - 10);
            HeroMoveState move = PlayerData.Me.GetHero().MoveState;
            string x = move.Position_x;
            // Confirming the fall lets the walk go on: IsMoving holds, the position string moves
            // away from the one read before, and the fall panel closes.
            Scenes.Commands("click Canvas/MoveEventPanel_Fall/True\nwait 1");
            Assert.True(move.IsMoving);
            Assert.NotEqual(x, move.Position_x);
            Assert.DoesNotContain("MoveEventPanel_Fall", Scenes.Commands("show"));
        }

        [Fact]
        public void AnAmbushOnTheWayToTheWildsLeadsToAFight()
        {
            Scenes.Continue("walker");
            // The second fogged area and scene 1005 lead to the wilds; with the same seed 2 the
            // event on this road is an ambush.
            Scenes.Commands("click Canvas/WorldMapPanel/Fog/2\nclick Canvas/ChapterSceneListPanel/SceneList/Viewport/Content/1005/Button");
            UnityEngine.Random.InitState(2);
            Scenes.Commands("click Canvas/SceneInfoPanel/Button\nwait 20");
            Assert.Contains("Title: Ambush", Scenes.Commands("show"));
            // Accepting the ambush swaps its panel for the fight panel.
            Scenes.Commands("click Canvas/MoveEventPanel_Fight/True\nwait 1");
            string screen = Scenes.Commands("show");
            Assert.Contains("\n  FightEventPanel\n", screen);
            Assert.DoesNotContain("MoveEventPanel_Fight", screen);
        }

        [Fact]
        public void TiltingTheDeviceTurnsTheSunOntoAHiddenElement()
        {
            Scenes.Continue("stone");
            // With the first element's lock cleared, it is absent from the tree after a second
            // with no tilt, so the later check can only pass through the tilt.
            Plan.Prop_1_IsLock = false;
            Assert.DoesNotContain("HiddenElement\n          1\n", Scenes.Commands("wait 1\nshow"));
            // A degree a frame for a second and a half turns the beam 45 degrees, onto the first element.
            Assert.Contains("HiddenElement\n          1\n", Scenes.Commands("tilt -1\nwait 1.5\ntilt 0\nwait 1\nshow"));
        }
    }
}
