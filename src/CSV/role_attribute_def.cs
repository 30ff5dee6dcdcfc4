/*
 * Maps attribute ids to their name and tip text in the static ms_table, filled when CSVManager
 * runs ReadFromStream on each row and read back with Get. DefendBuildModule answers ids 1 and 35
 * from building_def's hp and home_attack_vision columns, and all other ids from its attribute
 * lists.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One hero attribute (by attribute id) with its display name and the tip shown for the main attributes.
	/// </summary>
	public class role_attribute_def : CSVRecord
	{
		private string attribute_name_;
		private string main_tips_;

		public role_attribute_def()
		{
		}

		public string attribute_name
		{
			get
			{
				return this.attribute_name_;
			}
		}

		public string main_tips
		{
			get
			{
				return this.main_tips_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.attribute_name_ = bs.ReadString();
			this.main_tips_ = bs.ReadString();
			int num = bs.ReadInt32();
			bool result;
			// Only the trailing value 21930 lets the row into the table.
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				role_attribute_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(role_attribute_def rec)
		{
			bool result;
			if (role_attribute_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"role_attribute_def"
				});
				result = false;
			}
			else
			{
				role_attribute_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Returns the row for an id, or logs and returns null, for instance when an attribute id
		/// used elsewhere has no row here.
		/// </summary>
		public static role_attribute_def Get(int id)
		{
			role_attribute_def result;
			if (role_attribute_def.ms_table.TryGetValue(id, out result))
			{
				result = role_attribute_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"role_attribute_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new role_attribute_def();
		}

		public static Dictionary<int, role_attribute_def> ms_table = new Dictionary<int, role_attribute_def>();
	}
}
