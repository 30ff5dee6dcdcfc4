/*
 * Holds one medicine row read from a binary stream, plus the static ms_table of accepted rows
 * keyed by id. ReadFromStream reads the icon id, texts, quick-use list, sell price and attribute
 * changes in a fixed order, then checks a trailing marker. On a match it registers the row through
 * Add, after which Get returns it by id.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One medicine item: its name, icon, texts, sell price, the role attributes taking it changes and which quick-use lists (health, vigor, satiety) offer it.
	/// </summary>
	public class drug_def : CSVRecord
	{
		private int res_id_;
		private string drug_function_desc_;
		/// <summary>
		/// This is an array, so one drug can list several quick-use types.
		/// </summary>
		private int[] quick_use_type_;
		private string drug_name_;
		private string drug_desc_;
		private int sell_price_;
		/// <summary>
		/// change_attribute_id_ and change_attribute_value_ are read separately as an int array and
		/// a float array, and their lengths are not compared here.
		/// </summary>
		private int[] change_attribute_id_;
		private float[] change_attribute_value_;

		public drug_def()
		{
		}

		public int res_id
		{
			get
			{
				return this.res_id_;
			}
		}

		public string drug_function_desc
		{
			get
			{
				return this.drug_function_desc_;
			}
		}

		public int[] quick_use_type
		{
			get
			{
				return this.quick_use_type_;
			}
		}

		public string drug_name
		{
			get
			{
				return this.drug_name_;
			}
		}

		public string drug_desc
		{
			get
			{
				return this.drug_desc_;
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
		/// The field order here differs from the declaration order of the class's own properties.
		/// The stream order is res_id, function text, quick_use_type, name, description, price,
		/// then the attribute arrays, and it must stay that way.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.res_id_ = bs.ReadInt32();
			this.drug_function_desc_ = bs.ReadString();
			this.quick_use_type_ = bs.ReadInt32Array();
			this.drug_name_ = bs.ReadString();
			this.drug_desc_ = bs.ReadString();
			this.sell_price_ = bs.ReadInt32();
			this.change_attribute_id_ = bs.ReadInt32Array();
			this.change_attribute_value_ = bs.ReadFloatArray();
			int num = bs.ReadInt32();
			bool result;
			// Any trailing int other than 21930 returns false and leaves the drug out of ms_table.
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				drug_def.Add(this);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Refuses an id that is already in ms_table, logging the id and "drug_def".
		/// </summary>
		public static bool Add(drug_def rec)
		{
			bool result;
			if (drug_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"drug_def"
				});
				result = false;
			}
			else
			{
				drug_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Returns null after logging when no drug has this id.
		/// </summary>
		public static drug_def Get(int id)
		{
			drug_def result;
			if (drug_def.ms_table.TryGetValue(id, out result))
			{
				result = drug_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"drug_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new drug_def();
		}

		/// <summary>
		/// This static table is shared by every drug_def instance and filled only through Add.
		/// </summary>
		public static Dictionary<int, drug_def> ms_table = new Dictionary<int, drug_def>();
	}
}
