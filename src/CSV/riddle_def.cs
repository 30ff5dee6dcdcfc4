/*
 * Turns each row of the riddle table into a record in the static ms_table, keyed by id.
 * ReadFromStream reads two strings and four ints in column order and accepts the row only if the
 * trailing value matches. It then hands the row to Add, which refuses ids already present. Lookups
 * go through Get, which returns null after logging when the id is missing.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One riddle item (item type 106) with its name, text, picture, the key item it counts and the fog-clearing hours it grants.
	/// </summary>
	public class riddle_def : CSVRecord
	{
		private string riddle_name_;
		private string riddle_desc_;
		private int res_id_;
		private int riddle_key_type_;
		private int riddle_key_id_;
		private int dispel_mist_time_;

		public riddle_def()
		{
		}

		public string riddle_name
		{
			get
			{
				return this.riddle_name_;
			}
		}

		public string riddle_desc
		{
			get
			{
				return this.riddle_desc_;
			}
		}

		public int res_id
		{
			get
			{
				return this.res_id_;
			}
		}

		public int riddle_key_type
		{
			get
			{
				return this.riddle_key_type_;
			}
		}

		public int riddle_key_id
		{
			get
			{
				return this.riddle_key_id_;
			}
		}

		public int dispel_mist_time
		{
			get
			{
				return this.dispel_mist_time_;
			}
		}

		/// <summary>
		/// The four ints after the texts are res_id, riddle_key_type, riddle_key_id and
		/// dispel_mist_time, in that order. The stream carries no names, so the table's column
		/// order alone decides which value lands in which field.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.riddle_name_ = bs.ReadString();
			this.riddle_desc_ = bs.ReadString();
			this.res_id_ = bs.ReadInt32();
			this.riddle_key_type_ = bs.ReadInt32();
			this.riddle_key_id_ = bs.ReadInt32();
			this.dispel_mist_time_ = bs.ReadInt32();
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				riddle_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(riddle_def rec)
		{
			bool result;
			if (riddle_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"riddle_def"
				});
				result = false;
			}
			else
			{
				riddle_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// A missing id is logged with the table name and yields null, so callers need to check the
		/// result before using the record.
		/// </summary>
		public static riddle_def Get(int id)
		{
			riddle_def result;
			if (riddle_def.ms_table.TryGetValue(id, out result))
			{
				result = riddle_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"riddle_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new riddle_def();
		}

		public static Dictionary<int, riddle_def> ms_table = new Dictionary<int, riddle_def>();
	}
}
