/*
 * Reads one achievement task row from a BinaryStream into private fields, which are exposed
 * through read-only properties, then registers the record in the shared static ms_table under its
 * id. ReadFromStream is called on a fresh instance, such as one from create. It consumes eleven
 * values after the id, plus a trailing marker. Get serves later lookups by id from the same table.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One achievement task with its kind, target parameters, points and reward.
	/// </summary>
	public class achievement_role_function : CSVRecord
	{
		private string achievement_desc_;
		private int achievement_type_;
		private int type_para1_;
		private int type_para2_;
		private int type_para3_;
		private int type_para4_;
		private int achievement_integration_;
		private int[] reward_auxiliary_type_;
		private int[] reward_auxiliary_id_;
		private int[] reward_auxiliary_num_;
		private string reward_auxiliary_desc_;

		public achievement_role_function()
		{
		}

		public string achievement_desc
		{
			get
			{
				return this.achievement_desc_;
			}
		}

		public int achievement_type
		{
			get
			{
				return this.achievement_type_;
			}
		}

		public int type_para1
		{
			get
			{
				return this.type_para1_;
			}
		}

		public int type_para2
		{
			get
			{
				return this.type_para2_;
			}
		}

		public int type_para3
		{
			get
			{
				return this.type_para3_;
			}
		}

		public int type_para4
		{
			get
			{
				return this.type_para4_;
			}
		}

		public int achievement_integration
		{
			get
			{
				return this.achievement_integration_;
			}
		}

		public int[] reward_auxiliary_type
		{
			get
			{
				return this.reward_auxiliary_type_;
			}
		}

		public int[] reward_auxiliary_id
		{
			get
			{
				return this.reward_auxiliary_id_;
			}
		}

		public int[] reward_auxiliary_num
		{
			get
			{
				return this.reward_auxiliary_num_;
			}
		}

		public string reward_auxiliary_desc
		{
			get
			{
				return this.reward_auxiliary_desc_;
			}
		}

		/// <summary>
		/// The read order is the binary layout: inserting, removing or reordering a line shifts
		/// every later field, and the marker comparison is then made against the wrong bytes.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.achievement_desc_ = bs.ReadString();
			this.achievement_type_ = bs.ReadInt32();
			this.type_para1_ = bs.ReadInt32();
			this.type_para2_ = bs.ReadInt32();
			this.type_para3_ = bs.ReadInt32();
			this.type_para4_ = bs.ReadInt32();
			this.achievement_integration_ = bs.ReadInt32();
			// The three reward arrays are read one after another as independent arrays, and no
			// length check ties them together here.
			this.reward_auxiliary_type_ = bs.ReadInt32Array();
			this.reward_auxiliary_id_ = bs.ReadInt32Array();
			this.reward_auxiliary_num_ = bs.ReadInt32Array();
			this.reward_auxiliary_desc_ = bs.ReadString();
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				// The result of Add is not used, so a duplicate id still makes this method return
				// true. The first record for that id stays in the table, and only a log line
				// reports the clash.
				achievement_role_function.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(achievement_role_function rec)
		{
			bool result;
			if (achievement_role_function.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"achievement_role_function"
				});
				result = false;
			}
			else
			{
				achievement_role_function.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static achievement_role_function Get(int id)
		{
			achievement_role_function result;
			// On a miss the error is logged and null is returned, so callers must handle null
			// rather than expect an exception.
			if (achievement_role_function.ms_table.TryGetValue(id, out result))
			{
				result = achievement_role_function.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"achievement_role_function"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new achievement_role_function();
		}

		public static Dictionary<int, achievement_role_function> ms_table = new Dictionary<int, achievement_role_function>();
	}
}
