/*
 * Parses revival rules, one per row, into the static ms_table keyed by id. ReadFromStream takes
 * the id, reduce_hp and limit_hp as ints, checks the trailing value, and then Add files the
 * record. Get returns the stored rule, or logs and returns null for an unknown id.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One revival rule: the max-HP lost by a normal revival and the max HP it may not go below.
	/// </summary>
	public class revival_def : CSVRecord
	{
		private int reduce_hp_;
		private int limit_hp_;

		public revival_def()
		{
		}

		public int reduce_hp
		{
			get
			{
				return this.reduce_hp_;
			}
		}

		public int limit_hp
		{
			get
			{
				return this.limit_hp_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.reduce_hp_ = bs.ReadInt32();
			this.limit_hp_ = bs.ReadInt32();
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				revival_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(revival_def rec)
		{
			bool result;
			// On a repeated id the first record stays, and this one is logged and left out; for
			// example, two rows that both carry id 1 leave the first in the table and log the
			// second.
			if (revival_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"revival_def"
				});
				result = false;
			}
			else
			{
				revival_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static revival_def Get(int id)
		{
			revival_def result;
			if (revival_def.ms_table.TryGetValue(id, out result))
			{
				result = revival_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"revival_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new revival_def();
		}

		public static Dictionary<int, revival_def> ms_table = new Dictionary<int, revival_def>();
	}
}
