/*
 * Reads announcement rows from a binary stream, each just an id and a text. The rows are kept in a
 * static table keyed by id, where Get finds them.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One line of the announcement panel: ids 1 and 2 are titles, 3 to 99 body lines, 100 and up the closing lines.
	/// </summary>
	public class notice_def : CSVRecord
	{
		private string desc_;

		public notice_def()
		{
		}

		public string desc
		{
			get
			{
				return this.desc_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.desc_ = bs.ReadString();
			// Only a trailing 21930 lets the row be stored; otherwise false is returned.
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				notice_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(notice_def rec)
		{
			bool result;
			// A repeated id is logged and dropped, and the earlier text is kept.
			if (notice_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"notice_def"
				});
				result = false;
			}
			else
			{
				notice_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static notice_def Get(int id)
		{
			notice_def result;
			// A missing id logs an error and gives null, so a caller walking a range of ids gets
			// one log entry for each gap.
			if (notice_def.ms_table.TryGetValue(id, out result))
			{
				result = notice_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"notice_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new notice_def();
		}

		public static Dictionary<int, notice_def> ms_table = new Dictionary<int, notice_def>();
	}
}
