/*
 * Holds one stone_table_def row: a name and description, a linked Int32 id, three positions, a
 * radius and a middle point as floats, lock and resource ids, two float ratios and a drop id.
 * ReadFromStream reads these from a BinaryStream in declaration order and accepts the row only if
 * the following Int32 equals 21930. Accepted rows go through Add into the static ms_table keyed by
 * id, which Get searches. create yields the blank instance that is filled before registration.
 */
using System.Collections.Generic;

namespace CSV
{
	public class stone_table_def : CSVRecord
	{
		private string name_;
		private string desc_;
		private int equip_necklace_id_;
		/// <summary>
		/// The three positions are read as x then y for positions 1, 2 and 3, followed by
		/// position_r and then the middle x and y, all as floats.
		/// </summary>
		private float position_1_x_;
		private float position_1_y_;
		private float position_2_x_;
		private float position_2_y_;
		private float position_3_x_;
		private float position_3_y_;
		private float position_r_;
		private float position_middle_x_;
		private float position_middle_y_;
		/// <summary>
		/// The four lock fields are Int32 columns read in a block between the float positions and
		/// the float ratios.
		/// </summary>
		private int lock_not_res_id_;
		private int lock_is_res_id_;
		private int lock_material_type_;
		private int lock_material_id_;
		/// <summary>
		/// The two ratios are floats and must stay ReadFloat calls, since they sit between Int32
		/// columns in the layout.
		/// </summary>
		private float stone_table_ratio_x_;
		private float stone_table_ratio_y_;
		private int stone_table_res_id_;
		private int stone_table_drop_id_;

		public stone_table_def()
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

		public int equip_necklace_id
		{
			get
			{
				return this.equip_necklace_id_;
			}
		}

		public float position_1_x
		{
			get
			{
				return this.position_1_x_;
			}
		}

		public float position_1_y
		{
			get
			{
				return this.position_1_y_;
			}
		}

		public float position_2_x
		{
			get
			{
				return this.position_2_x_;
			}
		}

		public float position_2_y
		{
			get
			{
				return this.position_2_y_;
			}
		}

		public float position_3_x
		{
			get
			{
				return this.position_3_x_;
			}
		}

		public float position_3_y
		{
			get
			{
				return this.position_3_y_;
			}
		}

		public float position_r
		{
			get
			{
				return this.position_r_;
			}
		}

		public float position_middle_x
		{
			get
			{
				return this.position_middle_x_;
			}
		}

		public float position_middle_y
		{
			get
			{
				return this.position_middle_y_;
			}
		}

		public int lock_not_res_id
		{
			get
			{
				return this.lock_not_res_id_;
			}
		}

		public int lock_is_res_id
		{
			get
			{
				return this.lock_is_res_id_;
			}
		}

		public int lock_material_type
		{
			get
			{
				return this.lock_material_type_;
			}
		}

		public int lock_material_id
		{
			get
			{
				return this.lock_material_id_;
			}
		}

		public float stone_table_ratio_x
		{
			get
			{
				return this.stone_table_ratio_x_;
			}
		}

		public float stone_table_ratio_y
		{
			get
			{
				return this.stone_table_ratio_y_;
			}
		}

		public int stone_table_res_id
		{
			get
			{
				return this.stone_table_res_id_;
			}
		}

		public int stone_table_drop_id
		{
			get
			{
				return this.stone_table_drop_id_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			// Every read consumes the next value in order, so this sequence has to match the row
			// layout exactly; an added, missing or mistyped read shifts all columns after it.
			this.id_ = bs.ReadInt32();
			this.name_ = bs.ReadString();
			this.desc_ = bs.ReadString();
			this.equip_necklace_id_ = bs.ReadInt32();
			this.position_1_x_ = bs.ReadFloat();
			this.position_1_y_ = bs.ReadFloat();
			this.position_2_x_ = bs.ReadFloat();
			this.position_2_y_ = bs.ReadFloat();
			this.position_3_x_ = bs.ReadFloat();
			this.position_3_y_ = bs.ReadFloat();
			this.position_r_ = bs.ReadFloat();
			this.position_middle_x_ = bs.ReadFloat();
			this.position_middle_y_ = bs.ReadFloat();
			this.lock_not_res_id_ = bs.ReadInt32();
			this.lock_is_res_id_ = bs.ReadInt32();
			this.lock_material_type_ = bs.ReadInt32();
			this.lock_material_id_ = bs.ReadInt32();
			this.stone_table_ratio_x_ = bs.ReadFloat();
			this.stone_table_ratio_y_ = bs.ReadFloat();
			this.stone_table_res_id_ = bs.ReadInt32();
			this.stone_table_drop_id_ = bs.ReadInt32();
			// Only a trailing Int32 of 21930 lets the row in; any other value returns false and
			// the filled instance is discarded.
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				// A duplicate id is rejected inside Add, but this method still returns true
				// because Add's result is not used.
				stone_table_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(stone_table_def rec)
		{
			bool result;
			// The first row for an id stays; a later one with id 6, for example, logs "same id:6
			// has existed in stone_table_def.csv" and is not stored.
			if (stone_table_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"stone_table_def"
				});
				result = false;
			}
			else
			{
				stone_table_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// A missing id, say 8, logs "no id:8 in stone_table_def.csv" and returns null, so callers
		/// must check before use.
		/// </summary>
		public static stone_table_def Get(int id)
		{
			stone_table_def result;
			if (stone_table_def.ms_table.TryGetValue(id, out result))
			{
				result = stone_table_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"stone_table_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new stone_table_def();
		}

		/// <summary>
		/// One shared table per process; Add is the only code here that adds entries, and none are
		/// removed here.
		/// </summary>
		public static Dictionary<int, stone_table_def> ms_table = new Dictionary<int, stone_table_def>();
	}
}
