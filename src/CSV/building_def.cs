/*
 * Holds one defence-building row read from a binary stream, plus a static table of every accepted
 * row keyed by id. ReadFromStream fills the fields in stream order and checks a trailing marker.
 * If the marker matches, it registers the row through Add into ms_table, and Get then serves
 * lookups by id. No field is assigned anywhere except in ReadFromStream, because the properties
 * only have getters.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One home defence building (wall, tower, turret or trap) with its size, durability, attack, role attributes and repair costs.
	/// </summary>
	public class building_def : CSVRecord
	{
		private string building_name_;
		private string function_desc_;
		private int building_type_;
		private int res_id_;
		private int home_is_disp_;
		private int hp_;
		private int home_attack_type_;
		private int home_attack_vision_;
		private int operation_scope_x_;
		private int operation_scope_y_;
		private int repair_to_gold_;
		private int destroy_to_gold_;
		/// <summary>
		/// attribute_id_ and attribute_value_ are read as two separate arrays, and nothing here
		/// checks that their lengths match, so any code that pairs them by index must check that
		/// itself.
		/// </summary>
		private int[] attribute_id_;
		private float[] attribute_value_;

		public building_def()
		{
		}

		public string building_name
		{
			get
			{
				return this.building_name_;
			}
		}

		public string function_desc
		{
			get
			{
				return this.function_desc_;
			}
		}

		public int building_type
		{
			get
			{
				return this.building_type_;
			}
		}

		public int res_id
		{
			get
			{
				return this.res_id_;
			}
		}

		public int home_is_disp
		{
			get
			{
				return this.home_is_disp_;
			}
		}

		public int hp
		{
			get
			{
				return this.hp_;
			}
		}

		public int home_attack_type
		{
			get
			{
				return this.home_attack_type_;
			}
		}

		public int home_attack_vision
		{
			get
			{
				return this.home_attack_vision_;
			}
		}

		public int operation_scope_x
		{
			get
			{
				return this.operation_scope_x_;
			}
		}

		public int operation_scope_y
		{
			get
			{
				return this.operation_scope_y_;
			}
		}

		public int repair_to_gold
		{
			get
			{
				return this.repair_to_gold_;
			}
		}

		public int destroy_to_gold
		{
			get
			{
				return this.destroy_to_gold_;
			}
		}

		public int[] attribute_id
		{
			get
			{
				return this.attribute_id_;
			}
		}

		public float[] attribute_value
		{
			get
			{
				return this.attribute_value_;
			}
		}

		/// <summary>
		/// Reads each value in a fixed order that must match the stream's layout. Adding, removing
		/// or reordering a read shifts every later field, and the marker check then reads a
		/// different int.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.building_name_ = bs.ReadString();
			this.function_desc_ = bs.ReadString();
			this.building_type_ = bs.ReadInt32();
			this.res_id_ = bs.ReadInt32();
			this.home_is_disp_ = bs.ReadInt32();
			this.hp_ = bs.ReadInt32();
			this.home_attack_type_ = bs.ReadInt32();
			this.home_attack_vision_ = bs.ReadInt32();
			this.operation_scope_x_ = bs.ReadInt32();
			this.operation_scope_y_ = bs.ReadInt32();
			this.repair_to_gold_ = bs.ReadInt32();
			this.destroy_to_gold_ = bs.ReadInt32();
			this.attribute_id_ = bs.ReadInt32Array();
			this.attribute_value_ = bs.ReadFloatArray();
			int num = bs.ReadInt32();
			bool result;
			// Only a trailing int of 21930 accepts the row, in which case it is added and true is
			// returned. Any other value returns false and leaves the row out of ms_table.
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				// If the id is already present, Add logs it and keeps the earlier row.
				building_def.Add(this);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Refuses an id that is already in the table. For example, adding a second row with id 3
		/// logs "same id:3 has existed in building_def.csv", returns false and keeps the first row.
		/// </summary>
		public static bool Add(building_def rec)
		{
			bool result;
			if (building_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"building_def"
				});
				result = false;
			}
			else
			{
				building_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Returns the row for id, or logs and returns null when there is none. For example, Get(7)
		/// with no row 7 logs "no id:7 in building_def.csv", so callers must handle null.
		/// </summary>
		public static building_def Get(int id)
		{
			building_def result;
			if (building_def.ms_table.TryGetValue(id, out result))
			{
				result = building_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"building_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new building_def();
		}

		/// <summary>
		/// This table is static, so it is shared by all building_def instances, and Add is the only
		/// writer shown here.
		/// </summary>
		public static Dictionary<int, building_def> ms_table = new Dictionary<int, building_def>();
	}
}
