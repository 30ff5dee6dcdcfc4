/*
 * Holds one role_start_data row: an id and three Int32 arrays for item types, ids and counts.
 * ReadFromStream reads them, keeps the row only when the next Int32 equals 21930, and then
 * registers it by id in the static ms_table through Add. Get returns a row by id, logging and
 * returning null when it is absent.
 */
using System.Collections.Generic;

namespace CSV
{
	public class role_start_data : CSVRecord
	{
		private int[] item_type_;
		private int[] item_id_;
		private int[] item_num_;

		public role_start_data()
		{
		}

		public int[] item_type
		{
			get
			{
				return this.item_type_;
			}
		}

		public int[] item_id
		{
			get
			{
				return this.item_id_;
			}
		}

		public int[] item_num
		{
			get
			{
				return this.item_num_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			// The three arrays are read separately, each with its own length from the stream; no
			// code here checks that they line up index by index.
			this.item_type_ = bs.ReadInt32Array();
			this.item_id_ = bs.ReadInt32Array();
			this.item_num_ = bs.ReadInt32Array();
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				// The row is stored even if Add rejects it as a duplicate, and true is still
				// returned because Add's result is not checked.
				role_start_data.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(role_start_data rec)
		{
			bool result;
			if (role_start_data.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"role_start_data"
				});
				result = false;
			}
			else
			{
				role_start_data.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static role_start_data Get(int id)
		{
			role_start_data result;
			if (role_start_data.ms_table.TryGetValue(id, out result))
			{
				result = role_start_data.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"role_start_data"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new role_start_data();
		}

		public static Dictionary<int, role_start_data> ms_table = new Dictionary<int, role_start_data>();
	}
}
