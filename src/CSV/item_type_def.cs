using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One kind of item (the id is the item type): its backpack section, whether it can be sold or used from the bag, which items a home raid cannot take, and its name.
	/// </summary>
	public class item_type_def : CSVRecord
	{
		private int bag_type_;
		private int is_sell_;
		private int is_use_;
		private int[] is_intrude_;
		private string type_name_;
		private string type_desc_;

		public item_type_def()
		{
		}

		public int bag_type
		{
			get
			{
				return this.bag_type_;
			}
		}

		public int is_sell
		{
			get
			{
				return this.is_sell_;
			}
		}

		public int is_use
		{
			get
			{
				return this.is_use_;
			}
		}

		/// <summary>
		/// First item -1: nothing of this type is lost in a raid; 0: anything may be; otherwise the listed item ids are kept.
		/// </summary>
		public int[] is_intrude
		{
			get
			{
				return this.is_intrude_;
			}
		}

		public string type_name
		{
			get
			{
				return this.type_name_;
			}
		}

		public string type_desc
		{
			get
			{
				return this.type_desc_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.bag_type_ = bs.ReadInt32();
			this.is_sell_ = bs.ReadInt32();
			this.is_use_ = bs.ReadInt32();
			this.is_intrude_ = bs.ReadInt32Array();
			this.type_name_ = bs.ReadString();
			this.type_desc_ = bs.ReadString();
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				item_type_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(item_type_def rec)
		{
			bool result;
			if (item_type_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"item_type_def"
				});
				result = false;
			}
			else
			{
				item_type_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static item_type_def Get(int id)
		{
			item_type_def result;
			if (item_type_def.ms_table.TryGetValue(id, out result))
			{
				result = item_type_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"item_type_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new item_type_def();
		}

		public static Dictionary<int, item_type_def> ms_table = new Dictionary<int, item_type_def>();
	}
}
