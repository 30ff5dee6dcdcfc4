/*
 * Checks table loading: every shipped table loads with no logged error, and a record reads
 * tab-separated fields in column order into a static dictionary per table. Array fields split at
 * commas, and a missing id logs an error and returns null.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TableTests
    {
        [Fact]
        public void EveryShippedTableLoadsWithoutAnError()
        {
            Scenes.Configure();
            List<string> errors = Logs.Errors(() => CSVManager.Me.LoadAll("tab"));
            Assert.Empty(errors);
            Assert.Equal(0.2f, CSV.game_para.Get(13).para);
            Assert.NotEmpty(CSV.word_stock.ms_table);
        }

        [Fact]
        public void ARecordReadsItsFieldsInColumnOrderAndNeedsItsMark()
        {
            // ms_table is static, so it is cleared to keep records from other tests out.
            CSV.game_para.ms_table.Clear();
            Assert.True(new CSV.game_para().ReadFromStream(new BinaryStream("7\t2.5\t21930")));
            Assert.Equal(2.5f, CSV.game_para.Get(7).para);
            // The fields are the same except the last value, and ReadFromStream then returns false
            // and stores nothing under id 8.
            Assert.False(new CSV.game_para().ReadFromStream(new BinaryStream("8\t2.5\t21931")));
            Assert.False(CSV.game_para.ms_table.ContainsKey(8));
        }

        [Fact]
        public void ArrayFieldsSplitAtCommasAndAnEmptyFieldIsAnEmptyArray()
        {
            BinaryStream bs = new BinaryStream("1,2,3\t\t0.5,1.5\ta,b");
            Assert.Equal(new[] { 1, 2, 3 }, bs.ReadInt32Array());
            // The empty field between two tabs reads as an empty array, not as one empty element.
            Assert.Empty(bs.ReadInt32Array());
            Assert.Equal(new[] { 0.5f, 1.5f }, bs.ReadFloatArray());
            Assert.Equal(new[] { "a", "b" }, bs.ReadStringArray());
        }

        [Fact]
        public void GetOfAnUnknownIdLogsAndGivesNull()
        {
            CSV.game_para.ms_table.Clear();
            List<string> errors = Logs.Errors(() => Assert.Null(CSV.game_para.Get(99999)));
            Assert.Contains("no id:99999 in game_para.csv", errors);
        }
    }
}
