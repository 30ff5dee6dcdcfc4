/*
 * Holds one system_limit_time_def row: a name, open and close description texts, and three Int32
 * time values. ReadFromStream reads them after the id, accepts the row only when the next Int32
 * equals 21930, and then stores it by id in the static ms_table through Add. Get returns a row by
 * id, logging and returning null if absent.
 */
using System.Collections.Generic;

namespace CSV
{
	public class system_limit_time_def : CSVRecord
	{
		private string name_;
		private string desc_open_;
		private string desc_close_;
		/// <summary>
		/// close_time_min and close_time_max are stored as read; nothing here requires min to be at
		/// most max.
		/// </summary>
		private int close_time_min_;
		private int close_time_max_;
		private int open_last_time_;

		public system_limit_time_def()
		{
		}

		public string name
		{
			get
			{
				return this.name_;
			}
		}

		public string desc_open
		{
			get
			{
				return this.desc_open_;
			}
		}

		public string desc_close
		{
			get
			{
				return this.desc_close_;
			}
		}

		public int close_time_min
		{
			get
			{
				return this.close_time_min_;
			}
		}

		public int close_time_max
		{
			get
			{
				return this.close_time_max_;
			}
		}

		public int open_last_time
		{
			get
			{
				return this.open_last_time_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			// Three strings come first, then three Int32 values; the order must match the stream,
			// or every later value lands in the wrong field.
			this.id_ = bs.ReadInt32();
			this.name_ = bs.ReadString();
			this.desc_open_ = bs.ReadString();
			this.desc_close_ = bs.ReadString();
			this.close_time_min_ = bs.ReadInt32();
			this.close_time_max_ = bs.ReadInt32();
			this.open_last_time_ = bs.ReadInt32();
			// With 21930 next the row is registered and true returned; otherwise false is returned
			// and the row is dropped.
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				system_limit_time_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(system_limit_time_def rec)
		{
			bool result;
			// A duplicate id, say 2, logs "same id:2 has existed in system_limit_time_def.csv",
			// keeps the earlier row and returns false.
			if (system_limit_time_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"system_limit_time_def"
				});
				result = false;
			}
			else
			{
				system_limit_time_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// For an id not present, say 4, this logs "no id:4 in system_limit_time_def.csv" and
		/// returns null.
		/// </summary>
		public static system_limit_time_def Get(int id)
		{
			system_limit_time_def result;
			if (system_limit_time_def.ms_table.TryGetValue(id, out result))
			{
				result = system_limit_time_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"system_limit_time_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new system_limit_time_def();
		}

		public static Dictionary<int, system_limit_time_def> ms_table = new Dictionary<int, system_limit_time_def>();
	}
}
