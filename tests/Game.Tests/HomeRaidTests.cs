/*
 * Drives the game with Scenes.Commands scripts of taps and waits, then checks the player data and
 * the text of the shown screen for the home raid, the home skin panel and the revival after death.
 * Most raid tests first call RaidNow, which refills the raid lists of PlayerData.Me and makes the
 * raid due at the current world time, and then send GoHome. Logs.Errors wraps the long waits, so
 * any error or exception logged while the raid runs fails the test. Screen checks match indented
 * lines of the show output, so the count of leading spaces fixes how deep in the panel tree a name
 * must sit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Xunit;

namespace Game.Tests
{
    /// <summary>The home raid: its coming, the raiders' ways and blows, the defence, its end; the home skins; death.</summary>
    public class HomeRaidTests
    {
        /// <summary>
        /// Taps Home on the world map and then the button of the place info panel, waiting 1 and
        /// then 2 seconds for each panel; tests append further commands after a newline.
        /// </summary>
        const string GoHome = "click Canvas/WorldMapPanel/Home\nwait 1\nclick Canvas/SceneInfoPanel/Button\nwait 2";

        /// <summary>The raid save with only the given raiders (wolves), walls and defenders, and the raid due now.</summary>
        static void RaidNow(Point[] raiders, params DefenseBuild[] builds)
        {
            // The first raider already listed serves as the template, so the save must hold at
            // least one, and each new raider copies its ID and TabID.
            List<MonsterInfo> monsters = PlayerData.Me.GetHomeInvasionMonster();
            // wolf is read before the Clear below, which empties the list it came from.
            MonsterInfo wolf = monsters[0];
            monsters.Clear();
            foreach (Point p in raiders)
            {
                MonsterInfo m = Monster.CreateMonster(wolf.ID);
                m.TabID = wolf.TabID;
                m.x = p.X;
                m.y = p.Y;
                monsters.Add(m);
            }
            // The defence builds are cleared and refilled the same way; with no builds passed the
            // home has no walls or towers.
            PlayerData.Me.GetDefenseBuildList().Clear();
            PlayerData.Me.GetDefenseBuildList().AddRange(builds);
            // Home pets are removed, so only pets a test adds afterwards take part.
            PlayerData.Me.GetHomePet().Clear();
            // Setting the next raid time to the current world time string makes the raid due now
            // instead of at its saved time.
            PlayerData.Me.GethomeInvasion().NextHappenTime = PlayerData.Me.GetWorldInfo().WorldTime;
        }

        /// <summary>
        /// Builds a new 300 HP fence at cell (x, y) on each call, so a test can change one fence,
        /// as with Hp = 0 below, without touching the others.
        /// </summary>
        static DefenseBuild Fence(int x, int y)
        {
            return new DefenseBuild { ID = 2000, Type = 300, Hp = 300, MaxHp = 300, x = x, y = y };
        }

        /// <summary>
        /// Uses the raid save without RaidNow, so the raid comes at its saved time: the hint shows
        /// 0 days and 0 hours left, and the loop below waits up to 60 half-second steps, 30
        /// seconds, for InvasionIsHappen.
        /// </summary>
        [Fact]
        public void ARaidComesHomeWhenItsTimeComes()
        {
            Scenes.Continue("raid");
            Scenes.Commands(GoHome);
            Assert.Contains("1: Raid arrives in: 00d 00h", Scenes.Commands("click Canvas/MainPanel/UpRight/HomeInvasion\nwait 1\nshow"));
            Scenes.Commands("click Canvas/HomeInvasionHintPanel/Button\nwait 1");
            Assert.False(PlayerData.Me.GethomeInvasion().InvasionIsHappen);

            Assert.Empty(Logs.Errors(() =>
            {
                // The loop stops as soon as the raid starts; if it never does, it still ends after
                // 60 steps.
                for (int i = 0; i < 60 && !PlayerData.Me.GethomeInvasion().InvasionIsHappen; i++) Scenes.Commands("wait 0.5");
            }));
            string screen = Scenes.Commands("wait 1\nshow");
            Assert.Contains("\n  WarningPanel\n", screen);
            Assert.Contains("\n        0\n          Image\n", screen);
            // The raiders come in one by one and the warning flickers out.
            screen = Scenes.Commands("wait 4\nshow");
            Assert.DoesNotContain("\n  WarningPanel\n", screen);
            // Four seconds later a child named 2 is shown at the same depth as the earlier 0, and
            // the build placing panel is not open during the raid.
            Assert.Contains("\n        2\n          Image\n", screen);
            Assert.DoesNotContain("\n  HomeBuildPlacePanel\n", screen);
        }

        [Fact]
        public void ARaiderWalledOffFromTheHomeBreaksThroughTheWall()
        {
            Scenes.Continue("raid");
            List<DefenseBuild> wall = new List<DefenseBuild>();
            // A column of 36 fences at x = 28, from y = 0 to 35, stands between the raider at (31,
            // 7) and the home.
            for (int y = 0; y < 36; y++) wall.Add(Fence(28, y));
            RaidNow(new[] { new Point(31, 7) }, wall.ToArray());
            Assert.Empty(Logs.Errors(() => Scenes.Commands(GoHome + "\nwait 20")));
            MonsterInfo raider = PlayerData.Me.GetHomeInvasionMonster()[0];
            // After 20 seconds the raider is still on its side of the wall (x at least 30), and at
            // least one fence has lost HP.
            Assert.True(raider.x >= 30);
            Assert.Contains(wall, b => b.Hp < b.MaxHp);
            // The crystal, the function build of type 7, still has its full durability of 100.
            Assert.Equal(100, BuildGenerate.GetFunctionBuildByType(7).Durable);
        }

        [Fact]
        public void ARaiderWalksAPlannedPathRoundAnObstacleAndHitsABuilding()
        {
            Scenes.Continue("raid");
            // Five fences at x = 15, from y = 4 to 8, block the straight row west from the raider
            // at (20, 6).
            DefenseBuild[] obstacle = { Fence(15, 4), Fence(15, 5), Fence(15, 6), Fence(15, 7), Fence(15, 8) };
            RaidNow(new[] { new Point(20, 6) }, obstacle);
            FunctionBuild crystal = BuildGenerate.GetFunctionBuildByType(7);
            MonsterInfo raider = PlayerData.Me.GetHomeInvasionMonster()[0];
            List<Point> path = new List<Point> { new Point(20, 6) };
            int durable = 0;
            Assert.Empty(Logs.Errors(() =>
            {
                // This is GoHome without its last wait, so sampling starts while the scene opens.
                Scenes.Commands("click Canvas/WorldMapPanel/Home\nwait 1\nclick Canvas/SceneInfoPanel/Button");
                // durable stays 0 until the raid starts and then holds the crystal's durability at
                // that moment; the loop ends at the first drop below it, or after 300 steps of 0.1
                // s.
                for (int i = 0; i < 300 && (durable == 0 || crystal.Durable >= durable); i++)
                {
                    if (PlayerData.Me.GethomeInvasion().InvasionIsHappen && durable == 0) durable = crystal.Durable;
                    Point cell = new Point(raider.x, raider.y);
                    // A cell is added only when it differs from the last one, so path holds each
                    // cell the raider entered, in order.
                    if (path[path.Count - 1] != cell) path.Add(cell);
                    Scenes.Commands("wait 0.1");
                }
            }));
            Assert.True(crystal.Durable < durable);
            // One cell a step, never into the fences, passing them above or below.
            for (int i = 1; i < path.Count; i++) Assert.True(Math.Abs(path[i].X - path[i - 1].X) <= 1 && Math.Abs(path[i].Y - path[i - 1].Y) <= 1);
            // No sampled cell lies in the box x 15 to 16, y 4 to 8, yet some cell in those two
            // columns lies above or below it.
            Assert.DoesNotContain(path, p => p.X >= 15 && p.X <= 16 && p.Y >= 4 && p.Y <= 8);
            Assert.Contains(path, p => p.X >= 15 && p.X <= 16 && (p.Y < 4 || p.Y > 8));
            // At the end the raider stands within 1.5 of (11, 6), as measured by
            // GetSceneInfo.GetDistance.
            Assert.True(GetSceneInfo.GetDistance(new UnityEngine.Vector2(raider.x, raider.y), new UnityEngine.Vector2(11, 6)) <= 1.5f);
        }

        [Fact]
        public void TowersAndPetsFightTheRaiders()
        {
            Scenes.Continue("raid");
            // A fence fallen in an earlier raid stays listed before the arrow tower.
            DefenseBuild fallen = Fence(5, 15);
            fallen.Hp = 0;
            // Two raiders at (30, 7) and (31, 7), the fallen fence, and a 250 HP build of type 302
            // at (16, 5).
            RaidNow(new[] { new Point(30, 7), new Point(31, 7) }, fallen, new DefenseBuild { ID = 2200, Type = 302, Hp = 250, MaxHp = 250, x = 16, y = 5 });
            // Pet 2 is placed at (27, 9), a few cells from the raiders.
            PlayerData.Me.GetHomePet().Add(new Pet { ID = 2, Hp = 60, MaxHp = 60, FoodValue = 100, x = 27, y = 9 });
            bool petHit = false, towerShot = false;
            Assert.Empty(Logs.Errors(() =>
            {
                Scenes.Commands(GoHome);
                // Runs up to 300 steps of 0.1 s until both a pet hit and a tower bullet have been
                // seen; the flags are only ever set by |=, so a sighting in any step counts.
                for (int i = 0; i < 300 && !(petHit && towerShot); i++)
                {
                    Scenes.Commands("wait 0.1");
                    // Far from the tower (6 cells) and the crystal (3), only the pet reaches a raider.
                    petHit |= PlayerData.Me.GetHomeInvasionMonster().Exists(m => m.Hp < m.MaxHp && m.x >= 24);
                    string screen = Scenes.Commands("show");
                    // The entry 1_DefendBuild has to be on screen in every step, not just once.
                    Assert.Contains("\n        1_DefendBuild\n", screen);
                    towerShot |= screen.Contains("\n        bullet\n");
                }
            }));
            Assert.True(petHit);
            Assert.True(towerShot);
        }

        [Fact]
        public void AWonRaidEndsWithItsReward()
        {
            Scenes.Continue("raid");
            // A single raider against one 200 HP build of type 301.
            RaidNow(new[] { new Point(30, 7) }, new DefenseBuild { ID = 2100, Type = 301, Hp = 200, MaxHp = 200, x = 16, y = 5 });
            int gold = PlayerData.Me.GetHero().Gold;
            int meat = BackpackModule.GetPropNum(3, 10012);
            Scenes.Commands(GoHome);
            // Waits up to 60 seconds, one per step, for the hint panel that the end of the raid
            // brings up.
            for (int i = 0; i < 60 && !Scenes.Commands("show").Contains("\n  HomeInvasionHintPanel\n"); i++) Scenes.Commands("wait 1");
            string screen = Scenes.Commands("show");
            Assert.Contains("Title: Raid repelled", screen);
            Assert.Contains("4: The raid has withdrawn", screen);
            // The reward is 80 gold and 3 of item 10012 of kind 3, measured against the amounts
            // held before going home.
            Assert.Equal(gold + 80, PlayerData.Me.GetHero().Gold);
            Assert.Equal(meat + 3, BackpackModule.GetPropNum(3, 10012));
            Assert.False(PlayerData.Me.GethomeInvasion().InvasionIsHappen);
            // The raid count reads 7 once this raid is over.
            Assert.Equal(7, PlayerData.Me.GethomeInvasion().InvasionTimes);
            // Tapping the first reward entry opens the item info panel.
            Assert.Contains("\n  PropInfoPanel\n", Scenes.Commands("click Canvas/HomeInvasionHintPanel/4/RewardList/1\nwait 1\nshow"));
        }

        [Fact]
        public void AnOwnedHomeSkinIsPutOn()
        {
            Scenes.Continue("explorer");
            // Skin 1902 is added to the owned list; skin 1903 is never added.
            PlayerData.Me.GetGProperty().HomeSkinList.Add(1902);
            Scenes.Commands(GoHome + "\nclick Canvas/MainPanel/HomeAdornment\nwait 1");
            const string Items = "click Canvas/HomeAdornmentPanel/Content/Left/Scroll View/Viewport/Content/";
            Assert.Contains("4: A sturdier fence.", Scenes.Commands(Items + "1902\nwait 1\nshow"));
            string screen = Scenes.Commands("click Canvas/HomeAdornmentPanel/Content/Right/Use\nwait 1\nshow");
            Assert.Equal(1902, PlayerData.Me.GetTHisSkinInfo().HomeSkinID);
            Assert.Contains("Hint: In use", screen);
            Assert.Contains("Text: Skin applied", screen);
            // Selecting 1903 and tapping Use leaves 1902 as the skin in use.
            Scenes.Commands(Items + "1903\nwait 1\nclick Canvas/HomeAdornmentPanel/Content/Right/Use\nwait 1");
            Assert.Equal(1902, PlayerData.Me.GetTHisSkinInfo().HomeSkinID);
        }

        [Fact]
        public void AFallenHeroIsRevivedAtTheCostOfMaxHpAndHealedOfItsInjury()
        {
            Scenes.Continue("explorer");
            // Inner injury 3 is set first, so the revival has an injury to heal.
            Hero.ChangeHeroInnerInjury(3);
            PlayerData.Me.GetHero().Hp = 0;
            Assert.Contains("Name: SVR-2487 has fallen", Scenes.Commands("wait 1\nshow"));
            // While the death panel is open, the time schedule reports a timeout.
            Assert.True(TimeSchedule.Me.GetIsTimeOut());
            Assert.Empty(Logs.Errors(() => Scenes.Commands("click Canvas/DeadPanel/NormalResurgence\nwait 1")));
            Assert.DoesNotContain("DeadPanel", Scenes.Commands("show"));
            // The normal revival records 10 taken off max HP and brings HP back as 90, and the
            // timeout clears.
            Assert.Equal(10, PlayerData.Me.GetHero().DeadInfo.DeleteHp);
            Assert.Equal(90, PlayerData.Me.GetHero().Hp);
            Assert.False(TimeSchedule.Me.GetIsTimeOut());
            // An hour (3600 world seconds) in the rain takes 0.2 HP; the healed internal injury takes no more.
            Scenes.Commands("wait 18");
            // Compared to 3 decimal places: 90 less 0.2 gives 89.8.
            Assert.Equal(89.8, PlayerData.Me.GetHero().Hp, 3);
        }
    }
}
