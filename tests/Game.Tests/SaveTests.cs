/*
 * Checks the save cycle against a fresh game's PlayerData: a save goes to the first slot's other
 * folder and loads back, and an unused slot saves nothing. It also checks that an unfinished save
 * is reported at the next start and that pausing writes the current slot.
 */
using System.IO;
using Xunit;

namespace Game.Tests
{
    public class SaveTests
    {
        [Fact]
        public void ASaveWritesTheSlotsOtherFileAndLoadingGivesTheStateBack()
        {
            string saves = Scenes.Fresh();
            Scenes.Commands("wait 1");
            PlayerData data = PlayerData.Me;
            // A name and time stamp in entry 0 mark the first slot as used; without them, as the
            // next test shows, SaveFile writes nothing.
            data.GetFileList()[0] = "Survivor-1,2026-01-01 00:00:00";
            data.GetHero().Hp = 42.5;
            data.GetWorldInfo().WorldTime = "90000";
            data.GetexplorationSchedule().GuideID = 12;
            MainApp.Me.IsStart();
            MainApp.Me.SaveFile();
            Assert.True(File.Exists(Path.Combine(saves, "FileSave", "10", "GameSave.txt")));
            // The first slot's folder alternates on each save: 0 becomes 10 here, and the second
            // SaveFile below turns it back to 0.
            Assert.Equal("10|1|2|3|4", data.UseFileList);
            Assert.StartsWith("Survivor-1,", data.GetFileList()[0]);

            // Each value is changed before Load(10), so the asserted values can only come from the
            // file.
            data.GetHero().Hp = 1;
            data.GetWorldInfo().WorldTime = "0";
            data.GetexplorationSchedule().GuideID = 1;
            data.Load(10);
            Assert.Equal(42.5, PlayerData.Me.GetHero().Hp);
            Assert.Equal("90000", PlayerData.Me.GetWorldInfo().WorldTime);
            Assert.Equal(12, PlayerData.Me.GetexplorationSchedule().GuideID);

            MainApp.Me.SaveFile();
            Assert.Equal("0|1|2|3|4", data.UseFileList);
        }

        [Fact]
        public void AnEmptySlotSavesNothing()
        {
            string saves = Scenes.Fresh();
            Scenes.Commands("wait 1");
            MainApp.Me.IsStart();
            MainApp.Me.SaveFile();
            Assert.False(Directory.Exists(Path.Combine(saves, "FileSave", "10")));
            Assert.Equal("0|1|2|3|4", PlayerData.Me.UseFileList);
        }

        [Fact]
        public void AnInterruptedSaveIsSeenAtTheNextStart()
        {
            string saves = Scenes.Fresh();
            Scenes.Commands("wait 1");
            PlayerData.Me.IsSaveEnd = false;
            PlayerData.Me.SaveFileSaveResult();

            // A new PlayerData is created and the start is pointed back at this test's folder, so
            // the flag can only come from what SaveFileSaveResult wrote.
            Scenes.Configure();
            Example.GameStart.Configure(new[] { "--saves", saves });
            Assert.NotEmpty(Logs.Errors(() => PlayerData.Me.loadFileSaveResult()));
            Assert.False(PlayerData.Me.IsSaveEnd);
        }

        [Fact]
        public void TheGameSentToTheBackgroundSavesItsSlot()
        {
            string saves = Scenes.Continue("explorer");
            Scenes.Commands("wait 5");
            string slot = Path.Combine(saves, "FileSave", "0", "GameSave.txt");
            // Nothing is written to slot 0 during five seconds of play; only the pause produces
            // the file.
            Assert.False(File.Exists(slot));
            Scenes.Commands("pause");
            Assert.Contains("\"WorldTime\":\"" + PlayerData.Me.GetWorldInfo().WorldTime + "\"", File.ReadAllText(slot));
        }
    }
}
