/*
 * Checks the title screen, the save slots, the hero choice, the shop's tabs and purchases, and the
 * rating, sharing, drop and crafting paths. Each test loads a platform and a save with
 * Scenes.Fresh, Scenes.Configure or Scenes.Continue. It then sends clicks and waits through
 * Scenes.Commands and reads both the panel dump that "show" returns and the saved player state. In
 * every money purchase tested here, the good is not granted and its buy count stays 0. Gold and
 * diamond purchases are deducted at once. The path constants below are concatenated into the
 * command strings, so their trailing newlines matter.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The title screen, the save slots, the hero choice, the shop and its purchases, sharing and rating.
    /// The "shopper" save is the explorer with 1000 gold, 500 diamonds, the limited-time offer open and a
    /// task to claim; the "extinct" save stands in the forest path, whose rabbits have died out.
    /// </summary>
    public class ShopTests
    {
        /// <summary>
        /// Waits three seconds for the title to settle, then leaves the click open so that a title
        /// button name can be appended.
        /// </summary>
        const string Title = "wait 3\nclick Canvas/StartUIPanel/StartUI/";
        /// <summary>
        /// Opens the shop from the main panel; it ends with a newline so that more commands can
        /// follow directly.
        /// </summary>
        const string Shop = "click Canvas/MainPanel/UpLeft/Shop\nwait 1\n";
        /// <summary>
        /// Tab and Top take a tab or sub-tab index after them, and the caller must add the newline
        /// that ends the click.
        /// </summary>
        const string Tab = "click Canvas/ShopPanel/Content/Tips/";
        const string Top = "click Canvas/ShopPanel/Content/Top/Tips/";
        /// <summary>
        /// Confirms the shop's pay dialog and waits a second; it has no trailing newline, so any
        /// command after it must start with one, as BuyDiamonds does.
        /// </summary>
        const string Confirm = "click Canvas/ShopPanel/Content/ConfirmedUI/True\nwait 1";
        /// <summary>
        /// List roots for the goods of shop page 4 and the looks of page 5; appending an id selects
        /// one entry.
        /// </summary>
        const string Goods = "Canvas/ShopPanel/Content/4/Left/Scroll View/Viewport/Content/";
        const string Looks = "Canvas/ShopPanel/Content/5/Left/Scroll View/Viewport/Content/";

        /// <summary>
        /// Read on each access, so assertions see the saved values left by the last commands.
        /// </summary>
        static GameProperty Property { get { return PlayerData.Me.GetGProperty(); } }

        [Fact]
        public void TheAgreementComesBackUntilItIsAccepted()
        {
            // Fresh returns the save folder, which is used at the end to read FileSave.txt.
            string saves = Scenes.Fresh();
            Assert.Contains("\n    AgreementUI\n", Scenes.Commands("wait 3\nshow"));
            // Declining only hides the agreement; IsLookAgree stays false.
            Assert.DoesNotContain("AgreementUI", Scenes.Commands("click Canvas/StartUIPanel/AgreementUI/False\nshow"));
            // Because the agreement was not accepted, Start brings it back and the hero choice
            // never opens.
            string screen = Scenes.Commands("click Canvas/StartUIPanel/StartUI/Start\nwait 1\nshow");
            Assert.Contains("\n    AgreementUI\n", screen);
            Assert.DoesNotContain("SelectPeoplePanel", screen);
            Assert.False(PlayerData.Me.GetGSystem().IsLookAgree);
            // Accepting ticks the title checkbox and writes IsLookAgree true into FileSave.txt, so
            // the choice survives a restart.
            screen = Scenes.Commands("click Canvas/StartUIPanel/AgreementUI/True\nwait 1\nshow");
            Assert.DoesNotContain("AgreementUI", screen);
            Assert.Contains("Text: I have read and agree\n        Image\n", screen);
            Assert.True(PlayerData.Me.GetGSystem().IsLookAgree);
            Assert.Contains("\"IsLookAgree\":true", File.ReadAllText(Path.Combine(saves, "FileSave", "FileSave.txt")));
        }

        [Theory]
        [InlineData("Achievement", "GameAchievementPanel", "Desc: Survive 10 days")]
        [InlineData("FunctionBtn/AccountInfo", "AccountInformationPanel", "Name: Player")]
        [InlineData("FunctionBtn/Announcement", "AnnouncementPanel", "Head: Welcome to the island")]
        [InlineData("FunctionBtn/System", "SystemPanel", "Text: Sound")]
        public void ATitleButtonOpensItsPanelAndRetClosesIt(string button, string panel, string text)
        {
            // Each row names a title button, the panel it opens and a text expected on it; the
            // panel's Ret must bring back the title screen.
            Scenes.Fresh("Android", "explorer");
            string screen = Scenes.Commands(Title + button + "\nwait 1\nshow");
            Assert.Contains("\n  " + panel + "\n", screen);
            Assert.Contains(text, screen);
            screen = Scenes.Commands("click Canvas/" + panel + "/Ret\nwait 1\nshow");
            Assert.DoesNotContain(panel, screen);
            Assert.Contains("\n  StartUIPanel\n", screen);
        }

        [Fact]
        public void TheLeaderboardOnTheIPhoneShowsTheKeptScoresAndTheOwnRank()
        {
            Scenes.Fresh("IPhonePlayer", "explorer");
            Scenes.Commands("wait 3");
            // A score of 3 days is submitted after the title settles; both the list and the
            // own-rank Info then show rank 1, the local user and 3.
            LeaderboardMoudle.SubmitDaysScore(3);
            string screen = Scenes.Commands("click Canvas/StartUIPanel/StartUI/RankList\nwait 3\nshow");
            Assert.Contains("\n            1: 1\n            2: Local user\n            3: 3\n", screen);
            Assert.Contains("Info\n        1: 1\n        2: Local user\n        3: 3\n", screen);
            // The second tab ranks animals caught; with nothing submitted there, the own entry
            // reads Not ranked with 0.
            screen = Scenes.Commands("click Canvas/LeaderboardPanel/Tips/2\nwait 3\nshow");
            Assert.Contains("3: Animals caught", screen);
            Assert.Contains("Info\n        1: Not ranked\n        2: Local user\n        3: 0\n", screen);
            screen = Scenes.Commands("click Canvas/LeaderboardPanel/Help\nwait 1\nshow");
            Assert.Contains("Title: Help\n      Desc: Players are ranked by days survived", screen);
        }

        [Fact]
        public void TheSaveSlotScreenDeletesASaveOnlyWhenConfirmed()
        {
            string saves = Scenes.Fresh("Android", "explorer");
            // Slot 1 is picked and Delete is asked; the Cancel that follows must keep the folder
            // FileSave/10.
            Scenes.Commands(Title + "Start\nclick Canvas/ReadSavePanel/SaveFile/1\nclick Canvas/ReadSavePanel/Delete\nwait 1");
            Assert.Contains("Desc: Delete this save?", Scenes.Commands("show"));
            Scenes.Commands("click Canvas/SecondaryConfirmationPanel/Cancel\nwait 1");
            Assert.True(Directory.Exists(Path.Combine(saves, "FileSave", "10")));
            // Confirming removes the folder, labels the slot Empty and turns the first entry of
            // the file list into "0".
            string screen = Scenes.Commands("click Canvas/ReadSavePanel/Delete\nwait 1\nclick Canvas/SecondaryConfirmationPanel/True\nwait 1\nshow");
            Assert.Contains("1\n        Text: Empty slot\n", screen);
            Assert.False(Directory.Exists(Path.Combine(saves, "FileSave", "10")));
            Assert.Equal("0", PlayerData.Me.GetFileList()[0]);
        }

        [Fact]
        public void AnEmptySlotChosenAndEnteredStartsANewGameWithEachLaunchAwardOnce()
        {
            // Configure prepares the saves without building the scene, so that FileSave.txt can be
            // edited before BuildScene launches on it.
            string saves = Scenes.Configure("Android", "explorer");
            string file = Path.Combine(saves, "FileSave", "FileSave.txt");
            // Cumulative is raised from 1 to 3; the new game still ends with just one (100, 1), so
            // the award is not repeated per launch.
            File.WriteAllText(file, File.ReadAllText(file).Replace("\"Cumulative\":1", "\"Cumulative\":3"));
            Example.GameStart.BuildScene();
            // The second slot is empty, and Into starts a new game there: ReadSaveID is 1 and the
            // hero choice replaces both the title and slot panels.
            string screen = Scenes.Commands(Title + "Start\nclick Canvas/ReadSavePanel/SaveFile/2\nclick Canvas/ReadSavePanel/Into\nwait 1\nshow");
            Assert.Equal(1, PlayerData.Me.GetReadSaveID());
            Assert.Contains("\n  SelectPeoplePanel\n", screen);
            Assert.DoesNotContain("ReadSavePanel", screen);
            Assert.DoesNotContain("StartUIPanel", screen);
            // Choosing the hero and passing the story complete the start before the bag is read.
            Scenes.Commands("click Canvas/SelectPeoplePanel/True\nwait 1\nclick Canvas/StoryPanel/Pass\nwait 1");
            Assert.Equal(1, BackpackModule.GetPropNum(100, 1));
        }

        [Fact]
        public void ALockedHeroIsRequestedFromTheStoreAndStaysLockedUnpaid()
        {
            Scenes.Fresh("Android", "explorer");
            Scenes.Commands(Title + "Start\nclick Canvas/ReadSavePanel/SaveFile/2\nclick Canvas/ReadSavePanel/Into\nwait 1");
            Assert.Contains("Text: Spend  yuan on Gao Shan x1?", Scenes.Commands("click Canvas/SelectPeoplePanel/UnitList/Viewport/Content/3/Button\nshow"));
            // Confirming only sends the store request: the dialog closes, but the hero keeps its
            // Lock, RoleList lacks 3 and the Role buy count for 1501 stays 0.
            string screen = Scenes.Commands("click Canvas/SelectPeoplePanel/ConfirmedUI/True\nwait 1\nshow");
            Assert.DoesNotContain("ConfirmedUI", screen);
            Assert.Contains("Info: A hunter raised in the mountain woods.\n            Lock\n", screen);
            Assert.DoesNotContain(3, Property.RoleList);
            Assert.Equal(0, PurchaseDropModule.GetBuyNum((int)StoreType.Role, 1501));
            // True with the locked hero selected leaves the selection open and says the hero is
            // locked.
            screen = Scenes.Commands("click Canvas/SelectPeoplePanel/True\nwait 1\nshow");
            Assert.Contains("\n  SelectPeoplePanel\n", screen);
            Assert.Contains("Text: This hero is locked", screen);
        }

        [Fact]
        public void APurchaseCallbackGrantsItsGoodOnce()
        {
            Scenes.Continue("explorer");
            // The store callback is called directly with a product id; it credits 630 diamonds to
            // a save that holds none and counts RechargeShop item 2 once.
            Android_MI.Me.MIBuyCallBack("Survivor_6_2_Game");
            Assert.Equal(630, Property.Diamond);
            Assert.Equal(1, PurchaseDropModule.GetBuyNum((int)ShopType_Code.RechargeShop, 2));
            // The recharge tab then shows the ¥30 good with its icon, while the ¥6 good still
            // carries its first-charge mark.
            string screen = Scenes.Commands(Shop + Tab + "5\nwait 1\nshow");
            Assert.Contains("Price: ¥30\n                Icon\n", screen);
            Assert.Contains("Price: ¥6\n                FirstCharge\n", screen);
        }

        [Fact]
        public void GoldAndDiamondGoodsAreGrantedAndPaidFor()
        {
            Scenes.Continue("shopper");
            // Tab 3, sub-tab 4; Add raises the amount from 1 to 2 before Buy.
            Scenes.Commands(Shop + Tab + "3\n" + Top + "4\nwait 1\nclick Canvas/ShopPanel/Content/4/Right/SetNum/Add\nclick Canvas/ShopPanel/Content/4/Right/Button");
            Assert.Contains("Text: Spend 400 gold on Vigor Potion x2?", Scenes.Commands("show"));
            // Two potions at 200 each take the shopper's 1000 gold to 600 and put two (101, 3) in
            // the bag.
            Scenes.Commands(Confirm);
            Assert.Equal(600, PlayerData.Me.GetHero().Gold);
            Assert.Equal(2, BackpackModule.GetPropNum(101, 3));
            // Good 105 costs 30 diamonds: 500 falls to 470, one (3, 10020) is added, and the
            // diamond store's expend count for 105 becomes 1.
            Scenes.Commands("click " + Goods + "105\nclick Canvas/ShopPanel/Content/4/Right/Button\n" + Confirm);
            Assert.Equal(470, Property.Diamond);
            Assert.Equal(1, BackpackModule.GetPropNum(3, 10020));
            Assert.Equal(1, PurchaseDropModule.GetExpendsBuyNum((int)ShopType_Code.DiamondStore, 105));
            // The shop's diamond display shows the same 470 as the property.
            Assert.Contains("Diamond\n            Num: 470", Scenes.Commands("show"));
        }

        /// <summary>Buys 300 diamonds for money on the platform; returns the screen after the confirmation.</summary>
        static string BuyDiamonds(string platform)
        {
            Scenes.Fresh(platform, "shopper");
            // Start then Into, with no slot click, enters the save; shop tab 5's eighth list holds
            // the money goods, and its entry 2 is 300 diamonds for 30 yuan.
            Scenes.Commands(Title + "Start\nclick Canvas/ReadSavePanel/Into\nwait 1\n" + Shop + Tab + "5\nwait 1\nclick Canvas/ShopPanel/Content/8/Scroll View/Viewport/Content/2");
            Assert.Contains("Text: Spend 30 yuan on 300 diamonds x1?", Scenes.Commands("show"));
            string screen = Scenes.Commands(Confirm + "\nshow");
            Assert.DoesNotContain("ConfirmedUI", screen);
            // After confirming, the dialog closes, but the diamonds stay at 500 and the
            // RechargeShop count for 2 stays 0: the request is left unpaid.
            Assert.Equal(500, Property.Diamond);
            Assert.Equal(0, PurchaseDropModule.GetBuyNum((int)ShopType_Code.RechargeShop, 2));
            // The screen is returned so each platform's test can check what appears after the
            // request.
            return screen;
        }

        [Fact]
        public void AMoneyPurchaseIsOnlyARequestThatStaysUnpaid()
        {
            // On Android, nothing on screen reports the unpaid request.
            Assert.DoesNotContain("PayStateHintPanel", BuyDiamonds("Android"));
        }

        [Fact]
        public void OnIPhoneAMoneyPurchaseShowsTheFailedPaymentAndCloses()
        {
            // On iPhone, the failure panel appears, closes on a click, and leaves the diamonds at
            // 500.
            Assert.Contains("\n  PayStateHintPanel\n    Text: Payment failed: \n", BuyDiamonds("IPhonePlayer"));
            Assert.DoesNotContain("PayStateHintPanel", Scenes.Commands("click Canvas/PayStateHintPanel\nwait 1\nshow"));
            Assert.Equal(500, Property.Diamond);
        }

        [Fact]
        public void TheBlackMarketUnlocksASecretWithGoldThenAsksForMoney()
        {
            Scenes.Continue("shopper");
            string screen = Scenes.Commands(Shop + Tab + "2\nwait 1\nshow");
            Assert.Contains("Title: Building Pack", screen);
            Assert.Contains("Title: Tool Pack", screen);
            // Sub-tab 3's first Buy press shows the 500 gold unlock price and asks to unlock.
            screen = Scenes.Commands(Top + "3\nwait 1\nclick Canvas/ShopPanel/Content/4/Right/Button\nshow");
            Assert.Contains("Hint: Unlock costs 500 gold", screen);
            Assert.Contains("Text: Unlock for 500 gold?", screen);
            // Confirming through BuyAccessUI unlocks the secret: gold falls from 1000 to 500 and
            // 1104 joins BuyAccessList.
            screen = Scenes.Commands("click Canvas/ShopPanel/Content/BuyAccessUI/True\nwait 1\nshow");
            Assert.DoesNotContain("BuyAccessUI", screen);
            Assert.Contains("Hint: Unlocked", screen);
            Assert.Equal(500, PlayerData.Me.GetHero().Gold);
            Assert.Contains(1104, Property.BuyAccessList);
            // Once the secret is unlocked, the same button asks for money instead; confirming
            // leaves the BlackShop count for 1104 and CrystalPara at 0.
            Assert.Contains("Text: Spend 12 yuan on Gathering Secret x1?", Scenes.Commands("click Canvas/ShopPanel/Content/4/Right/Button\nshow"));
            Scenes.Commands(Confirm);
            Assert.Equal(0, PurchaseDropModule.GetBuyNum((int)ShopType_Code.BlackShop, 1104));
            Assert.Equal(0f, Property.functionAccess.CrystalPara);
        }

        [Fact]
        public void TheVipCardIsRequestedUnpaidAndGivesNoGift()
        {
            Scenes.Continue("shopper");
            // Tab 2, sub-tab 4 is the privilege page, with 0 of 20 gifts taken today.
            string screen = Scenes.Commands(Shop + Tab + "2\n" + Top + "4\nwait 1\nshow");
            Assert.Contains("Title: Privileges", screen);
            Assert.Contains("1: Gifts today: 0/20", screen);
            Assert.Contains("Text: Spend 30 yuan on Privilege Card x1?", Scenes.Commands("click Canvas/ShopPanel/Content/6/Button\nshow"));
            // After the unpaid request, Receive grants nothing: IsBuyVIP stays false, the diamonds
            // stay at 500 and GetGiftNum stays 0.
            Scenes.Commands(Confirm + "\nclick Canvas/ShopPanel/Content/6/3/Receive\nwait 1");
            Assert.False(Property.Vip.IsBuyVIP);
            Assert.Equal(500, Property.Diamond);
            Assert.Equal(0, PlayerData.Me.GetThisFileShopInfo().GetGiftNum);
        }

        [Fact]
        public void ASkinBoughtWithDiamondsBelongsToThisSaveAndABuyAgainIsWarned()
        {
            Scenes.Continue("shopper");
            // Look 1703 on tab 4 shows a price of 300 diamonds.
            string screen = Scenes.Commands(Shop + Tab + "4\nwait 1\nclick " + Looks + "1703\nwait 1\nshow");
            Assert.Contains("Price: 300 diamonds", screen);
            Assert.Contains("Text: Spend 300 diamonds on Snow Coat x1?", Scenes.Commands("click Canvas/ShopPanel/Content/5/Right/DiamonBtn\nshow"));
            // Paying in diamonds goes through OtherWayConfirmedUI rather than the money dialog:
            // 500 diamonds fall to 200.
            screen = Scenes.Commands("click Canvas/ShopPanel/Content/OtherWayConfirmedUI/True\nwait 1\nshow");
            Assert.Equal(200, Property.Diamond);
            // The skin, stored as 1602, is kept in this save's shop info and not in the game-wide
            // property list.
            Assert.Contains(1602, PlayerData.Me.GetThisFileShopInfo().SkinList);
            Assert.DoesNotContain(1602, Property.SkinList);
            Assert.Contains("Hint: Note: purchases cannot be refunded!\n            Text: Bought\n", screen);
            // Pressing NormalBtn on a look already owned asks to buy again; False declines before
            // moving on.
            Assert.Contains("Text: You already own this. Buy again?", Scenes.Commands("click Canvas/ShopPanel/Content/5/Right/NormalBtn\nshow"));
            Scenes.Commands("click Canvas/ShopPanel/Content/BuyAgainConfirmedUI/False\n" + Tab + "2\n" + Top + "2\nwait 1");
            // Tab 2, sub-tab 2 offers a hero look for 18 yuan through the money button.
            Assert.Contains("Text: Spend 18 yuan on Explorer A Ya x1?", Scenes.Commands("click Canvas/ShopPanel/Content/5/Right/Button\nshow"));
        }

        [Fact]
        public void AHomeFenceIsBoughtWithGoldAndAHomeSkinIsPreviewed()
        {
            Scenes.Continue("shopper");
            // Tab 4, sub-tab 3, look 1701, paid with GoldBtn.
            Scenes.Commands(Shop + Tab + "4\n" + Top + "3\nwait 1\nclick " + Looks + "1701\nclick Canvas/ShopPanel/Content/5/Right/GoldBtn");
            Assert.Contains("Text: Spend 800 gold on Bamboo Fence x1?", Scenes.Commands("show"));
            Scenes.Commands("click Canvas/ShopPanel/Content/OtherWayConfirmedUI/True\nwait 1");
            // 800 gold from the shopper's 1000 leaves 200, and the fence, stored as 1902, joins
            // this save's HomeSkinList.
            Assert.Equal(200, PlayerData.Me.GetHero().Gold);
            Assert.Contains(1902, PlayerData.Me.GetThisFileShopInfo().HomeSkinList);
            // Look 1706's preview button opens DisplayImagePanel.
            Assert.Contains("\n  DisplayImagePanel\n", Scenes.Commands("click " + Looks + "1706\nclick Canvas/ShopPanel/Content/5/Right/2/1\nwait 1\nshow"));
            // Ret closes the preview; sub-tab 4 then shows a bed cover with Left and Right arrows.
            string screen = Scenes.Commands("click Canvas/DisplayImagePanel/Ret\n" + Top + "4\nwait 1\nshow");
            Assert.Contains("Title: Wooden Bed Cover", screen);
            Assert.Contains("Left\n            Right\n", screen);
            string right = "click Canvas/ShopPanel/Content/5/Right/2/Right";
            // Logs.Errors gathers the errors logged while the three Right presses run; the list
            // must be empty.
            Assert.Empty(Logs.Errors(() => Scenes.Commands(right + "\n" + right + "\n" + right)));
        }

        [Fact]
        public void TheOpenLimitedOfferIsRequestedUnpaidAndThenCloses()
        {
            Scenes.Continue("shopper");
            string screen = Scenes.Commands("click Canvas/MainPanel/UpLeft/LimitShop\nwait 1\nshow");
            // The save's open offer shows 11 hours left and a value of 4x.
            Assert.Contains("Time: Time left: 00d 11h", screen);
            Assert.Contains("Value: 4x value", screen);
            Assert.Contains("Text: Spend 30 yuan on Explorer Bundle x1?", Scenes.Commands("click Canvas/ShopPanel/Content/3/Button\nshow"));
            screen = Scenes.Commands(Confirm + "\nshow");
            // Confirming only requests payment: the LimitedTimeShop count stays 0, no (102, 10000)
            // is added, and the offer closes with its hint shown.
            Assert.Equal(0, PurchaseDropModule.GetBuyNum((int)ShopType_Code.LimitedTimeShop, 3));
            Assert.Equal(0, BackpackModule.GetPropNum(102, 10000));
            Assert.False(PlayerData.Me.GetThisFileShopInfo().LimitShopIsOpen);
            Assert.Contains("Hint: Limited offer, don't miss it", screen);

            // The next offer, opened 50000 s ago, is past its 12 hours and closes.
            FileShopInfo shop = PlayerData.Me.GetThisFileShopInfo();
            shop.LimitShopIsOpen = true;
            // WorldTime is a string of whole seconds; for example, a world time of 100000 stores
            // an open time of 50000, and 50000 s exceeds the 43200 s of 12 hours.
            shop.LimitShopOpenTime = (long.Parse(PlayerData.Me.GetWorldInfo().WorldTime) - 50000) + "";
            // One second of play is enough for the open offer to be checked against its 12 hours
            // and closed.
            Scenes.Commands("wait 1");
            Assert.False(shop.LimitShopIsOpen);
        }

        [Fact]
        public void ARestoreWithoutDiamondsLeadsToTheTopUpShop()
        {
            Scenes.Continue("extinct");
            // On the "extinct" save, the rabbits' race info is opened, a restore is asked and
            // confirmed, but the save lacks what the restore costs.
            Scenes.Commands("click Canvas/SceneMapPanel/Image/MonsterList/1_10001/Image\nwait 1\nclick Canvas/RaceInfoPanel/ReLiveBtn\nclick Canvas/RaceInfoPanel/ReLiveHintUI/True\nwait 1");
            Assert.Contains("Desc: Not enough items. Go to the shop?", Scenes.Commands("show"));
            // Going to the shop lands on the top-up goods, where the 300 entry shows +30 extra,
            // and the count for race "10001" stays 0.
            string screen = Scenes.Commands("click Canvas/GoToShopPanel/True\nwait 1\nshow");
            Assert.DoesNotContain("GoToShopPanel", screen);
            Assert.Contains("Num: 300\n                ExtraNum: +30\n", screen);
            Assert.Equal(0, PlayerData.Me.GetRaceDic()["10001"].Num);
        }

        [Fact]
        public void RatingOpensTheReviewPageAndRewardsOnce()
        {
            Scenes.Continue("explorer");
            // The herb count is read first, so the reward can be checked as a difference of 2.
            int herbs = BackpackModule.GetPropNum(1, 10081);
            // Settings, then Evaluate, then the panel's button opens the review page and grants
            // the reward.
            Scenes.Commands("click Canvas/MainPanel/RightDown/Set\nwait 1\nclick Canvas/SystemPanel/Game/Evaluate\nwait 1\nclick Canvas/EvaluatePanel/Button\nwait 1");
            // Application.openedURLs, as used here, holds the opened addresses in order; the last
            // one must be the write-review page.
            Assert.Contains("action=write-review", Application.openedURLs[Application.openedURLs.Count - 1]);
            Assert.Contains("Desc: You received Revival Herb*2", Scenes.Commands("show"));
            Assert.True(PlayerData.Me.GetGSystem().IsHaveEvaluate);
            Assert.Equal(herbs + 2, BackpackModule.GetPropNum(1, 10081));
            // Once IsHaveEvaluate is set, reopening Evaluate shows no reward text and the herbs
            // stay at the earlier count plus 2.
            Scenes.Commands("click Canvas/EvaluateRewardPanel/Button\nclick Canvas/EvaluatePanel/Ret\nclick Canvas/SystemPanel/Game/Evaluate\nwait 1");
            Assert.DoesNotContain("You received", Scenes.Commands("show"));
            Assert.Equal(herbs + 2, BackpackModule.GetPropNum(1, 10081));
        }

        [Fact]
        public void SharingOpensTheStorePageAndRewardsOnceAWeek()
        {
            Scenes.Continue("explorer");
            // The share panel states that this week's reward has not been claimed.
            Assert.Contains("(not claimed this week)", Scenes.Commands("click Canvas/MainPanel/RightDown/Set\nwait 1\nclick Canvas/SystemPanel/Game/Share\nwait 1\nshow"));
            Scenes.Commands("click Canvas/SharePanel/Button\nwait 1");
            // The share button opens a store page address.
            Assert.StartsWith("https://apps.apple.com/", Application.openedURLs[Application.openedURLs.Count - 1]);
            Assert.Contains("Desc: You received Diamonds*400", Scenes.Commands("show"));
            // The explorer's diamonds go from 0 to 400.
            Assert.Equal(400, Property.Diamond);
            // Pressing Share again in the same week does not reopen the share panel, and the
            // diamonds stay at 400.
            Scenes.Commands("click Canvas/ShareRewardPanel/Button\nclick Canvas/SharePanel/Ret\nclick Canvas/SystemPanel/Game/Share\nwait 1");
            Assert.DoesNotContain("SharePanel", Scenes.Commands("show"));
            Assert.Equal(400, Property.Diamond);
        }

        [Fact]
        public void MyPointsShowTheChaptersAndLeadToTheQuizRanking()
        {
            Scenes.Continue("explorer");
            // Achievements, then My Points: the explorer has 0 points in total, and chapter 1
            // shows its name with a hidden score.
            string screen = Scenes.Commands("click Canvas/MainPanel/RightDown/Achievement\nwait 1\nclick Canvas/AchievementPanel/MyIntegralBtn\nwait 1\nshow");
            Assert.Contains("AllNum: Total points: 0", screen);
            Assert.Contains("Chapter1\n      Name: Newcomer\n      Num: ???\n", screen);
            // The leaderboard button opens the ranking on its questions tab.
            screen = Scenes.Commands("click Canvas/MyIntegralPanel/LookLeaderboad\nwait 1\nshow");
            Assert.Contains("\n  LeaderboardPanel\n", screen);
            Assert.Contains("3: Questions done", screen);
        }

        [Fact]
        public void ADropIdGrantsItsItems()
        {
            Scenes.Continue("explorer");
            // AnalysisDrop turns drop id 5002 into type, id and num strings, in the order
            // asserted; id 0 gives null.
            List<string> drop = DropModule.AnalysisDrop(5002);
            Assert.Equal(new[] { "type=102|id=10001|num=1", "type=101|id=1001|num=2", "type=1|id=10081|num=2", "type=200|id=0|num=1000" }, drop);
            Assert.Null(DropModule.AnalysisDrop(0));
            // AddDropProp applies each entry: the type 200 entry adds 1000 to the explorer's 100
            // gold for 1100, and each other entry lands in the bag in its stated amount.
            DropModule.AddDropProp(drop);
            Assert.Equal(1100, PlayerData.Me.GetHero().Gold);
            Assert.Equal(1, BackpackModule.GetPropNum(102, 10001));
            Assert.Equal(2, BackpackModule.GetPropNum(101, 1001));
            Assert.Equal(2, BackpackModule.GetPropNum(1, 10081));
        }

        [Fact]
        public void ARecipeIsMadeFromItsMaterials()
        {
            Scenes.Continue("explorer");
            HeroInfo hero = PlayerData.Me.GetHero();
            double vigor = hero.Vigor;
            double food = hero.Food;
            // Recipe 2 draws on the bag and the hero: (3, 10001) and (3, 10002) fall to 3 and 4,
            // one (101, 1) is made, vigor and food each drop by 5, and the make count for "2"
            // becomes 1.
            MakeProp.ToMakeProp(2);
            Assert.Equal(3, BackpackModule.GetPropNum(3, 10001));
            Assert.Equal(4, BackpackModule.GetPropNum(3, 10002));
            Assert.Equal(1, BackpackModule.GetPropNum(101, 1));
            Assert.Equal(vigor - 5, hero.Vigor);
            Assert.Equal(food - 5, hero.Food);
            Assert.Equal(1, PlayerData.Me.GetPropMakeTimesDic()["2"]);
        }
    }
}
