/*
 * Holds one digital console row, with two float position values and three type/id pairs, plus the
 * static ms_table keyed by id. ReadFromStream reads the id, then both floats, then the three pairs
 * in slot order. It accepts the row when the trailing marker matches, after which Add stores it
 * and Get serves it by id.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// The digital console on the world map: its map position and the three items that power its slots.
	/// </summary>
	public class digital_operator_def : CSVRecord
	{
		/// <summary>
		/// x_radio_ and y_radio_ are the only floats in the row, read in that order right after the
		/// id.
		/// </summary>
		private float x_radio_;
		private float y_radio_;
		/// <summary>
		/// Each slot is stored as its own pair of ints rather than as arrays. The row therefore
		/// always has exactly three slots, and adding a fourth means changing the fields, the
		/// properties and ReadFromStream together.
		/// </summary>
		private int position_1_material_type_;
		private int position_1_material_id_;
		private int position_2_material_type_;
		private int position_2_material_id_;
		private int position_3_material_type_;
		private int position_3_material_id_;

		public digital_operator_def()
		{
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

		/// <summary>
		/// The reads follow slot order 1, 2, 3, and within each slot type comes before id. Swapping
		/// any pair silently exchanges values instead of failing, because every one of these six
		/// reads is an int.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.x_radio_ = bs.ReadFloat();
			this.y_radio_ = bs.ReadFloat();
			this.position_1_material_type_ = bs.ReadInt32();
			this.position_1_material_id_ = bs.ReadInt32();
			this.position_2_material_type_ = bs.ReadInt32();
			this.position_2_material_id_ = bs.ReadInt32();
			this.position_3_material_type_ = bs.ReadInt32();
			this.position_3_material_id_ = bs.ReadInt32();
			int num = bs.ReadInt32();
			bool result;
			// A trailing int other than 21930 returns false without adding the row.
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				digital_operator_def.Add(this);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// A duplicate id is logged as "same id:{id} has existed in digital_operator_def.csv" and
		/// returns false, so only the first row with that id is kept.
		/// </summary>
		public static bool Add(digital_operator_def rec)
		{
			bool result;
			if (digital_operator_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"digital_operator_def"
				});
				result = false;
			}
			else
			{
				digital_operator_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Returns null after logging when the id is absent.
		/// </summary>
		public static digital_operator_def Get(int id)
		{
			digital_operator_def result;
			if (digital_operator_def.ms_table.TryGetValue(id, out result))
			{
				result = digital_operator_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"digital_operator_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new digital_operator_def();
		}

		/// <summary>
		/// This static table is shared by every instance and written only by Add here.
		/// </summary>
		public static Dictionary<int, digital_operator_def> ms_table = new Dictionary<int, digital_operator_def>();
	}
}
