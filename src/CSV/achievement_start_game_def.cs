/*
 * Reads one account-wide achievement row from a BinaryStream and, if its trailing marker matches,
 * stores it in the static ms_table under its id. The three texts are read first, then the two goal
 * fields, then five int arrays. Callers get everything through read-only properties and find
 * records again with Get, which logs and returns null for an unknown id.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One account-wide achievement: its goal kind and count, texts, and the attribute bonuses and items it grants at the start of a game.
	/// </summary>
	public class achievement_start_game_def : CSVRecord
	{
		private string name_;
		private string desc_;
		private string award_desc_;
		private int type_;
		private int para_1_;
		private int[] change_attribute_id_;
		private int[] change_attribute_value_;
		private int[] award_type_;
		private int[] award_id_;
		private int[] award_num_;

		public achievement_start_game_def()
		{
		}

		public string name
		{
			get
			{
				return this.name_;
			}
		}

		public string desc
		{
			get
			{
				return this.desc_;
			}
		}

		public string award_desc
		{
			get
			{
				return this.award_desc_;
			}
		}

		public int type
		{
			get
			{
				return this.type_;
			}
		}

		public int para_1
		{
			get
			{
				return this.para_1_;
			}
		}

		public int[] change_attribute_id
		{
			get
			{
				return this.change_attribute_id_;
			}
		}

		public int[] change_attribute_value
		{
			get
			{
				return this.change_attribute_value_;
			}
		}

		public int[] award_type
		{
			get
			{
				return this.award_type_;
			}
		}

		public int[] award_id
		{
			get
			{
				return this.award_id_;
			}
		}

		public int[] award_num
		{
			get
			{
				return this.award_num_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.name_ = bs.ReadString();
			this.desc_ = bs.ReadString();
			this.award_desc_ = bs.ReadString();
			this.type_ = bs.ReadInt32();
			this.para_1_ = bs.ReadInt32();
			this.change_attribute_id_ = bs.ReadInt32Array();
			// Unlike the skill content rows, the attribute change values here are read as ints,
			// not floats, so this table's binary layout must store them as 32-bit integers.
			this.change_attribute_value_ = bs.ReadInt32Array();
			// The award type, id and count arrays are read separately, and no length check between
			// them is made here.
			this.award_type_ = bs.ReadInt32Array();
			this.award_id_ = bs.ReadInt32Array();
			this.award_num_ = bs.ReadInt32Array();
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				achievement_start_game_def.Add(this);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// A second record with an id already present is refused with a log line and false;
		/// ReadFromStream does not look at that result.
		/// </summary>
		public static bool Add(achievement_start_game_def rec)
		{
			bool result;
			if (achievement_start_game_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"achievement_start_game_def"
				});
				result = false;
			}
			else
			{
				achievement_start_game_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static achievement_start_game_def Get(int id)
		{
			achievement_start_game_def result;
			if (achievement_start_game_def.ms_table.TryGetValue(id, out result))
			{
				result = achievement_start_game_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"achievement_start_game_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new achievement_start_game_def();
		}

		/// <summary>
		/// The table is public and static, so every instance and caller shares it for the whole
		/// run, and records stay until something removes them.
		/// </summary>
		public static Dictionary<int, achievement_start_game_def> ms_table = new Dictionary<int, achievement_start_game_def>();
	}
}
