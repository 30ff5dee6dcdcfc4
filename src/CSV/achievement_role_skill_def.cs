/*
 * Loads one talent category row, a name plus an array of skill ids, from a BinaryStream. It
 * registers the row in the static ms_table by id once the trailing marker checks out. Get on this
 * type resolves category ids only; skill_id holds plain ints, and nothing here resolves them into
 * skill records.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One talent skill category tab with its name and the skill ids listed under it.
	/// </summary>
	public class achievement_role_skill_def : CSVRecord
	{
		private string skill_name_;
		private int[] skill_id_;

		public achievement_role_skill_def()
		{
		}

		public string skill_name
		{
			get
			{
				return this.skill_name_;
			}
		}

		public int[] skill_id
		{
			get
			{
				return this.skill_id_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.skill_name_ = bs.ReadString();
			this.skill_id_ = bs.ReadInt32Array();
			int num = bs.ReadInt32();
			bool result;
			// A marker other than 21930 makes the method return false before Add, so the row is
			// consumed from the stream but left out of the table.
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				achievement_role_skill_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(achievement_role_skill_def rec)
		{
			bool result;
			if (achievement_role_skill_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"achievement_role_skill_def"
				});
				result = false;
			}
			else
			{
				achievement_role_skill_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static achievement_role_skill_def Get(int id)
		{
			achievement_role_skill_def result;
			if (achievement_role_skill_def.ms_table.TryGetValue(id, out result))
			{
				result = achievement_role_skill_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"achievement_role_skill_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new achievement_role_skill_def();
		}

		public static Dictionary<int, achievement_role_skill_def> ms_table = new Dictionary<int, achievement_role_skill_def>();
	}
}
