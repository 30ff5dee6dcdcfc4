/*
 * Holds one food row read from a binary stream, plus the static ms_table of accepted rows keyed by
 * id. ReadFromStream reads the icon id, texts, quick-use list, sell price and attribute changes in
 * the same layout that drug_def uses, then checks a trailing marker. On a match it registers the
 * row through Add, after which Get returns it by id.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One food item: its name, icon, texts, sell price, the role attributes eating it changes and which quick-use lists (health, vigor, satiety) offer it.
	/// </summary>
	public class food_def : CSVRecord
	{
		private int res_id_;
		private string food_function_desc_;
		/// <summary>
		/// This is an array, so one food can appear in several quick-use lists.
		/// </summary>
		private int[] quick_use_type_;
		private string food_name_;
		private string food_desc_;
		private int sell_price_;
		/// <summary>
		/// The attribute ids and values are read as separate int and float arrays, and their
		/// lengths are not compared.
		/// </summary>
		private int[] change_attribute_id_;
		private float[] change_attribute_value_;

		public food_def()
		{
		}

		public int res_id
		{
			get
			{
				return this.res_id_;
			}
		}

		public string food_function_desc
		{
			get
			{
				return this.food_function_desc_;
			}
		}

		public int[] quick_use_type
		{
			get
			{
				return this.quick_use_type_;
			}
		}

		public string food_name
		{
			get
			{
				return this.food_name_;
			}
		}

		public string food_desc
		{
			get
			{
				return this.food_desc_;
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
		/// The stream order is res_id, function text, quick_use_type, name, description, price,
		/// then the attribute arrays. Changing this order shifts every later field, and the marker
		/// check then reads the wrong int.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.res_id_ = bs.ReadInt32();
			this.food_function_desc_ = bs.ReadString();
			this.quick_use_type_ = bs.ReadInt32Array();
			this.food_name_ = bs.ReadString();
			this.food_desc_ = bs.ReadString();
			this.sell_price_ = bs.ReadInt32();
			this.change_attribute_id_ = bs.ReadInt32Array();
			this.change_attribute_value_ = bs.ReadFloatArray();
			int num = bs.ReadInt32();
			bool result;
			// A trailing int other than 21930 returns false and leaves the food out of ms_table.
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				food_def.Add(this);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Refuses a duplicate id, logging it with "food_def" and returning false.
		/// </summary>
		public static bool Add(food_def rec)
		{
			bool result;
			if (food_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"food_def"
				});
				result = false;
			}
			else
			{
				food_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Returns null after logging when no food has this id.
		/// </summary>
		public static food_def Get(int id)
		{
			food_def result;
			if (food_def.ms_table.TryGetValue(id, out result))
			{
				result = food_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"food_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new food_def();
		}

		/// <summary>
		/// This static table is shared by every food_def instance and filled only through Add.
		/// </summary>
		public static Dictionary<int, food_def> ms_table = new Dictionary<int, food_def>();
	}
}
