/*
 * Reads trader offer rows from a binary stream into a static table keyed by the row id. Each row
 * has several scalar ints, then three int arrays for the items asked. It ends with a marker that
 * must match before Add stores it, and Get returns a row or null. exchange_normal_id is a separate
 * field from the key, so rows sharing one exchange_normal_id all load as long as their row ids
 * differ.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One offer of a travelling trader: the trader's shop id, the purchase limit, the item given and the items asked for it.
	/// </summary>
	public class part_respond_exchange_normal : CSVRecord
	{
		private int exchange_normal_id_;
		private int exchange_normal_time_;
		private int reward_auxiliary_type_;
		private int reward_auxiliary_id_;
		private int reward_auxiliary_num_;
		/// <summary>
		/// The three need arrays are read in the order type, id, num and are returned as the stored
		/// arrays, not copies.
		/// </summary>
		private int[] need_auxiliary_type_;
		private int[] need_auxiliary_id_;
		private int[] need_auxiliary_num_;

		public part_respond_exchange_normal()
		{
		}

		public int exchange_normal_id
		{
			get
			{
				return this.exchange_normal_id_;
			}
		}

		/// <summary>
		/// How many times the offer can be taken at one trader; a negative value means no limit.
		/// </summary>
		public int exchange_normal_time
		{
			get
			{
				return this.exchange_normal_time_;
			}
		}

		public int reward_auxiliary_type
		{
			get
			{
				return this.reward_auxiliary_type_;
			}
		}

		public int reward_auxiliary_id
		{
			get
			{
				return this.reward_auxiliary_id_;
			}
		}

		public int reward_auxiliary_num
		{
			get
			{
				return this.reward_auxiliary_num_;
			}
		}

		public int[] need_auxiliary_type
		{
			get
			{
				return this.need_auxiliary_type_;
			}
		}

		public int[] need_auxiliary_id
		{
			get
			{
				return this.need_auxiliary_id_;
			}
		}

		public int[] need_auxiliary_num
		{
			get
			{
				return this.need_auxiliary_num_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.exchange_normal_id_ = bs.ReadInt32();
			this.exchange_normal_time_ = bs.ReadInt32();
			this.reward_auxiliary_type_ = bs.ReadInt32();
			this.reward_auxiliary_id_ = bs.ReadInt32();
			this.reward_auxiliary_num_ = bs.ReadInt32();
			this.need_auxiliary_type_ = bs.ReadInt32Array();
			this.need_auxiliary_id_ = bs.ReadInt32Array();
			this.need_auxiliary_num_ = bs.ReadInt32Array();
			// Only a trailing 21930 lets the row through; anything else returns false.
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				// A duplicate refused by Add still leaves this method returning true.
				part_respond_exchange_normal.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(part_respond_exchange_normal rec)
		{
			bool result;
			// Duplicate row ids are logged and refused, and the first row stays in the table.
			if (part_respond_exchange_normal.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"part_respond_exchange_normal"
				});
				result = false;
			}
			else
			{
				part_respond_exchange_normal.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static part_respond_exchange_normal Get(int id)
		{
			part_respond_exchange_normal result;
			// A missing id logs the table name and returns null.
			if (part_respond_exchange_normal.ms_table.TryGetValue(id, out result))
			{
				result = part_respond_exchange_normal.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"part_respond_exchange_normal"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new part_respond_exchange_normal();
		}

		/// <summary>
		/// Shared static table, filled only through Add.
		/// </summary>
		public static Dictionary<int, part_respond_exchange_normal> ms_table = new Dictionary<int, part_respond_exchange_normal>();
	}
}
