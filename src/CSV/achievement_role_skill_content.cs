/*
 * Turns one talent skill row from a BinaryStream into a record and files it in the static ms_table
 * keyed by id. A loader makes an instance through create and calls ReadFromStream. The record
 * joins the table only when the row ends with the expected marker. Get then returns it by id, or
 * logs and yields null.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One talent skill with its texts, the talent points it costs and the attribute changes it grants.
	/// </summary>
	public class achievement_role_skill_content : CSVRecord
	{
		private string skill_name_;
		private string skill_desc_;
		private int skill_study_point_;
		private int[] change_attribute_id_;
		private float[] change_attribute_value_;

		public achievement_role_skill_content()
		{
		}

		public string skill_name
		{
			get
			{
				return this.skill_name_;
			}
		}

		public string skill_desc
		{
			get
			{
				return this.skill_desc_;
			}
		}

		public int skill_study_point
		{
			get
			{
				return this.skill_study_point_;
			}
		}

		public int[] change_attribute_id
		{
			get
			{
				return this.change_attribute_id_;
			}
		}

		public float[] change_attribute_value
		{
			get
			{
				return this.change_attribute_value_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.skill_name_ = bs.ReadString();
			this.skill_desc_ = bs.ReadString();
			this.skill_study_point_ = bs.ReadInt32();
			this.change_attribute_id_ = bs.ReadInt32Array();
			// Attribute ids come as an int array but their values as a float array, so the two
			// must be read with these different readers, in this order.
			this.change_attribute_value_ = bs.ReadFloatArray();
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				achievement_role_skill_content.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(achievement_role_skill_content rec)
		{
			bool result;
			// A repeated id is rejected with a logged error and the earlier record is kept,
			// because Add never overwrites an entry.
			if (achievement_role_skill_content.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"achievement_role_skill_content"
				});
				result = false;
			}
			else
			{
				achievement_role_skill_content.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static achievement_role_skill_content Get(int id)
		{
			achievement_role_skill_content result;
			if (achievement_role_skill_content.ms_table.TryGetValue(id, out result))
			{
				result = achievement_role_skill_content.ms_table[id];
			}
			else
			{
				// The message names this table, so a missing id can be traced to the table that
				// lacked it; null is returned after logging.
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"achievement_role_skill_content"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new achievement_role_skill_content();
		}

		public static Dictionary<int, achievement_role_skill_content> ms_table = new Dictionary<int, achievement_role_skill_content>();
	}
}
