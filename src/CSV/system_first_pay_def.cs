/*
 * Holds one system_first_pay_def row: an Int32 amount, a name, a description and a drop id.
 * ReadFromStream reads them in that order after the id, keeps the row only when the next Int32
 * equals 21930, and registers it by id in the static ms_table through Add. Get returns a row by
 * id, or logs and returns null when it is missing.
 */
using System.Collections.Generic;

namespace CSV
{
	public class system_first_pay_def : CSVRecord
	{
		private int recharge_num_;
		private string recharge_name_;
		private string recharge_desc_;
		private int drop_id_;

		public system_first_pay_def()
		{
		}

		public int recharge_num
		{
			get
			{
				return this.recharge_num_;
			}
		}

		public string recharge_name
		{
			get
			{
				return this.recharge_name_;
			}
		}

		public string recharge_desc
		{
			get
			{
				return this.recharge_desc_;
			}
		}

		public int drop_id
		{
			get
			{
				return this.drop_id_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			// The reads alternate Int32 and string in a fixed order; changing the order or a read
			// type misaligns every later value.
			this.id_ = bs.ReadInt32();
			this.recharge_num_ = bs.ReadInt32();
			this.recharge_name_ = bs.ReadString();
			this.recharge_desc_ = bs.ReadString();
			this.drop_id_ = bs.ReadInt32();
			// For 21930 the row is added and true returned; for any other value, such as 0, false
			// is returned and nothing is stored.
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				system_first_pay_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(system_first_pay_def rec)
		{
			bool result;
			// A second row with an existing id, say 1, logs "same id:1 has existed in
			// system_first_pay_def.csv" and is dropped while the first stays.
			if (system_first_pay_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"system_first_pay_def"
				});
				result = false;
			}
			else
			{
				system_first_pay_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static system_first_pay_def Get(int id)
		{
			system_first_pay_def result;
			if (system_first_pay_def.ms_table.TryGetValue(id, out result))
			{
				result = system_first_pay_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"system_first_pay_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new system_first_pay_def();
		}

		public static Dictionary<int, system_first_pay_def> ms_table = new Dictionary<int, system_first_pay_def>();
	}
}
