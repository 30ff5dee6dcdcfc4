/*
 * Holds one system_limit_time_content row: five text columns followed by four Int32 columns for
 * type, price, drop id and an is_use value. ReadFromStream reads them after the id in declaration
 * order and stores the row only if the next Int32 equals 21930, registering it by id in the static
 * ms_table through Add. Get looks rows up by id, and create supplies the empty instance to fill.
 */
using System.Collections.Generic;

namespace CSV
{
	public class system_limit_time_content : CSVRecord
	{
		private string package_name_;
		private string goods_name_;
		private string goods_desc_;
		private string goods_favour_desc_;
		private string goods_favour_button_;
		private int goods_type_;
		private int price_;
		private int drop_id_;
		private int is_use_;

		public system_limit_time_content()
		{
		}

		public string package_name
		{
			get
			{
				return this.package_name_;
			}
		}

		public string goods_name
		{
			get
			{
				return this.goods_name_;
			}
		}

		public string goods_desc
		{
			get
			{
				return this.goods_desc_;
			}
		}

		public string goods_favour_desc
		{
			get
			{
				return this.goods_favour_desc_;
			}
		}

		public string goods_favour_button
		{
			get
			{
				return this.goods_favour_button_;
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

		public int is_use
		{
			get
			{
				return this.is_use_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			// The five strings come as one contiguous run before any Int32 column, so all five
			// ReadString calls must stay ahead of the Int32 reads.
			this.package_name_ = bs.ReadString();
			this.goods_name_ = bs.ReadString();
			this.goods_desc_ = bs.ReadString();
			this.goods_favour_desc_ = bs.ReadString();
			this.goods_favour_button_ = bs.ReadString();
			this.goods_type_ = bs.ReadInt32();
			this.price_ = bs.ReadInt32();
			this.drop_id_ = bs.ReadInt32();
			this.is_use_ = bs.ReadInt32();
			// A trailing 21930 adds the row and returns true; any other value returns false and
			// leaves ms_table unchanged.
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				// Add's result is ignored, so this returns true even when a duplicate id kept the
				// row out of the table.
				system_limit_time_content.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(system_limit_time_content rec)
		{
			bool result;
			// The row already stored under an id wins; a later duplicate with id 10 logs "same
			// id:10 has existed in system_limit_time_content.csv".
			if (system_limit_time_content.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"system_limit_time_content"
				});
				result = false;
			}
			else
			{
				system_limit_time_content.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// An id not in the table, say 3, logs "no id:3 in system_limit_time_content.csv" and
		/// returns null.
		/// </summary>
		public static system_limit_time_content Get(int id)
		{
			system_limit_time_content result;
			if (system_limit_time_content.ms_table.TryGetValue(id, out result))
			{
				result = system_limit_time_content.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"system_limit_time_content"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new system_limit_time_content();
		}

		public static Dictionary<int, system_limit_time_content> ms_table = new Dictionary<int, system_limit_time_content>();
	}
}
