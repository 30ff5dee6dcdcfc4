/*
 * Holds one equipment row read from a binary stream, plus the static ms_table of accepted rows
 * keyed by id. ReadFromStream reads the name, then six ints covering slot, quality, stars, icon
 * and the two abrasion values. It then reads the description, the sell price and the attribute
 * arrays, and checks a trailing marker. On a match it registers the row through Add, after which
 * Get returns it by id.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One piece of equipment with its name, slot, quality, stars, icon, durability, text, sell price and the role attributes it adds.
	/// </summary>
	public class equipment_def : CSVRecord
	{
		private string equip_name_;
		private int equip_type_;
		private int equip_quality_;
		private int equip_star_;
		private int equip_res_;
		/// <summary>
		/// abrasion_ and increase_abrasion_ are two independent ints; nothing in this class
		/// combines them.
		/// </summary>
		private int abrasion_;
		private int increase_abrasion_;
		private string equip_desc_;
		private int sell_price_;
		/// <summary>
		/// The attribute ids and values come from separate int and float array reads, and nothing
		/// checks that their lengths agree.
		/// </summary>
		private int[] change_attribute_id_;
		private float[] change_attribute_value_;

		public equipment_def()
		{
		}

		public string equip_name
		{
			get
			{
				return this.equip_name_;
			}
		}

		public int equip_type
		{
			get
			{
				return this.equip_type_;
			}
		}

		public int equip_quality
		{
			get
			{
				return this.equip_quality_;
			}
		}

		public int equip_star
		{
			get
			{
				return this.equip_star_;
			}
		}

		public int equip_res
		{
			get
			{
				return this.equip_res_;
			}
		}

		public int abrasion
		{
			get
			{
				return this.abrasion_;
			}
		}

		public int increase_abrasion
		{
			get
			{
				return this.increase_abrasion_;
			}
		}

		public string equip_desc
		{
			get
			{
				return this.equip_desc_;
			}
		}

		public int sell_price
		{
			get
			{
				return this.sell_price_;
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

		/// <summary>
		/// Six ints are read back to back between the name and the description. Reordering them
		/// swaps values without any failure, so their order must track the stream exactly.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.equip_name_ = bs.ReadString();
			this.equip_type_ = bs.ReadInt32();
			this.equip_quality_ = bs.ReadInt32();
			this.equip_star_ = bs.ReadInt32();
			this.equip_res_ = bs.ReadInt32();
			this.abrasion_ = bs.ReadInt32();
			this.increase_abrasion_ = bs.ReadInt32();
			this.equip_desc_ = bs.ReadString();
			this.sell_price_ = bs.ReadInt32();
			this.change_attribute_id_ = bs.ReadInt32Array();
			this.change_attribute_value_ = bs.ReadFloatArray();
			int num = bs.ReadInt32();
			bool result;
			// Only a trailing 21930 accepts the equipment row, and any other value returns false
			// with nothing added.
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				equipment_def.Add(this);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// A duplicate id, for example 12, logs "same id:12 has existed in equipment_def.csv",
		/// returns false and keeps the first row.
		/// </summary>
		public static bool Add(equipment_def rec)
		{
			bool result;
			if (equipment_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"equipment_def"
				});
				result = false;
			}
			else
			{
				equipment_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// An absent id is logged and returns null, so callers must check the result before use.
		/// </summary>
		public static equipment_def Get(int id)
		{
			equipment_def result;
			if (equipment_def.ms_table.TryGetValue(id, out result))
			{
				result = equipment_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"equipment_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new equipment_def();
		}

		/// <summary>
		/// This static table is shared across all equipment_def instances and written here only by
		/// Add.
		/// </summary>
		public static Dictionary<int, equipment_def> ms_table = new Dictionary<int, equipment_def>();
	}
}
