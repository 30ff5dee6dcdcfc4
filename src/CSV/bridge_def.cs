/*
 * Decodes the bridge row from a BinaryStream: two texts, two float map coordinates, then three
 * repair stages, each given as three int arrays and one int. ReadFromStream consumes the stages
 * strictly in stage 1, 2, 3 order and checks the trailing marker. Only then does it file the
 * record in the static ms_table by id, where Get finds it later or logs and returns null.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// The rope bridge on the world map: name, description, map position and the items and hours of its three repair stages.
	/// </summary>
	public class bridge_def : CSVRecord
	{
		private string bridge_name_;
		private string bridge_desc_;
		private float x_radio_;
		private float y_radio_;
		/// <summary>
		/// Each stage repeats the same shape (type, id and count arrays plus a time value) as
		/// separate fields rather than a nested structure. Changing a stage therefore means editing
		/// its four fields, properties and reads together.
		/// </summary>
		private int[] stage_1_material_type_;
		private int[] stage_1_material_id_;
		private int[] stage_1_material_num_;
		private int stage_1_time_;
		private int[] stage_2_material_type_;
		private int[] stage_2_material_id_;
		private int[] stage_2_material_num_;
		private int stage_2_time_;
		private int[] stage_3_material_type_;
		private int[] stage_3_material_id_;
		private int[] stage_3_material_num_;
		private int stage_3_time_;

		public bridge_def()
		{
		}

		public string bridge_name
		{
			get
			{
				return this.bridge_name_;
			}
		}

		public string bridge_desc
		{
			get
			{
				return this.bridge_desc_;
			}
		}

		public float x_radio
		{
			get
			{
				return this.x_radio_;
			}
		}

		public float y_radio
		{
			get
			{
				return this.y_radio_;
			}
		}

		public int[] stage_1_material_type
		{
			get
			{
				return this.stage_1_material_type_;
			}
		}

		public int[] stage_1_material_id
		{
			get
			{
				return this.stage_1_material_id_;
			}
		}

		public int[] stage_1_material_num
		{
			get
			{
				return this.stage_1_material_num_;
			}
		}

		public int stage_1_time
		{
			get
			{
				return this.stage_1_time_;
			}
		}

		public int[] stage_2_material_type
		{
			get
			{
				return this.stage_2_material_type_;
			}
		}

		public int[] stage_2_material_id
		{
			get
			{
				return this.stage_2_material_id_;
			}
		}

		public int[] stage_2_material_num
		{
			get
			{
				return this.stage_2_material_num_;
			}
		}

		public int stage_2_time
		{
			get
			{
				return this.stage_2_time_;
			}
		}

		public int[] stage_3_material_type
		{
			get
			{
				return this.stage_3_material_type_;
			}
		}

		public int[] stage_3_material_id
		{
			get
			{
				return this.stage_3_material_id_;
			}
		}

		public int[] stage_3_material_num
		{
			get
			{
				return this.stage_3_material_num_;
			}
		}

		public int stage_3_time
		{
			get
			{
				return this.stage_3_time_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.bridge_name_ = bs.ReadString();
			this.bridge_desc_ = bs.ReadString();
			this.x_radio_ = bs.ReadFloat();
			this.y_radio_ = bs.ReadFloat();
			// Within a stage the order is type, id, count, then time. The arrays are read
			// independently, and their lengths are not compared here.
			this.stage_1_material_type_ = bs.ReadInt32Array();
			this.stage_1_material_id_ = bs.ReadInt32Array();
			this.stage_1_material_num_ = bs.ReadInt32Array();
			this.stage_1_time_ = bs.ReadInt32();
			this.stage_2_material_type_ = bs.ReadInt32Array();
			this.stage_2_material_id_ = bs.ReadInt32Array();
			this.stage_2_material_num_ = bs.ReadInt32Array();
			this.stage_2_time_ = bs.ReadInt32();
			this.stage_3_material_type_ = bs.ReadInt32Array();
			this.stage_3_material_id_ = bs.ReadInt32Array();
			this.stage_3_material_num_ = bs.ReadInt32Array();
			this.stage_3_time_ = bs.ReadInt32();
			int num = bs.ReadInt32();
			bool result;
			// A mismatched marker returns false and leaves the bridge unregistered, even though
			// all sixteen fields have been read.
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				bridge_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(bridge_def rec)
		{
			bool result;
			// When the id is already in the table, the new record is dropped, the clash is logged
			// with the table name, and false is returned.
			if (bridge_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"bridge_def"
				});
				result = false;
			}
			else
			{
				bridge_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static bridge_def Get(int id)
		{
			bridge_def result;
			if (bridge_def.ms_table.TryGetValue(id, out result))
			{
				result = bridge_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"bridge_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			// Returns a fresh record typed as CSVRecord, so it can be filled through the base
			// type's ReadFromStream.
			return new bridge_def();
		}

		public static Dictionary<int, bridge_def> ms_table = new Dictionary<int, bridge_def>();
	}
}
