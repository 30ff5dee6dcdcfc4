/*
 * Loads general item records into a static table keyed by id. ReadFromStream reads two floats, the
 * name, the text and an int price, then a trailing check value, and a match hands the record to
 * Add. Get returns a record, or null with a logged error. create returns a new empty record typed
 * as CSVRecord.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One general item with its name, text and sell price, the monster it belongs to and, for capture balls, the pet it yields.
	/// </summary>
	public class item_auxiliary_def : CSVRecord
	{
		/// <summary>
		/// type_para1 and type_para2 are floats stored as read. This class does not say which item
		/// types use them, and it does not convert them to ids.
		/// </summary>
		private float type_para1_;
		private float type_para2_;
		private string item_name_;
		private string item_desc_;
		private int sell_price_;

		public item_auxiliary_def()
		{
		}

		public float type_para1
		{
			get
			{
				return this.type_para1_;
			}
		}

		public float type_para2
		{
			get
			{
				return this.type_para2_;
			}
		}

		public string item_name
		{
			get
			{
				return this.item_name_;
			}
		}

		public string item_desc
		{
			get
			{
				return this.item_desc_;
			}
		}

		public int sell_price
		{
			get
			{
				return this.sell_price_;
			}
		}

		/// <summary>
		/// The reads follow the stream layout, with the two floats right after the id and before
		/// the texts. A changed order shifts the check value read last.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.type_para1_ = bs.ReadFloat();
			this.type_para2_ = bs.ReadFloat();
			this.item_name_ = bs.ReadString();
			this.item_desc_ = bs.ReadString();
			this.sell_price_ = bs.ReadInt32();
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				item_auxiliary_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(item_auxiliary_def rec)
		{
			bool result;
			if (item_auxiliary_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"item_auxiliary_def"
				});
				result = false;
			}
			else
			{
				item_auxiliary_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Unknown ids log an error and return null.
		/// </summary>
		public static item_auxiliary_def Get(int id)
		{
			item_auxiliary_def result;
			if (item_auxiliary_def.ms_table.TryGetValue(id, out result))
			{
				result = item_auxiliary_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"item_auxiliary_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new item_auxiliary_def();
		}

		public static Dictionary<int, item_auxiliary_def> ms_table = new Dictionary<int, item_auxiliary_def>();
	}
}
