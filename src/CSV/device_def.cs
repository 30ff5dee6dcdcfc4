/*
 * Holds one function-building level read from a binary stream, plus the static ms_table of
 * accepted levels keyed by id. ReadFromStream reads names, type and display values, upgrade and
 * repair costs, grid positions and an hp bar offset in a fixed order. It then checks the trailing
 * marker and registers the row through Add, after which Get looks rows up by id. Each upgrade or
 * repair cost is spread over three separate arrays of material type, id and count.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One level of a home function building: names, type, build tree place, durability, upgrade and repair costs, and its cells on the home grid.
	/// </summary>
	public class device_def : CSVRecord
	{
		private string device_name_;
		private string device_desc_;
		private int device_type_;
		private int res_id_;
		/// <summary>
		/// disp_type_ and its two parameters are read as three plain ints; nothing in this class
		/// interprets them.
		/// </summary>
		private int disp_type_;
		private int disp_type_para1_;
		private int disp_type_para2_;
		private int base_abrasion_;
		private float device_para_;
		private int upgrade_device_id_;
		private int upgrade_time_;
		/// <summary>
		/// The three upgrade_material arrays are separate reads, and nothing here checks that their
		/// lengths agree. Code that pairs entry i of type, id and count must guard against
		/// mismatched lengths.
		/// </summary>
		private int[] upgrade_material_type_;
		private int[] upgrade_material_id_;
		private int[] upgrade_material_num_;
		private int repair_time_;
		/// <summary>
		/// The repair_material arrays follow the same rule as the upgrade arrays: they are separate
		/// reads with no length check between them.
		/// </summary>
		private int[] repair_material_type_;
		private int[] repair_material_id_;
		private int[] repair_material_num_;
		/// <summary>
		/// These four position ints and the two animal_attack_position ints are read as raw
		/// numbers, and no range or unit is enforced here.
		/// </summary>
		private int device_position_x_;
		private int device_position_y_;
		private int device_position_cover_x_;
		private int device_position_cover_y_;
		private float hp_bar_y_;
		private int animal_attack_position_x_;
		private int animal_attack_position_y_;

		public device_def()
		{
		}

		public string device_name
		{
			get
			{
				return this.device_name_;
			}
		}

		public string device_desc
		{
			get
			{
				return this.device_desc_;
			}
		}

		public int device_type
		{
			get
			{
				return this.device_type_;
			}
		}

		public int res_id
		{
			get
			{
				return this.res_id_;
			}
		}

		public int disp_type
		{
			get
			{
				return this.disp_type_;
			}
		}

		public int disp_type_para1
		{
			get
			{
				return this.disp_type_para1_;
			}
		}

		public int disp_type_para2
		{
			get
			{
				return this.disp_type_para2_;
			}
		}

		public int base_abrasion
		{
			get
			{
				return this.base_abrasion_;
			}
		}

		public float device_para
		{
			get
			{
				return this.device_para_;
			}
		}

		public int upgrade_device_id
		{
			get
			{
				return this.upgrade_device_id_;
			}
		}

		public int upgrade_time
		{
			get
			{
				return this.upgrade_time_;
			}
		}

		public int[] upgrade_material_type
		{
			get
			{
				return this.upgrade_material_type_;
			}
		}

		public int[] upgrade_material_id
		{
			get
			{
				return this.upgrade_material_id_;
			}
		}

		public int[] upgrade_material_num
		{
			get
			{
				return this.upgrade_material_num_;
			}
		}

		public int repair_time
		{
			get
			{
				return this.repair_time_;
			}
		}

		public int[] repair_material_type
		{
			get
			{
				return this.repair_material_type_;
			}
		}

		public int[] repair_material_id
		{
			get
			{
				return this.repair_material_id_;
			}
		}

		public int[] repair_material_num
		{
			get
			{
				return this.repair_material_num_;
			}
		}

		public int device_position_x
		{
			get
			{
				return this.device_position_x_;
			}
		}

		public int device_position_y
		{
			get
			{
				return this.device_position_y_;
			}
		}

		public int device_position_cover_x
		{
			get
			{
				return this.device_position_cover_x_;
			}
		}

		public int device_position_cover_y
		{
			get
			{
				return this.device_position_cover_y_;
			}
		}

		public float hp_bar_y
		{
			get
			{
				return this.hp_bar_y_;
			}
		}

		public int animal_attack_position_x
		{
			get
			{
				return this.animal_attack_position_x_;
			}
		}

		public int animal_attack_position_y
		{
			get
			{
				return this.animal_attack_position_y_;
			}
		}

		/// <summary>
		/// Each read must match the writer's type and order at that place. device_para and hp_bar_y
		/// are read as floats, the arrays as int arrays and the rest as ints or strings. A single
		/// mismatch misaligns every later field and the marker.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.device_name_ = bs.ReadString();
			this.device_desc_ = bs.ReadString();
			this.device_type_ = bs.ReadInt32();
			this.res_id_ = bs.ReadInt32();
			this.disp_type_ = bs.ReadInt32();
			this.disp_type_para1_ = bs.ReadInt32();
			this.disp_type_para2_ = bs.ReadInt32();
			this.base_abrasion_ = bs.ReadInt32();
			this.device_para_ = bs.ReadFloat();
			this.upgrade_device_id_ = bs.ReadInt32();
			this.upgrade_time_ = bs.ReadInt32();
			this.upgrade_material_type_ = bs.ReadInt32Array();
			this.upgrade_material_id_ = bs.ReadInt32Array();
			this.upgrade_material_num_ = bs.ReadInt32Array();
			this.repair_time_ = bs.ReadInt32();
			this.repair_material_type_ = bs.ReadInt32Array();
			this.repair_material_id_ = bs.ReadInt32Array();
			this.repair_material_num_ = bs.ReadInt32Array();
			this.device_position_x_ = bs.ReadInt32();
			this.device_position_y_ = bs.ReadInt32();
			this.device_position_cover_x_ = bs.ReadInt32();
			this.device_position_cover_y_ = bs.ReadInt32();
			this.hp_bar_y_ = bs.ReadFloat();
			this.animal_attack_position_x_ = bs.ReadInt32();
			this.animal_attack_position_y_ = bs.ReadInt32();
			int num = bs.ReadInt32();
			bool result;
			// The row is accepted only when the int after the last field equals 21930. On any
			// other value the method returns false and the level never reaches ms_table.
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				// If the id is already taken, Add logs it and the level already in the table
				// stays.
				device_def.Add(this);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Keys by rec.id. A second level with the same id, say 2, logs "same id:2 has existed in
		/// device_def.csv", returns false and is dropped.
		/// </summary>
		public static bool Add(device_def rec)
		{
			bool result;
			if (device_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"device_def"
				});
				result = false;
			}
			else
			{
				device_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Returns null after logging when the id is absent, so a caller following
		/// upgrade_device_id to Get must handle null.
		/// </summary>
		public static device_def Get(int id)
		{
			device_def result;
			if (device_def.ms_table.TryGetValue(id, out result))
			{
				result = device_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"device_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new device_def();
		}

		/// <summary>
		/// This static table is shared across all instances and is filled only through Add here.
		/// </summary>
		public static Dictionary<int, device_def> ms_table = new Dictionary<int, device_def>();
	}
}
