/*
 * Loads wild race rows from a binary stream into a static table keyed by id. Each row goes through
 * a fixed read, a marker check, Add and later Get. Besides scalars, a row holds two float arrays
 * and two int arrays, read where they fall among the other fields.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One wild race with its size limit, growth and death rates per season, respawn and food-chain texts.
	/// </summary>
	public class monster_grow : CSVRecord
	{
		private string monster_name_;
		private int max_unit_num_;
		private int monster_grow_name_color_;
		private float monster_team_pic_para_;
		private float breed_probability_;
		/// <summary>
		/// Array getters hand out the stored array itself, so a caller that changes an element
		/// changes the shared row for every later reader.
		/// </summary>
		private float[] breed_season_para_;
		private float die_probability_;
		private float[] die_season_para_;
		private int renew_;
		private int reborn_cost_diamond_;
		private string drop_desc_;
		private string kill_target_;
		private string be_kill_target_;
		private int[] model_position_x_;
		private int[] model_position_y_;

		public monster_grow()
		{
		}

		public string monster_name
		{
			get
			{
				return this.monster_name_;
			}
		}

		public int max_unit_num
		{
			get
			{
				return this.max_unit_num_;
			}
		}

		public int monster_grow_name_color
		{
			get
			{
				return this.monster_grow_name_color_;
			}
		}

		public float monster_team_pic_para
		{
			get
			{
				return this.monster_team_pic_para_;
			}
		}

		public float breed_probability
		{
			get
			{
				return this.breed_probability_;
			}
		}

		public float[] breed_season_para
		{
			get
			{
				return this.breed_season_para_;
			}
		}

		public float die_probability
		{
			get
			{
				return this.die_probability_;
			}
		}

		public float[] die_season_para
		{
			get
			{
				return this.die_season_para_;
			}
		}

		public int renew
		{
			get
			{
				return this.renew_;
			}
		}

		public int reborn_cost_diamond
		{
			get
			{
				return this.reborn_cost_diamond_;
			}
		}

		public string drop_desc
		{
			get
			{
				return this.drop_desc_;
			}
		}

		public string kill_target
		{
			get
			{
				return this.kill_target_;
			}
		}

		public string be_kill_target
		{
			get
			{
				return this.be_kill_target_;
			}
		}

		public int[] model_position_x
		{
			get
			{
				return this.model_position_x_;
			}
		}

		public int[] model_position_y
		{
			get
			{
				return this.model_position_y_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.monster_name_ = bs.ReadString();
			this.max_unit_num_ = bs.ReadInt32();
			this.monster_grow_name_color_ = bs.ReadInt32();
			this.monster_team_pic_para_ = bs.ReadFloat();
			this.breed_probability_ = bs.ReadFloat();
			// Each array read takes a variable amount of the stream, so the order of scalars and
			// arrays here must match the writer exactly.
			this.breed_season_para_ = bs.ReadFloatArray();
			this.die_probability_ = bs.ReadFloat();
			this.die_season_para_ = bs.ReadFloatArray();
			this.renew_ = bs.ReadInt32();
			this.reborn_cost_diamond_ = bs.ReadInt32();
			this.drop_desc_ = bs.ReadString();
			this.kill_target_ = bs.ReadString();
			this.be_kill_target_ = bs.ReadString();
			this.model_position_x_ = bs.ReadInt32Array();
			this.model_position_y_ = bs.ReadInt32Array();
			// Only the value 21930 lets the row be added; otherwise the method returns false and
			// the row is dropped.
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				// The result of Add is ignored here, so a duplicate id still yields true.
				monster_grow.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(monster_grow rec)
		{
			bool result;
			// A second row with an existing id is logged with the table name monster_grow and
			// discarded, while the first stays.
			if (monster_grow.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"monster_grow"
				});
				result = false;
			}
			else
			{
				monster_grow.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static monster_grow Get(int id)
		{
			monster_grow result;
			// A missing id logs an error and gives null rather than throwing, so callers must test
			// the result.
			if (monster_grow.ms_table.TryGetValue(id, out result))
			{
				result = monster_grow.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"monster_grow"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new monster_grow();
		}

		/// <summary>
		/// Shared static table whose entries are only ever added through Add, never replaced or
		/// removed here.
		/// </summary>
		public static Dictionary<int, monster_grow> ms_table = new Dictionary<int, monster_grow>();
	}
}
