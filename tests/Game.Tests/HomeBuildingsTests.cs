/*
 * Tests of the home screen, each loading the "explorer" or "homebuilder" save and going home
 * through the world map. A test then opens a building from the home's BuildList and checks the
 * screen text, backpack counts and building state. Each BuildList entry's name ends in the
 * building's id, the id that BuildGenerate.GetFunctionBuild takes. The "homebuilder" save starts
 * with 40 wood and 30 stone, so each test's wood count shows what its action cost.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>The home's buildings: going home, each building's panel, and placing a defence.</summary>
    public class HomeBuildingsTests
    {
        /// <summary>
        /// Home opens the scene info panel, and its Button makes the trip; the two-second wait lets
        /// the hero arrive.
        /// </summary>
        const string GoHome = "click Canvas/WorldMapPanel/Home\nwait 1\nclick Canvas/SceneInfoPanel/Button\nwait 2";
        /// <summary>
        /// The node path to a building panel's recipe list.
        /// </summary>
        const string Recipes = "Center/Left/Scroll View/Viewport/Content/";

        [Fact]
        public void TheHomeButtonOnTheWorldMapTakesTheHeroHome()
        {
            Scenes.Continue("explorer");
            Assert.Contains("Button\n      Text: You are here", Scenes.Commands("click Canvas/WorldMapPanel/Home\nwait 1\nshow"));
            // Logs.Errors gathers the errors logged while its commands run; the trip home must log
            // none.
            Assert.Empty(Logs.Errors(() => Scenes.Commands("click Canvas/SceneInfoPanel/Button\nwait 2")));
            string screen = Scenes.Commands("show");
            Assert.Contains("\n  HomePanel\n", screen);
            // Home shows the crystal's entry and the defence placing panel, and the world map is
            // closed.
            Assert.Contains("\n        6_1006\n", screen);
            Assert.Contains("\n  HomeBuildPlacePanel\n", screen);
            Assert.DoesNotContain("\n  WorldMapPanel\n", screen);
        }

        [Fact]
        public void TheHeroSleepsInTheBedAndWakesWithTheGains()
        {
            Scenes.Continue("homebuilder");
            // Entry 0_1000 is the bed; button 2 in the sleep panel's first row starts the sleep.
            Scenes.Commands(GoHome + "\nclick Canvas/HomePanel/Image/BuildList/0_1000/Image\nwait 1\nclick Canvas/SleepPanel/Content/1/2\nwait 1");
            Assert.True(PlayerData.Me.GetHero().heroState.IsSleep);
            Assert.Contains("Text: Sleeping...", Scenes.Commands("show"));
            // Fifteen seconds are enough for the sleep to end, with its gains shown.
            Scenes.Commands("wait 15");
            Assert.False(PlayerData.Me.GetHero().heroState.IsSleep);
            Assert.Contains("Text: HP+", Scenes.Commands("show"));
            // A second sleep, tried right away, is refused with a wait time.
            Assert.Contains("Text: Can sleep again in", Scenes.Commands("click Canvas/SleepPanel/Content/3/Button\nwait 1\nshow"));
        }

        [Fact]
        public void TheStoveCooksFoodAndThePharmacyMakesMedicine()
        {
            Scenes.Continue("homebuilder");
            // The stove opens in DrugHousePanel, the same panel as the pharmacy.
            Scenes.Commands(GoHome + "\nclick Canvas/HomePanel/Image/BuildList/1_1001/Image\nwait 1");
            Assert.Contains("Name: Roast Meat Lv 1", Scenes.Commands("show"));
            Scenes.Commands("click Canvas/DrugHousePanel/Center/Right/Button\nwait 1\nclick Canvas/DrugHousePanel/Ret\nwait 1");
            // Cooking makes one roast meat (100, 1) and leaves 2 raw meat (3, 10012).
            Assert.Equal(1, BackpackModule.GetPropNum(100, 1));
            Assert.Equal(2, BackpackModule.GetPropNum(3, 10012));

            Scenes.Commands("click Canvas/HomePanel/Image/BuildList/2_1002/Image\nwait 1\nclick Canvas/DrugHousePanel/Center/Right/Button\nwait 1");
            Assert.Equal(1, BackpackModule.GetPropNum(101, 1));
            // The medicine costs 2 wood: 40 in the save, 38 after.
            Assert.Equal(38, BackpackModule.GetPropNum(3, 10001));
        }

        [Fact]
        public void TheSmithyForgesAStoneKnifeForItsTaskAndShowsTheLockedRecipe()
        {
            Scenes.Continue("homebuilder");
            Scenes.Commands(GoHome + "\nclick Canvas/HomePanel/Image/BuildList/4_1004/Image\nwait 1\nclick Canvas/SmithyPanel/Center/Right/Button\nwait 1");
            // The stone knife may come as any of three prop ids, so all three are summed; 2 are
            // expected.
            int knives = BackpackModule.GetPropNum(102, 10002) + BackpackModule.GetPropNum(102, 10006) + BackpackModule.GetPropNum(102, 10007);
            Assert.Equal(2, knives);
            // Forging costs 3 wood (40 to 37), and task "6" counts one finish, with state 2.
            Assert.Equal(37, BackpackModule.GetPropNum(3, 10001));
            Assert.Equal(1, PlayerData.Me.GetTaskbarDic()["6"].FinishNum);
            Assert.Equal(2, PlayerData.Me.GetTaskbarDic()["6"].FinishState);
            // Recipe 8, the spear, is listed but locked behind an upgrade.
            string screen = Scenes.Commands("click Canvas/SmithyPanel/" + Recipes + "8\nwait 1\nshow");
            Assert.Contains("Name: Spear", screen);
            Assert.Contains("Text: Upgrade needed", screen);
        }

        [Fact]
        public void TheCrystalShowsItsAttributesAndDetails()
        {
            Scenes.Continue("homebuilder");
            string screen = Scenes.Commands(GoHome + "\nclick Canvas/HomePanel/Image/BuildList/6_1006/Image\nwait 1\nshow");
            Assert.Contains("Title: Home Crystal Lv1", screen);
            Assert.Contains("1: HP: 100/100(100.00%)", screen);
            Assert.Contains("Title: Details", Scenes.Commands("click Canvas/CrystalPanel/Center/Button\nwait 1\nshow"));
            Assert.DoesNotContain("Title: Details", Scenes.Commands("click Canvas/CrystalPanel/HintUI/Button\nwait 1\nshow"));
            Assert.DoesNotContain("CrystalPanel", Scenes.Commands("click Canvas/CrystalPanel/Ret\nwait 1\nshow"));
        }

        [Fact]
        public void ADamagedCrystalStaysDamagedWhenItsPanelOpens()
        {
            Scenes.Continue("homebuilder");
            // The crystal's durability is set to 40 before its panel opens; the panel must show
            // 40% and leave the value as it was.
            BuildGenerate.GetFunctionBuild(1006).Durable = 40;
            string screen = Scenes.Commands(GoHome + "\nclick Canvas/HomePanel/Image/BuildList/6_1006/Image\nwait 1\nshow");
            Assert.Contains("Text: 40%", screen);
            Assert.Equal(40, BuildGenerate.GetFunctionBuild(1006).Durable);
        }

        [Fact]
        public void ABrokenWorkbenchIsRepairedWithWood()
        {
            Scenes.Continue("homebuilder");
            // The workbench also opens in DrugHousePanel; its BuildIcon opens the repair panel.
            Scenes.Commands(GoHome + "\nclick Canvas/HomePanel/Image/BuildList/5_1005/Image\nwait 1\nclick Canvas/DrugHousePanel/Top/BuildIcon\nwait 1");
            Assert.Contains("Text: Durability: 0/100(0%)", Scenes.Commands("show"));
            Scenes.Commands("click Canvas/BuildRepairPanel/Button\nwait 5");
            Assert.Equal(100, BuildGenerate.GetFunctionBuild(1005).Durable);
            // Repair restores durability from 0 to 100 and costs 4 wood (40 to 36).
            Assert.Equal(36, BackpackModule.GetPropNum(3, 10001));
        }

        [Fact]
        public void TheBedIsUpgradedWithWoodAndStone()
        {
            Scenes.Continue("homebuilder");
            Scenes.Commands(GoHome + "\nclick Canvas/HomePanel/Image/BuildList/0_1000/Image\nwait 1");
            // The material hint shows held/needed: 40 wood for 10 and 30 stone for 6.
            Assert.Contains("Desc: Wood: 40/10 / Stone: 30/6", Scenes.Commands("click Canvas/SleepPanel/Top/Matrial/ClickScope\nwait 1\nshow"));
            Scenes.Commands("click Canvas/MaterialListInfoPanel/Button\nwait 1\nclick Canvas/SleepPanel/Top/Button\nwait 5");
            Assert.NotNull(BuildGenerate.GetFunctionBuild(1100));
            // The upgrade spends 10 wood and 6 stone and turns the bed into building 1100, listed
            // as 0_1100.
            Assert.Equal(30, BackpackModule.GetPropNum(3, 10001));
            Assert.Equal(24, BackpackModule.GetPropNum(3, 10002));
            Assert.Contains("\n        0_1100\n", Scenes.Commands("show"));
        }

        [Fact]
        public void AFenceIsPlacedAndConfirmedAndATowerIsCancelled()
        {
            Scenes.Continue("homebuilder");
            Scenes.Commands(GoHome + "\nclick Canvas/HomeBuildPlacePanel/1/Image\nwait 1");
            Scenes.Commands("click Canvas/HomeBuildPlacePanel/1/BuildList/Scroll View/Viewport/Content/2000/Image\nwait 1");
            // The fence model starts on the centre cell (21, 17) and covers cells 21_17 and 22_17
            // once its spot is confirmed.
            Assert.Contains("RangeHintList\n              21_17\n              22_17", Scenes.Commands("click Canvas/HomePanel/Image/OperationModel/VirtualList/ModelTrue/True\nwait 1\nshow"));
            Scenes.Commands("click Canvas/HomeBuildPlacePanel/1/True\nwait 1");
            DefenseBuild fence = PlayerData.Me.GetDefenseBuildList()[0];
            Assert.Equal(2000, fence.ID);
            Assert.Equal(21, fence.x);
            // The placed fence is built at x = 21, and one fence item (300, 2000) is left.
            Assert.Equal(1, BackpackModule.GetPropNum(300, 2000));

            // A tower goes where the finger taps the map: 220 and -100 pixels from its centre is the cell (27, 15).
            Scenes.Commands("click Canvas/HomeBuildPlacePanel/1/BuildList/Tips/3\nwait 1\nclick Canvas/HomeBuildPlacePanel/1/BuildList/Scroll View/Viewport/Content/2200/Image\nwait 1");
            Assert.Contains("2200\n            Image\n            RangeHintList\n              27_15\n", Scenes.Commands("click Canvas/HomePanel/Image 220 -100\nwait 1\nshow"));
            // Cancelling the tower places nothing: only the fence is built, and the tower item
            // (302, 2200) is not used up.
            Scenes.Commands("click Canvas/HomeBuildPlacePanel/1/Cancel\nwait 1");
            Assert.Single(PlayerData.Me.GetDefenseBuildList());
            Assert.Equal(1, BackpackModule.GetPropNum(302, 2200));

            // Clicking the placed fence on the home map opens its info panel.
            Scenes.Commands("click Canvas/HomeBuildPlacePanel/1/Image\nwait 2\nclick Canvas/HomePanel/Image/DefendBuildList/0/Image\nwait 1");
            Assert.Contains("Title: Wooden Fence", Scenes.Commands("show"));
        }

        [Fact]
        public void AFenceDraggedOverTheMapIsPlacedOnTheCellWhereTheFingerLeftIt()
        {
            Scenes.Continue("homebuilder");
            Scenes.Commands(GoHome + "\nclick Canvas/HomeBuildPlacePanel/1/Image\nwait 1\nclick Canvas/HomeBuildPlacePanel/1/BuildList/Scroll View/Viewport/Content/2000/Image\nwait 1");
            // Three cells right and two down of the centre cell (21, 17), where the model starts.
            Scenes.Commands("drag Canvas/HomePanel/Image/OperationModel/VirtualList/Model/Image 120 -80\nclick Canvas/HomePanel/Image/OperationModel/VirtualList/ModelTrue/True\nclick Canvas/HomeBuildPlacePanel/1/True\nwait 1");
            DefenseBuild fence = PlayerData.Me.GetDefenseBuildList()[0];
            Assert.Equal(24, fence.x);
            Assert.Equal(15, fence.y);
        }

        [Fact]
        public void TheHomeGuideGoesOnOnceTheMapIsDraggedToItsCorner()
        {
            Scenes.Continue("homebuilder");
            Scenes.Commands(GoHome);
            // The guide is set to step 105 and its panel opened by hand.
            PlayerData.Me.GetexplorationSchedule().GuideID = 105;
            LoadPanel.AddPanel("GuidePanel");
            Scenes.Commands("wait 1\ndrag Canvas/HomePanel/Image 200 100\nwait 1");
            // A drag that stops short of the corner leaves the guide at step 105.
            Assert.Equal(105, PlayerData.Me.GetexplorationSchedule().GuideID);
            Scenes.Commands("drag Canvas/HomePanel/Image -450 280\nwait 1");
            // The drag to the corner moves the guide to step 106, which asks for a building.
            Assert.Equal(106, PlayerData.Me.GetexplorationSchedule().GuideID);
            Assert.Contains("Text: Pick a building to place.", Scenes.Commands("show"));
        }
    }
}
