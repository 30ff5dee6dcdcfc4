/*
 * Holds one system_mall_appear_def row: three text columns and seven Int32 columns covering goods
 * type, price, drop id, buy_time, is_disp, access_type and access. ReadFromStream reads them after
 * the id in declaration order and keeps the row only when the following Int32 equals 21930, adding
 * it by id to the static ms_table through Add. Get fetches rows by id, and create returns the
 * empty instance to fill.
 */
using System.Collections.Generic;

namespace CSV
{
	public class system_mall_appear_def : CSVRecord
	{
		private string name_;
		private string desc_;
		private string function_desc_;
		private int goods_type_;
		private int price_;
		private int drop_id_;
		private int buy_time_;
		private int is_disp_;
		private int access_type_;
		private int access_;

		public system_mall_appear_def()
		{
		}

		public string name
		{
			get
			{
				return this.name_;
			}
		}

		public string desc
		{
			get
			{
				return this.desc_;
			}
		}

		public string function_desc
		{
			get
			{
				return this.function_desc_;
			}
		}

		public int goods_type
		{
			get
			{
				return this.goods_type_;
			}
		}

		public int price
		{
			get
			{
				return this.price_;
			}
		}

		public int drop_id
		{
			get
			{
				return this.drop_id_;
			}
		}

		public int buy_time
		{
			get
			{
				return this.buy_time_;
			}
		}

		public int is_disp
		{
			get
			{
				return this.is_disp_;
			}
		}

		public int access_type
		{
			get
			{
				return this.access_type_;
			}
		}

		public int access
		{
			get
			{
				return this.access_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			// The three strings are read first and the seven Int32 columns after them; a missing
			// or extra read shifts every later field.
			this.id_ = bs.ReadInt32();
			this.name_ = bs.ReadString();
			this.desc_ = bs.ReadString();
			this.function_desc_ = bs.ReadString();
			this.goods_type_ = bs.ReadInt32();
			this.price_ = bs.ReadInt32();
			this.drop_id_ = bs.ReadInt32();
			this.buy_time_ = bs.ReadInt32();
			this.is_disp_ = bs.ReadInt32();
			this.access_type_ = bs.ReadInt32();
			this.access_ = bs.ReadInt32();
			// A trailing 21930 stores the row and returns true; any other value returns false
			// without storing it.
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				// Because Add's return value is not checked, a duplicate id is reported only by
				// Add's log entry while this still returns true.
				system_mall_appear_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(system_mall_appear_def rec)
		{
			bool result;
			// An id already in the table keeps its first row; a duplicate with id 7 logs "same
			// id:7 has existed in system_mall_appear_def.csv".
			if (system_mall_appear_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"system_mall_appear_def"
				});
				result = false;
			}
			else
			{
				system_mall_appear_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// An absent id, say 11, logs "no id:11 in system_mall_appear_def.csv" and returns null, so
		/// results need a null check.
		/// </summary>
		public static system_mall_appear_def Get(int id)
		{
			system_mall_appear_def result;
			if (system_mall_appear_def.ms_table.TryGetValue(id, out result))
			{
				result = system_mall_appear_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"system_mall_appear_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new system_mall_appear_def();
		}

		public static Dictionary<int, system_mall_appear_def> ms_table = new Dictionary<int, system_mall_appear_def>();
	}
}
