/*
 * Taps through the main HUD's panels with Scenes.Commands and checks both the player data and the
 * text GameStart.Show prints for the panel tree. The path constants hold long panel paths that
 * tests extend with an item index or a child name. Some tests skip the UI and call BackpackModule,
 * PropModule, Hero and PetData directly, checking amounts, attributes and food values. Expected
 * numbers follow from each save's values, for instance 12 gold from two items that sell for 6
 * each.
 */
using System.Collections.Generic;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The main HUD and the screens it opens: the hero's bag and pets, the life values, goals, achievements, pause and settings.</summary>
    public class MenusTests
    {
        /// <summary>
        /// Bag slots are addressed by index under PropList(Clone); tests add /Image to select one.
        /// </summary>
        const string Bag = "Canvas/PlayerInfoPanel/Content/BG/1/Right/3/Scroll View/Viewport/Content/PropList(Clone)/";
        const string Equip = "Canvas/PlayerInfoPanel/Content/BG/1/Left/1/EquipList/";
        const string Page = "Canvas/PlayerInfoPanel/Content/BG/1/";
        const string Settings = "Canvas/SystemPanel/";

        static void Click(string path) { Scenes.Commands("click " + path); }

        static string Show() { return GameStart.Show(); }

        /// <summary>
        /// Bag slot 3 holds Roast Meat; Use adds 30 food and leaves 2 of item kind 100, ID 1.
        /// </summary>
        [Fact]
        public void FoodFromTheBagIsEatenAndTheHudShowsTheChange()
        {
            Scenes.Continue("bag");
            HeroInfo hero = PlayerData.Me.GetHero();
            Scenes.Commands("click Canvas/MainPanel/RightDown/Bag\nwait 1");
            Click(Bag + "3/Image");
            Assert.Contains("Title: Roast Meat", Show());
            double food = hero.Food;
            Scenes.Commands("click Canvas/PropInfoPanel/Use");
            Assert.Equal(food + 30, hero.Food);
            Assert.Equal(2, BackpackModule.GetPropNum(100, 1));
            string screen = Show();
            // The HUD shows food cut to an int, over 100, and a Hint child appears under Food.
            Assert.Contains("Text: " + (int)hero.Food + "/100", screen);
            Assert.Contains("2: Amount: 2", screen);
            Assert.Contains("      Food\n        Hint\n", screen);
        }

        [Fact]
        public void AnItemIsSoldFromTheBagForGold()
        {
            Scenes.Continue("bag");
            Scenes.Commands("click Canvas/MainPanel/RightDown/Bag\nwait 1");
            Click(Bag + "5/Image");
            // All puts the whole stack of slot 5 up for sale, and the panel shows 3 gold before
            // confirming.
            Scenes.Commands("click Canvas/PropInfoPanel/Sell\nclick Canvas/PropInfoPanel/SellUI/Center/All");
            Assert.Contains("GoldNum: Gold: 3", Show());
            Scenes.Commands("click Canvas/PropInfoPanel/SellUI/True\nwait 1");
            // 103 gold is the 100 held before plus the 3 from the sale, with none of item 10091 of
            // kind 1 left.
            Assert.Equal(103, PlayerData.Me.GetHero().Gold);
            Assert.Equal(0, BackpackModule.GetPropNum(1, 10091));
            string screen = Show();
            Assert.DoesNotContain("PropInfoPanel", screen);
            Assert.Contains("Gold\n            Num: 103", screen);
            Assert.Contains("Text: Sold for 3 gold", screen);
        }

        [Fact]
        public void EquipmentPutOnAndTakenOffChangesTheHeroAttributes()
        {
            Scenes.Continue("bag");
            Scenes.Commands("click Canvas/MainPanel/RightDown/Bag\nwait 1");
            // Slot 6 holds an equippable item, so its info panel offers Equip.
            Click(Bag + "6/Image");
            Assert.Contains("Use\n      Text: Equip", Show());
            Scenes.Commands("click Canvas/PropInfoPanel/Use\nclick Canvas/PlayerInfoPanel/Content/Tag/2");
            string screen = Show();
            // Use puts it into equip slot 2 at full durability, and attack reads 18.
            Assert.Contains("2\n                  Text\n                  Durability: 100%", screen);
            Assert.Contains("1: Attack: 18", screen);
            Assert.Contains("1: Accuracy: 9200", screen);
            Assert.Equal(0, BackpackModule.GetPropNum(102, 10001));

            Scenes.Commands("click " + Equip + "2");
            // On an equipped item the Sell button reads Unequip, so tapping it takes the item off.
            Assert.Contains("Sell\n      Text: Unequip", Show());
            Scenes.Commands("click Canvas/PropInfoPanel/Sell");
            screen = Show();
            Assert.Contains("2\n                  Text: Spear", screen);
            // Attack falls back to 10, slot 2 holds ID 0, and item 10001 of kind 102 is back in
            // the bag.
            Assert.Contains("1: Attack: 10", screen);
            Assert.Equal(0, PlayerData.Me.GetHero().EquipArray[2].ID);
            Assert.Equal(1, BackpackModule.GetPropNum(102, 10001));
        }

        [Fact]
        public void APetIsFedTakenIntoBattleAndReleased()
        {
            Scenes.Continue("bag");
            HeroInfo hero = PlayerData.Me.GetHero();
            Scenes.Commands("click Canvas/MainPanel/RightDown/Hero\nwait 1\nclick Canvas/PlayerInfoPanel/Content/Tag/4");
            Assert.Contains("1: Fullness: 20/60(33%)", Show());
            // Feed raises fullness from 20 to its cap of 60 and leaves 2 of item 10091 of kind 1.
            Scenes.Commands("click " + Page + "Right/4/Feed");
            Assert.Contains("1: Fullness: 60/60(100%)", Show());
            Assert.Equal(2, BackpackModule.GetPropNum(1, 10091));

            Click(Page + "Left/2/Scroll View/Viewport/Content/3_0/Image");
            // Choosing entry 3_0 and tapping Fight makes pet 2 follow the hero and puts pet 1 at
            // the front of the pet house.
            Scenes.Commands("click " + Page + "Right/4/Fight");
            Assert.Equal(2, hero.pet.ID);
            Assert.Equal(1, PlayerData.Me.GetPetHouse()[0].ID);
            Assert.Contains("Name: Wolf Cub<color=#ab0e0e>(Following)</color>", Show());

            // Free first asks for confirmation, naming the pet being released.
            Scenes.Commands("click " + Page + "Left/2/Free");
            Assert.Contains("Desc: A released pet leaves for good /  / <color=#ab0e0e>You are releasing: Wolf Cub</color>", Show());
            Scenes.Commands("click Canvas/PlayerInfoPanel/FreeHintUI/True");
            // After True the hero has no following pet (ID 0), and only one pet is listed.
            Assert.Equal(0, hero.pet.ID);
            string screen = Show();
            Assert.Contains("Hint: Pets: 1/1", screen);
            Assert.DoesNotContain("Wolf Cub", screen);
        }

        [Fact]
        public void TheLifeValueScreensShowEachValueAndMedicineHeals()
        {
            Scenes.Continue("bag");
            HeroInfo hero = PlayerData.Me.GetHero();
            Scenes.Commands("click Canvas/MainPanel/UpLeft/Hp\nwait 1");
            // Herb Salve is picked from the HP screen's item list.
            Click("Canvas/MainAttribInfoPanel/Type_2/Prop/Scroll View/Viewport/Content/101_1");
            Assert.Contains("Title: Herb Salve", Show());
            double hp = hero.Hp;
            Scenes.Commands("click Canvas/PropInfoPanel/Use");
            // It adds 30 HP and leaves 1 of item kind 101, ID 1.
            Assert.Equal(hp + 30, hero.Hp);
            Assert.Contains("Text: " + (int)hero.Hp + "/100\n      Title: HP", Show());
            Assert.Equal(1, BackpackModule.GetPropNum(101, 1));

            // The two arrays pair each HUD button with a text its screen shows, so they must keep
            // the same length and order.
            string[] buttons = { "UpLeft/Food", "UpLeft/Vigor", "UpRight/Season", "UpRight/Weather", "UpRight/Temp", "UpRight/Time" };
            string[] shown = { "/100(Hungry)\n      Title: Food", "Title: Vigor", "Text: Spring", "Text: Rain(left", "Title: Temperature", "Hint: Nights are more dangerous" };
            for (int i = 0; i < buttons.Length; i++)
            {
                // Ret closes the last screen before the next button is tapped.
                Scenes.Commands("click Canvas/MainAttribInfoPanel/Ret\nclick Canvas/MainPanel/" + buttons[i]);
                Assert.Contains(shown[i], Show());
            }
        }

        [Fact]
        public void TheLastEscapeItemIsPutInAndTheGoalsAreFinished()
        {
            Scenes.Continue("goals");
            // Goal 60000 shows 1 of 1 collected.
            Scenes.Commands("click Canvas/MainPanel/RightDown/Target\nwait 1\nclick Canvas/MainTargetPanel/Target/60000");
            Assert.Contains("Num: Amount: 1/1", Show());
            Scenes.Commands("click Canvas/MainTargetPanel/TargetInfoUI/PutIn");
            // PutIn moves item 10101 of kind 4 into the escape items, making 9.
            Assert.Equal(9, PlayerData.Me.GetEscapeProps().Count);
            Assert.Equal(0, BackpackModule.GetPropNum(4, 10101));
            Assert.Contains("Text: Item put in", Show());

            // A tap on the FinishUI button right after it opens leaves it open and reports every
            // escape item gathered; after a 1.5 second wait the same tap closes it.
            Scenes.Commands("click Canvas/MainTargetPanel/Button\nclick Canvas/MainTargetPanel/FinishUI/Button");
            Assert.Contains("Desc: You gathered every escape item", Show());
            Scenes.Commands("wait 1.5\nclick Canvas/MainTargetPanel/FinishUI/Button");
            Assert.DoesNotContain("FinishUI", Show());
        }

        [Fact]
        public void AFinishedTaskGivesItsRewardAndPoints()
        {
            Scenes.Continue("goals");
            // Before any tap, the Achievement button already shows an Image child.
            Assert.Contains("Achievement\n        Image\n        Text: Achievements", Show());
            Scenes.Commands("click Canvas/MainPanel/RightDown/Achievement\nwait 1");
            Assert.Contains("Content\n          3\n            Text: 3\n            Name: Collect wood(10/10)", Show());
            Click("Canvas/AchievementPanel/TaskList/Viewport/Content/3");
            // Tapping task 3, with its wood at 10 of 10, sets FinishState to 3 and grants 3 talent
            // points and 2 raw meat, item 10012 of kind 3.
            Assert.Equal(3, PlayerData.Me.GetTaskbarDic()["3"].FinishState);
            Assert.Equal(3, PlayerData.Me.GetHero().TalentPoint);
            Assert.Equal(2, BackpackModule.GetPropNum(3, 10012));
            string screen = Show();
            Assert.Contains("Text: Points: 3", screen);
            Assert.Contains("3\n            Finish\n            Text: 3", screen);
            Assert.Contains("Title: Reward\n    Desc: Raw meat x2", screen);
        }

        [Fact]
        public void TalentPointsLearnASkill()
        {
            Scenes.Continue("goals");
            Scenes.Commands("click Canvas/MainPanel/RightDown/Achievement\nwait 1");
            Click("Canvas/AchievementPanel/TaskList/Viewport/Content/3");
            Scenes.Commands("click Canvas/AchievementPanel/Info/Button\nwait 1");
            // Learning skill 101 costs one point, taking the points from 3 to 2, and attribute 1
            // reads 120.
            Click("Canvas/TalentSkillPanel/SkillList/Viewport/Content/101/Button");
            Assert.Equal(2, PlayerData.Me.GetHero().TalentPoint);
            Assert.Contains(101, PlayerData.Me.GetTalentSkillList());
            Assert.Equal(120, Hero.GetHeroAttrib(1));
            Assert.Contains("Use: Cost: 1\n              Text: Learned", Show());

            // Tip entry 2 shows Sharp Edge.
            Click("Canvas/TalentSkillPanel/Tips/Scroll View/Viewport/Content/2");
            Assert.Contains("Text: Sharp Edge", Show());
        }

        [Fact]
        public void AFinishedStageShowsItsChallengeScore()
        {
            Scenes.Continue("goals");
            Scenes.Commands("click Canvas/MainPanel/RightDown/Bag\nwait 1");
            // Tapping bag slot 4 and waiting a second brings up the stage challenge panel.
            Click(Bag + "4/Image");
            Scenes.Commands("wait 1");
            // Finished well inside the stage's 24 hours: 100 points and a hundredth for each second to spare.
            int score = PlayerData.Me.GetexplorationSchedule().TaskTips1Integral;
            // For example, 82000 seconds to spare gives 100 + 82000 / 100 = 920, within the 900 to
            // 960 checked.
            Assert.InRange(score, 900, 960);
            Assert.Equal(score, PlayerData.Me.GetGAchievement().TaskTips1Integral);
            // The best stays 0 and the score is marked a new record; the same score is stored in
            // the game achievements.
            Assert.Contains("1: Stage: Newcomer\n    2: Status: Success\n    3: Target points: " + score + "(New record)\n    4: Best: 0", Show());
            Scenes.Commands("click Canvas/TaskChallengePanel/True\nwait 1");
            Assert.DoesNotContain("TaskChallengePanel", Show());
        }

        [Fact]
        public void AStageFinishedWithinTheTimeCarriedOverIsASuccess()
        {
            Scenes.Continue("goals");
            // Stage 1's score is set to 900, and tasks 3, 5 and 6 to state 2.
            PlayerData.Me.GetexplorationSchedule().TaskTips1Integral = 900;
            foreach (string task in new[] { "3", "5", "6" }) PlayerData.Me.GetTaskbarDic()[task].FinishState = 2;
            // Stage 2 has 48 hours (172800 s) and 80000 s carried over from stage 1: 240000 s is in time.
            HomeInvasionInfo raid = PlayerData.Me.GethomeInvasion();
            raid.LastBequeathTime = "80000";
            // The last stage end is put 240000 seconds before the current world time.
            raid.LastTipsEndTime = (long.Parse(PlayerData.Me.GetWorldInfo().WorldTime) - 240000) + "";
            Scenes.Commands("click Canvas/MainPanel/RightDown/Bag\nwait 1");
            Click(Bag + "4/Image");
            Assert.Contains("1: Stage: Foothold\n    2: Status: Success\n", Show());
            Assert.InRange(PlayerData.Me.GetexplorationSchedule().TaskTips2Integral, 240, 248);
            // The carry-over becomes the new spare time: at most 172800 + 80000 - 240000 = 12800
            // s, less the seconds the test takes to run.
            Assert.InRange(long.Parse(raid.LastBequeathTime), 12000, 12800);
        }

        [Fact]
        public void TheGameAchievementsListTheGoalsOfEachKind()
        {
            Scenes.Continue("explorer");
            Scenes.Commands("click Canvas/MainPanel/RightDown/Set\nwait 1\nclick " + Settings + "Game/Achievement\nwait 1");
            // The save was last started on day 20800 with one launch day: a start on a later day counts the second.
            Assert.Contains("Name: Regular: \n            Progress: 2/3", Show());
            Scenes.Commands("click Canvas/GameAchievementPanel/AchievementList/Viewport/Content/4");
            // Type 4 lists Resident at entry 12 with 2 of 30.
            Assert.Contains("12\n              Icon\n              Name: Resident: \n              Progress: 2/30", Show());
            // The type list's True and the panel button close the achievement panel.
            Scenes.Commands("click Canvas/GameAchievementPanel/AchievementTypeList/True\nclick Canvas/GameAchievementPanel/Button\nwait 1");
            Assert.DoesNotContain("GameAchievementPanel", Show());
        }

        [Fact]
        public void PauseStopsTheWorldClockAndPlayResumesIt()
        {
            Scenes.Continue("explorer");
            Scenes.Commands("click Canvas/MainPanel/UpRight/Stop\nwait 1");
            string time = PlayerData.Me.GetWorldInfo().WorldTime;
            Scenes.Commands("wait 5");
            // While paused, the WorldTime string stays the same over 5 seconds.
            Assert.Equal(time, PlayerData.Me.GetWorldInfo().WorldTime);
            Assert.Contains("\n  PausePanel\n", Show());
            Scenes.Commands("click Canvas/PausePanel/Play\nwait 5");
            // Play starts the clock again and closes the pause panel.
            Assert.True(long.Parse(PlayerData.Me.GetWorldInfo().WorldTime) > long.Parse(time));
            Assert.DoesNotContain("PausePanel", Show());
        }

        [Fact]
        public void TheWorldClockRunsOnYearsIntoTheGame()
        {
            Scenes.Continue("explorer");
            // Past 2^27 seconds a float sum rounds each frame's seconds away.
            PlayerData.Me.GetWorldInfo().WorldTime = "200000000";
            Scenes.Commands("wait 5");
            // 200000000 is above 2^27 = 134217728, and the clock must still grow within 5 seconds.
            Assert.True(long.Parse(PlayerData.Me.GetWorldInfo().WorldTime) > 200000000);
        }

        [Fact]
        public void TheGoalsButtonShowsARewardLeftWhenEveryChapterIsDone()
        {
            Scenes.Continue("explorer");
            // Every task is set to state 3, except task 3, which is set to 2.
            foreach (TaskbarNature task in PlayerData.Me.GetTaskbarDic().Values) task.FinishState = 3;
            PlayerData.Me.GetTaskbarDic()["3"].FinishState = 2;
            string screen = Scenes.Commands("click Canvas/MainPanel/RightDown/Achievement\nwait 1\nclick Canvas/AchievementPanel/Ret\nwait 1\nshow");
            // After the achievement panel is opened and closed, the button still shows its Image
            // child.
            Assert.Contains("Achievement\n        Image\n", screen);
        }

        [Fact]
        public void ALanguageChosenInTheSettingsChangesTheTextsOfTheOpenPanels()
        {
            Scenes.Continue("explorer");
            // Tips/2 opens the tab that holds Music/Language, and the list offers three languages
            // as entries 0 to 2.
            Scenes.Commands("click Canvas/MainPanel/RightDown/Set\nwait 1\nclick " + Settings + "Tips/2\nclick " + Settings + "Music/Language");
            Assert.Contains("0\n              Text: 简体中文\n            1\n              Text: 繁體中文\n            2\n              Text: English", Show());
            Scenes.Commands("click " + Settings + "Music/LanguageList/Viewport/Content/0\nwait 1");
            string screen = Show();
            // Choosing entry 0 changes the texts of the HUD and the open settings panel alike, and
            // the English Bag label is gone.
            foreach (string text in new[] { "Text: 生命", "Text: 背包", "Text: 设置", "Text: 春季", "Title: 音乐", "Text: 简体中文", "LanguageTitle: 语言", "Text: 声音" })
                Assert.Contains(text, screen);
            Assert.DoesNotContain("Text: Bag", screen);

            Scenes.Commands("click " + Settings + "Music/Language\nclick " + Settings + "Music/LanguageList/Viewport/Content/2\nwait 1");
            screen = Show();
            Assert.Contains("Text: Bag", screen);
            // Entry 2 brings English back and stores language 2 in the system settings.
            Assert.Equal(2, PlayerData.Me.GetGSystem().language);
        }

        [Fact]
        public void TheLanguageOfTheFirstLaunchIsTheListsEnglishAndNamedOnItsButton()
        {
            Scenes.Fresh();
            // From a fresh start, the settings are opened from the start screen before any save is
            // loaded.
            Scenes.Commands("wait 3\nclick Canvas/StartUIPanel/AgreementUI/True\nclick Canvas/StartUIPanel/StartUI/FunctionBtn/System\nwait 1\nclick " + Settings + "Tips/2\nclick " + Settings + "Music/Language");
            string screen = Show();
            // Entry 2, English, carries an Image child, and the Language button names it.
            Assert.Contains("2\n              Text: English\n              Image\n", screen);
            Assert.Contains("Language\n        Text: English\n", screen);
        }

        [Fact]
        public void TheSettingsTurnTheMusicOffAndSetTheVolume()
        {
            string saves = Scenes.Continue("explorer");
            GameSystem system = PlayerData.Me.GetGSystem();
            // Music button 1 turns the music off.
            Scenes.Commands("click Canvas/MainPanel/RightDown/Set\nwait 1\nclick " + Settings + "Tips/2\nclick " + Settings + "Music/1/Button");
            Assert.False(system.IsOpenMusic);
            Scenes.Commands("type " + Settings + "Music/2/Slider 0.8");
            // Typing 0.8 into slider 2 stores the volume as the string 0.8, shown as 80%.
            Assert.Equal("0.8", system.SoundVolume);
            Assert.Contains("Title: Sound\n        Num: 80%", Show());
            Scenes.Commands("click " + Settings + "Ret\nwait 1");
            // After Ret, FileSave.txt in the folder Scenes.Continue returned holds both values as
            // JSON fields.
            string saved = File.ReadAllText(Path.Combine(saves, "FileSave", "FileSave.txt"));
            Assert.Contains("\"IsOpenMusic\":false", saved);
            Assert.Contains("\"SoundVolume\":\"0.8\"", saved);
        }

        [Fact]
        public void QuitInTheSettingsGoesToTheStoreExitOnAndroid()
        {
            Scenes.Continue("explorer");
            Scenes.Commands("click Canvas/MainPanel/RightDown/Set\nwait 1");
            string screen = Show();
            // The settings offer Quit and no Leaderboard entry.
            Assert.Contains("Quit\n        Text: Quit", screen);
            Assert.DoesNotContain("Leaderboard", screen);
            // The Xiaomi SDK's exit is a call into Java, which has nothing behind it here.
            Assert.Empty(Logs.Errors(() => Scenes.Commands("click " + Settings + "Game/Quit\nwait 1")));
            // The platform reads MI.
            Assert.Equal("MI", PlayerData.Me.GetPlatform());
        }

        [Fact]
        public void AnItemPutInTheBagIsUsedAndSold()
        {
            Scenes.Continue("explorer");
            HeroInfo hero = PlayerData.Me.GetHero();
            List<PropInfo> bag = PlayerData.Me.GetbackpackInfo().PropList;
            int count = bag.Count;
            BackpackModule.PutInBackpack(PropModule.CreatProp(101, 3, 2));
            // Two puts of item 101/3, first 2 and then 1, stack into a single new entry holding 3.
            BackpackModule.PutInBackpack(PropModule.CreatProp(101, 3, 1));
            Assert.Equal(count + 1, bag.Count);
            Assert.Equal(3, BackpackModule.GetPropNum(101, 3));

            hero.Vigor = 50;
            // UseProp raises Vigor from 50 to 80 but leaves the item in the bag, so
            // DeletePropByIndex takes one off by hand.
            PropModule.UseProp(bag[count]);
            BackpackModule.DeletePropByIndex(count, 1);
            Assert.Equal(80, hero.Vigor);
            Assert.Equal(2, BackpackModule.GetPropNum(101, 3));

            int gold = hero.Gold;
            // Selling is done by hand: twice the sell value, 6 each, goes to gold before both are
            // removed.
            Hero.ChangeGold(PropModule.GetPropSellValue(101, 3) * 2);
            BackpackModule.DeletePropByIndex(count, 2);
            Assert.Equal(gold + 12, hero.Gold);
            // Once the stack is gone, GetProp returns null and the list is back to its old size.
            Assert.Null(BackpackModule.GetProp(101, 3));
            Assert.Equal(count, bag.Count);
        }

        [Fact]
        public void TheHeroAttributesCountTheEquipmentWorn()
        {
            Scenes.Continue("explorer");
            HeroInfo hero = PlayerData.Me.GetHero();
            // Attribute 4 reads 10 with nothing worn.
            Assert.Equal(10, Hero.GetHeroAttrib(4));
            BackpackModule.PutInBackpack(PropModule.CreatProp(102, 10007, 1));
            PropModule.UseProp(BackpackModule.GetProp(102, 10007));
            BackpackModule.DeleteProp(102, 10007, 1);
            Assert.Equal(10007, hero.EquipArray[0].ID);
            // Knife 10007 in slot 0 makes attribute 4 read 19 and attribute 23 read 1200.
            Assert.Equal(19, Hero.GetHeroAttrib(4));
            Assert.Equal(1200, Hero.GetHeroAttrib(23));

            // A second knife takes the slot and the first goes back to the bag with its wear.
            hero.EquipArray[0].Durable = 30;
            PropModule.UseProp(BackpackModule.GetProp(102, 10002));
            BackpackModule.DeleteProp(102, 10002, 1);
            // Knife 10002 takes the slot, and attribute 4 reads 15.
            Assert.Equal(15, Hero.GetHeroAttrib(4));
            Assert.Equal(30, BackpackModule.GetProp(102, 10007).Durable);

            // UnloadEquip(0) empties slot 0, so attribute 4 is back to 10 and knife 10002 is in
            // the bag.
            PropModule.UnloadEquip(0);
            Assert.Equal(10, Hero.GetHeroAttrib(4));
            Assert.Equal(1, BackpackModule.GetPropNum(102, 10002));
        }

        [Fact]
        public void APetFedIsFullAndOneUnfedStarves()
        {
            Scenes.Continue("explorer");
            Pet pet = PetData.CreatPet(2);
            // A new pet 2 starts with 100 food and 60 max HP.
            Assert.Equal(100, pet.FoodValue);
            Assert.Equal(60, pet.MaxHp);
            PlayerData.Me.GetPetHouse().Add(pet);
            for (int day = 0; day < 6; day++) PetData.ReduceFoodForDay();
            // Six days at 15 a day take 100 down to 10.
            Assert.Equal(10, pet.FoodValue);
            PetData.ReduceFoodForDay();
            // The seventh day leaves 0, not 10 - 15 = -5.
            Assert.Equal(0, pet.FoodValue);

            PetData.FeedPet(pet);
            // Feeding fills food back up to 100.
            Assert.Equal(100, pet.FoodValue);
        }
    }
}
