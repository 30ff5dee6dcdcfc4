/*
 * Loads day-part rows, each an id and two strings, from a binary stream and keeps every accepted
 * row in the static ms_table keyed by id. ReadFromStream reads the id, name and description in
 * that order and accepts the row only if the next int is 21930. Add refuses duplicate ids with a
 * logged error, and Get returns the row for an id.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One row per part of the in-game day (61 day, 62 night) with its name and description.
	/// </summary>
	public class day : CSVRecord
	{
		private string day_name_;
		private string day_desc_;

		public day()
		{
		}

		public string day_name
		{
			get
			{
				return this.day_name_;
			}
		}

		public string day_desc
		{
			get
			{
				return this.day_desc_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.day_name_ = bs.ReadString();
			this.day_desc_ = bs.ReadString();
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				day.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(day rec)
		{
			bool result;
			if (day.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"day"
				});
				result = false;
			}
			else
			{
				day.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// A missing id logs "no id:{id} in day.csv" and yields null instead of throwing.
		/// </summary>
		public static day Get(int id)
		{
			day result;
			if (day.ms_table.TryGetValue(id, out result))
			{
				result = day.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"day"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new day();
		}

		public static Dictionary<int, day> ms_table = new Dictionary<int, day>();
	}
}
