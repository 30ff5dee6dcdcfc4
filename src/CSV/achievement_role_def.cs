/*
 * Decodes one achievement stage row from a BinaryStream and keeps it in a static table keyed by
 * id. ReadFromStream reads the fields in a fixed order, checks a trailing marker and only then
 * calls Add. Add refuses a repeated id and logs an error. Get is the lookup side: it logs and
 * returns null when an id is absent. create is a factory that yields an empty record for a loader
 * to fill.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One achievement stage with its name, the chapter that opens it and the tasks it holds.
	/// </summary>
	public class achievement_role_def : CSVRecord
	{
		private string stage_name_;
		private int open_chapter_;
		private int[] include_function_id_;

		public achievement_role_def()
		{
		}

		public string stage_name
		{
			get
			{
				return this.stage_name_;
			}
		}

		public int open_chapter
		{
			get
			{
				return this.open_chapter_;
			}
		}

		public int[] include_function_id
		{
			get
			{
				return this.include_function_id_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.stage_name_ = bs.ReadString();
			this.open_chapter_ = bs.ReadInt32();
			this.include_function_id_ = bs.ReadInt32Array();
			int num = bs.ReadInt32();
			bool result;
			// If the trailing value is not 21930, the method returns false and the record never
			// reaches the table, although its fields have already been filled.
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				achievement_role_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(achievement_role_def rec)
		{
			bool result;
			if (achievement_role_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"achievement_role_def"
				});
				result = false;
			}
			else
			{
				achievement_role_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static achievement_role_def Get(int id)
		{
			achievement_role_def result;
			if (achievement_role_def.ms_table.TryGetValue(id, out result))
			{
				result = achievement_role_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"achievement_role_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new achievement_role_def();
		}

		public static Dictionary<int, achievement_role_def> ms_table = new Dictionary<int, achievement_role_def>();
	}
}
