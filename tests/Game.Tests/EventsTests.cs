/*
 * Tests that play the game through its screens and then check both the screen and the save's data.
 * Scenes.Continue loads one of the named saves, and Scenes.Commands runs a script of click, wait,
 * drag and show commands and returns the screen as an indented tree of node names and values.
 * After a script runs, the game state is read back through PlayerData, BackpackModule and the
 * helpers below. Fights run for an unknown time because of the rolls, so FightOver polls until the
 * fight node is gone.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Fights, gathering and the map widgets of the scenes, each reached from the start on a save of the
    /// explorer standing in a scene: "forest" (the forest path in fair weather: rabbits, dry branches, a
    /// crate and a spring), "wounded" (the wilds with 5 HP left, wolves), "creek" (the creek at eight in
    /// the morning with a worn sickle on: herbs, the cave mouth, the old hermit) and "camp" (the beach camp
    /// with raw meat and stone: the trader and the old hunter).
    /// </summary>
    public class EventsTests
    {
        /// <summary>
        /// The scene map's node path, which starts the click paths to monster groups and map
        /// widgets.
        /// </summary>
        const string Map = "Canvas/SceneMapPanel/Image/";
        /// <summary>
        /// Clicking this entry starts a fight with the rabbits, race 10001, whose first group
        /// Left(10001, 0) reads.
        /// </summary>
        const string Rabbits = "click " + Map + "MonsterList/1_10001/0/Image\n";
        const string Fight = "Canvas/FightEventPanel/";

        /// <summary>
        /// Read afresh on each use, so after Scenes.Continue it gives the hero of the save just
        /// loaded.
        /// </summary>
        static HeroInfo Hero { get { return PlayerData.Me.GetHero(); } }

        /// <summary>
        /// Counts by prop type and id: in these tests type 3 with id 10001 is wood and with id
        /// 10002 is stone.
        /// </summary>
        static int Count(int type, int id) { return BackpackModule.GetPropNum(type, id); }

        /// <summary>
        /// The race dictionary is keyed by strings, so race + "" turns the id into its key; Num is
        /// how many of that group are left, e.g. 10 rabbits become 9 after one win, shown on screen
        /// as "Num: 9/10".
        /// </summary>
        static int Left(int race, int group) { return PlayerData.Me.GetRaceDic()[race + ""].RaceModelList[group].Num; }

        /// <summary>
        /// Keyed by strings like Left; the forest is scene 1001 and the camp is scene 1003.
        /// </summary>
        static MapWidgetNature Widget(int scene, int id) { return PlayerData.Me.GetMapWidgetDic()[scene + ""][id + ""]; }

        /// <summary>Runs on until a round fight is over (its length turns on the rolls); returns the screen.</summary>
        static string FightOver()
        {
            // The short first wait lets the fight start. Each later pass waits one second while a
            // FightState node is on screen, for at most 120 passes, and the last screen is
            // returned even if the fight is still going, so the caller's asserts fail on a fight
            // that never ends.
            string screen = Scenes.Commands("wait 0.1\nshow");
            for (int i = 0; i < 120 && screen.Contains("\n    FightState\n"); i++) screen = Scenes.Commands("wait 1\nshow");
            return screen;
        }

        [Fact]
        public void AFightBetweenTheStartingHeroAndAMonsterEndsInAWinOrALossWithHpChangedByTheRule()
        {
            Scenes.Continue("forest");
            double hp = Hero.Hp;
            Scenes.Commands(Rabbits + "wait 1");
            string screen = FightOver();
            // The fight log is the one-line Text under the node named Content; (.*) stops at the
            // line's end.
            string log = Regex.Match(screen, @"Content\n +Text: (.*)\n").Groups[1].Value;
            // The rabbit's bite (harm 5) is below the hero's defence (6), so each blow it lands is the
            // least the rule gives: 1.
            int[] taken = Regex.Matches(log, @"You takes <color=#ab0e0e>(\d+)</color>").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).ToArray();
            Assert.All(taken, damage => Assert.Equal(1, damage));
            // Hp is a double, so it is compared to 3 decimal places; the hero loses exactly the
            // sum of the logged blows.
            Assert.Equal(hp - taken.Sum(), Hero.Hp, 3);
            // The enemy's HP can go below zero on the killing blow, hence the optional minus sign.
            int[] enemyHp = Regex.Matches(log, @"Enemy HP: (-?\d+)").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).ToArray();
            int dealt = Regex.Matches(log, @"Rabbit takes <color=#ab0e0e>(\d+)</color>").Cast<Match>().Sum(m => int.Parse(m.Groups[1].Value));
            // The rabbit starts with 30 HP, so blows of 12 and 20 leave a last reading of -2.
            Assert.Equal(30 - dealt, enemyHp.Last());
            if (log.Contains("Victory"))
            {
                Assert.True(enemyHp.Last() <= 0 && Hero.Hp > 0);
                // A win takes one rabbit from its group of 10.
                Assert.Equal(9, Left(10001, 0));
            }
            else
            {
                Assert.Contains("Battle lost", log);
                Assert.True(Hero.Hp <= 0 && enemyHp.Last() > 0);
            }
        }

        [Fact]
        public void AFightEventInASceneIsWonWithItsRewardAndLostToTheDeathScreen()
        {
            Scenes.Continue("forest");
            int meat = Count(3, 10012), fur = Count(3, 10011);
            string screen = Scenes.Commands(Rabbits + "wait 1\nshow");
            // The fight panel is open and shows "Fighting" while the rounds run, before FightOver.
            Assert.Contains("\n  FightEventPanel\n", screen);
            Assert.Contains("Text: Fighting", screen);
            screen = FightOver();
            Assert.Contains("<color=#ab0e0e>Victory</color>", screen);
            Assert.Contains("Text: <color=#ab0e0e>Rewards</color>", screen);
            // The rabbit's reward is 2 raw meat and 1 fur.
            Assert.Equal(meat + 2, Count(3, 10012));
            Assert.Equal(fur + 1, Count(3, 10011));
            Assert.Equal(9, Left(10001, 0));
            Assert.True(Hero.Hp < 100 && Hero.Hp > 0);
            // Ret closes the panel, and the map's group count shows the rabbit that was lost.
            screen = Scenes.Commands("click " + Fight + "Ret\nwait 1\nshow");
            Assert.DoesNotContain("FightEventPanel", screen);
            Assert.Contains("Num: 9/10", screen);

            Scenes.Continue("wounded");
            // The second half: with 5 HP against the wolves, Finish in mid-fight asks whether to
            // give up; HP still at 5 shows the question comes before any blow takes effect.
            screen = Scenes.Commands("click " + Map + "MonsterList/2_10002/0/Image\nwait 0.5\nclick " + Fight + "Finish\nwait 1\nshow");
            Assert.Contains("Desc: Give up this battle?", screen);
            Assert.Equal(5, Hero.Hp);
            // Cancel declines to give up, so the fight runs on until the hero falls.
            Scenes.Commands("click Canvas/EndFightPanel/Cancel\nwait 1");
            screen = FightOver();
            Assert.Contains("You were knocked down / Battle lost", screen);
            Assert.Contains("    Fail\n      Text: Back\n", screen);
            Assert.True(Hero.Hp <= 0);
            // The loss records the monster that won in DeadInfo.
            Assert.Equal(10002, Hero.DeadInfo.MonsterID);
            Assert.Equal(5, Left(10002, 0));
            screen = Scenes.Commands("click " + Fight + "Fail\nwait 1\nshow");
            Assert.DoesNotContain("FightEventPanel", screen);
            // After Fail, the map screen names the monster that knocked the hero down.
            Assert.Contains("knocked down by Wolf", screen);
        }

        [Fact]
        public void AnAutomaticBattleFightsTheChosenNumberOfTimes()
        {
            Scenes.Continue("forest");
            Scenes.Commands(Rabbits + "wait 1");
            FightOver();
            Scenes.Commands("click " + Fight + "AutomaticBattle\nwait 1");
            // One press of Add is made on the auto battle panel, which shows the 9 rabbits left
            // after the first win.
            string screen = Scenes.Commands("click Canvas/AutomaticBattlePanel/ChooseNum/Add\nshow");
            Assert.Contains("Title: Auto battle", screen);
            Assert.Contains("Num: Remaining: 9", screen);
            screen = Scenes.Commands("click Canvas/AutomaticBattlePanel/True\nwait 1\nshow");
            Assert.DoesNotContain("AutomaticBattlePanel", screen);
            // Two fights are chosen, so the rabbits fall from 9 to 7.
            Assert.Contains("Text: Fighting(2/2)", screen);
            // Waits, at most 120 seconds, until the auto fights have taken the rabbits down to 7,
            // then FightOver waits for the last fight's screen.
            for (int i = 0; i < 120 && Left(10001, 0) > 7; i++) Scenes.Commands("wait 1");
            screen = FightOver();
            Assert.Equal(7, Left(10001, 0));
            Assert.Contains("<color=#ab0e0e>Victory</color>", screen);
            Assert.DoesNotContain("FightState", screen);
            Assert.Contains("Num: 7/10", screen);
        }

        [Fact]
        public void GatheringWearsTheToolAndIsRefusedOnceItBreaks()
        {
            Scenes.Continue("creek");
            int salve = Count(101, 1);
            // Herbs, race 50001, need a sickle; the gather panel lists it, and "wait 15" lets the
            // gathering finish.
            string screen = Scenes.Commands("click " + Map + "MonsterList/4_50001/0/Image\nwait 1\nshow");
            Assert.Contains("Title: Gather", screen);
            Assert.Contains("1: Sickle(13.3%)", screen);
            screen = Scenes.Commands("wait 15\nshow");
            Assert.Contains("A good haul", screen);
            Assert.Equal(salve + 1, Count(101, 1));
            Assert.Equal(3, Left(50001, 0));
            // After one gather the sickle, in EquipArray[6], has 2 durability left.
            Assert.Equal(2, Hero.EquipArray[6].Durable);

            // The panel's Fight button starts a second gather, during which the sickle wears out:
            // the slot's ID becomes 0, nothing is gathered and the herbs stay at 3.
            screen = Scenes.Commands("click Canvas/OtherEventPanel/Fight\nwait 15\nshow");
            Assert.Contains("The event was interrupted", screen);
            Assert.Contains("Null: You got nothing", screen);
            Assert.Contains("1: Sickle(None)", screen);
            Assert.Equal(0, Hero.EquipArray[6].ID);
            Assert.Equal(3, Left(50001, 0));

            // With no sickle on, clicking the herbs again opens no event panel and only shows the
            // refusal.
            screen = Scenes.Commands("click Canvas/OtherEventPanel/Ret\nwait 1\nclick " + Map + "MonsterList/4_50001/0/Image\nwait 0.5\nshow");
            Assert.DoesNotContain("OtherEventPanel", screen);
            Assert.Contains("Text: You need a sickle equipped", screen);
        }

        [Fact]
        public void TheWalkingMerchantTradesWhatIsAffordableWithinItsLimit()
        {
            Scenes.Continue("camp");
            // On the camp map, widget 5 is the trader; button 2 of its widget panel opens the
            // trade.
            string screen = Scenes.Commands("click " + Map + "WidgetList/5/Image\nwait 0.5\nclick Canvas/MapWidgetPanel_2/2/Button\nwait 1\nshow");
            Assert.DoesNotContain("MapWidgetPanel_2", screen);
            Assert.Contains("Title: Trader", screen);
            Assert.Contains("Name: Raw Meat\n        Num: 4/2", screen);
            Assert.Contains("Text: Exchanges left: Unlimited", screen);

            // Entry 3 of the trade list asks for 5 wood and allows 3 exchanges.
            screen = Scenes.Commands("click Canvas/WalkerBusinessmanPanel/Left/Viewport/Content/3/Image\nshow");
            Assert.Contains("Name: Wood\n        Num: 5/5", screen);
            Assert.Contains("Text: Exchanges left: 3", screen);
            screen = Scenes.Commands("click Canvas/WalkerBusinessmanPanel/Button\nshow");
            Assert.Equal(2, Count(1, 10091));
            // The exchange uses up all 5 wood, and ShopBuyTimes counts the exchanges made on entry
            // 3.
            Assert.Equal(0, Count(3, 10001));
            Assert.Equal(1, Widget(1003, 5).ShopBuyTimes["3"]);
            Assert.Contains("Text: Exchanges left: 2", screen);
            Assert.Contains("Text: Exchanged! You got Bait*1", screen);

            screen = Scenes.Commands("click Canvas/WalkerBusinessmanPanel/Button\nshow");
            // A second try with no wood left is refused and leaves the bait count as it was.
            Assert.Contains("Text: Not enough materials", screen);
            Assert.Equal(2, Count(1, 10091));

            // With wood for five more, only the two exchanges left go through.
            BackpackModule.PutInBackpack(PropModule.CreatProp(3, 10001, 25));
            string trade = "click Canvas/WalkerBusinessmanPanel/Button\n";
            // With 25 wood, five exchanges are tried, but only 2 of the limit of 3 are left; two
            // exchanges at 5 wood each leave 15.
            screen = Scenes.Commands("click Canvas/WalkerBusinessmanPanel/Left/Viewport/Content/3/Image\n" + trade + trade + trade + trade + trade + "show");
            Assert.Contains("Text: Exchanges left: 0", screen);
            Assert.Equal(3, Widget(1003, 5).ShopBuyTimes["3"]);
            Assert.Equal(6, Count(1, 10091));
            Assert.Equal(15, Count(3, 10001));
        }

        [Fact]
        public void TheMysteriousOldManTrainsStepByStepUpToHisReward()
        {
            Scenes.Continue("camp");
            // Widget 6 is the old hunter, whose training has three steps, each costing stone; the
            // save has 6, and 2 are needed per step.
            string screen = Scenes.Commands("click " + Map + "WidgetList/6/Image\nwait 0.5\nclick Canvas/MapWidgetPanel_2/2/Button\nwait 1\nshow");
            Assert.Contains("Title: Old Hunter", screen);
            Assert.Contains("Text: Training\n          1\n          2\n          3\n", screen);
            Assert.Contains("Name: Stone\n        Num: 6/2", screen);

            screen = Scenes.Commands("click Canvas/MysteriousOldManPanel/Button\nclick Canvas/MysteriousOldManPanel/Button\nshow");
            // Two steps reach Lv 2.
            Assert.Equal(2, Widget(1003, 6).Lv);
            Assert.Equal(0, Count(102, 10001));
            Assert.Contains("Text: Training has moved on", screen);
            screen = Scenes.Commands("click Canvas/MysteriousOldManPanel/Button\nshow");
            // The third step finishes the training: Lv returns to 0, the spear (102, 10001) is
            // given, and the three steps have spent all 6 stone.
            Assert.Equal(0, Widget(1003, 6).Lv);
            Assert.Equal(1, Count(102, 10001));
            Assert.Equal(0, Count(3, 10002));
            Assert.Contains("Text: Training complete! You got Spear*1", screen);

            screen = Scenes.Commands("click Canvas/MysteriousOldManPanel/Button\nshow");
            // With no stone left, the next step is refused and Lv stays 0.
            Assert.Contains("Text: Not enough materials", screen);
            Assert.Equal(0, Widget(1003, 6).Lv);
        }

        [Fact]
        public void TheOtherMapWidgetsGiveTheirDropsTheirBoostAndTheirPassage()
        {
            Scenes.Continue("forest");
            int wood = Count(3, 10001), stone = Count(3, 10002);
            // Widget 1 is the crate: prying it takes a few seconds, after which it drops 3 wood
            // and 2 stone and IsUse marks it as used.
            string screen = Scenes.Commands("click " + Map + "WidgetList/1/Image\nwait 0.5\nclick Canvas/MapWidgetPanel_1/Button\nwait 0.5\nshow");
            Assert.Contains("Desc: Prying the crate open...", screen);
            screen = Scenes.Commands("wait 4\nshow");
            Assert.Contains("3_10001_3\n                Name: Wood\n                Num: Amount: 3", screen);
            Assert.Equal(wood + 3, Count(3, 10001));
            Assert.Equal(stone + 2, Count(3, 10002));
            Assert.True(Widget(1001, 1).IsUse);
            // Clicking a dropped item in the crate's list opens its info panel; the test then
            // closes both panels.
            screen = Scenes.Commands("click Canvas/MapWidgetPanel_1/3/1/Scroll View/Viewport/Content/3_10001_3\nwait 0.5\nshow");
            Assert.Contains("\n  PropInfoPanel\n", screen);
            Scenes.Commands("click Canvas/PropInfoPanel/Ret\nclick Canvas/MapWidgetPanel_1/Button\nwait 0.5");

            float vigor = global::Hero.GetHeroAttrib(2);
            // Widget 2 is the spring: drinking raises attribute 2, shown as Vigor, by 10.
            screen = Scenes.Commands("click " + Map + "WidgetList/2/Image\nwait 0.5\nclick Canvas/MapWidgetPanel_1/Button\nwait 3\nshow");
            Assert.Contains("Drop: Vigor<color=#ab0e0e>+10</color> / Satiety<color=#ab0e0e>+5</color>", screen);
            Assert.Equal(vigor + 10, global::Hero.GetHeroAttrib(2));
            // Clicked again after use, the spring opens no panel.
            screen = Scenes.Commands("click Canvas/MapWidgetPanel_1/Button\nwait 0.5\nclick " + Map + "WidgetList/2/Image\nwait 0.5\nshow");
            Assert.DoesNotContain("MapWidgetPanel_1", screen);

            Scenes.Continue("creek");
            // On the creek map, widget 3 leads to the cave at a cost of 2 wood, with 5 held.
            screen = Scenes.Commands("click " + Map + "WidgetList/3/Image\nwait 0.5\nshow");
            Assert.Contains("Destination: Leads to: Cave", screen);
            Assert.Contains("Consume: Cost: Wood(5/2)", screen);
            screen = Scenes.Commands("click Canvas/MapWidgetPanel_2/1/Button\nwait 1\nshow");
            // Passing moves the hero to map 1004 and leaves 5 - 2 = 3 wood; the creek's herb patch
            // is no longer on screen.
            Assert.Equal(1004, Hero.MoveState.MapID);
            Assert.Equal(3, Count(3, 10001));
            Assert.DoesNotContain("MapWidgetPanel_2", screen);
            Assert.DoesNotContain("Herb Patch", screen);
        }
    }
}
