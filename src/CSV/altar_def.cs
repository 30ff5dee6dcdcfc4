/*
 * Decodes the altar row from a BinaryStream in this order: the name, two float map coordinates,
 * five fixed slots (each a type and an id), then two int arrays of count bounds. The row is
 * registered in the static ms_table by id only if the trailing marker matches. Get retrieves it
 * later, logging and returning null when the id is missing.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// The altar on the world map: its name, map position and the five sacrifice items and the bounds of their counts, picked per game into the save.
	/// </summary>
	public class altar_def : CSVRecord
	{
		private string name_;
		/// <summary>
		/// Read as a float straight after the name; together with y_radio_ it is stored unchanged,
		/// with no range check here.
		/// </summary>
		private float x_radio_;
		private float y_radio_;
		private int position_1_material_type_;
		private int position_1_material_id_;
		private int position_2_material_type_;
		private int position_2_material_id_;
		private int position_3_material_type_;
		private int position_3_material_id_;
		private int position_4_material_type_;
		private int position_4_material_id_;
		private int position_5_material_type_;
		private int position_5_material_id_;
		private int[] material_num_min_;
		private int[] material_num_max_;

		public altar_def()
		{
		}

		public string name
		{
			get
			{
				return this.name_;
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

		public int position_1_material_type
		{
			get
			{
				return this.position_1_material_type_;
			}
		}

		public int position_1_material_id
		{
			get
			{
				return this.position_1_material_id_;
			}
		}

		public int position_2_material_type
		{
			get
			{
				return this.position_2_material_type_;
			}
		}

		public int position_2_material_id
		{
			get
			{
				return this.position_2_material_id_;
			}
		}

		public int position_3_material_type
		{
			get
			{
				return this.position_3_material_type_;
			}
		}

		public int position_3_material_id
		{
			get
			{
				return this.position_3_material_id_;
			}
		}

		public int position_4_material_type
		{
			get
			{
				return this.position_4_material_type_;
			}
		}

		public int position_4_material_id
		{
			get
			{
				return this.position_4_material_id_;
			}
		}

		public int position_5_material_type
		{
			get
			{
				return this.position_5_material_type_;
			}
		}

		public int position_5_material_id
		{
			get
			{
				return this.position_5_material_id_;
			}
		}

		public int[] material_num_min
		{
			get
			{
				return this.material_num_min_;
			}
		}

		public int[] material_num_max
		{
			get
			{
				return this.material_num_max_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.name_ = bs.ReadString();
			this.x_radio_ = bs.ReadFloat();
			this.y_radio_ = bs.ReadFloat();
			// The five slots are flat pairs of type then id, read in slot order. Changing the slot
			// count means changing the fields, the properties and this read sequence together.
			this.position_1_material_type_ = bs.ReadInt32();
			this.position_1_material_id_ = bs.ReadInt32();
			this.position_2_material_type_ = bs.ReadInt32();
			this.position_2_material_id_ = bs.ReadInt32();
			this.position_3_material_type_ = bs.ReadInt32();
			this.position_3_material_id_ = bs.ReadInt32();
			this.position_4_material_type_ = bs.ReadInt32();
			this.position_4_material_id_ = bs.ReadInt32();
			this.position_5_material_type_ = bs.ReadInt32();
			this.position_5_material_id_ = bs.ReadInt32();
			// The min and max count arrays are separate reads. Nothing here checks that they have
			// five entries or that each min is at most its max.
			this.material_num_min_ = bs.ReadInt32Array();
			this.material_num_max_ = bs.ReadInt32Array();
			int num = bs.ReadInt32();
			bool result;
			// On a marker mismatch the method returns false without registering, though every
			// field above has already been consumed from the stream.
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				altar_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(altar_def rec)
		{
			bool result;
			// A duplicate id is logged with the table name and false is returned; the record
			// already in the table stays.
			if (altar_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"altar_def"
				});
				result = false;
			}
			else
			{
				altar_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static altar_def Get(int id)
		{
			altar_def result;
			if (altar_def.ms_table.TryGetValue(id, out result))
			{
				result = altar_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"altar_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			// Gives the loader a blank altar_def typed as CSVRecord, which is then filled through
			// the overridden ReadFromStream.
			return new altar_def();
		}

		public static Dictionary<int, altar_def> ms_table = new Dictionary<int, altar_def>();
	}
}
