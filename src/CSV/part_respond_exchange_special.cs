/*
 * Reads special exchange rows from a binary stream into a static table keyed by id. The three need
 * arrays are read before the reward ints, the reverse of the trader offer table, so the two
 * readers cannot share one layout. Each row ends with a marker check; Add then registers it and
 * Get serves it. Get returns null with a log entry for unknown ids.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One special exchange or raising offer of a map widget: the materials it takes, the reward and the steps to raise it.
	/// </summary>
	public class part_respond_exchange_special : CSVRecord
	{
		private int exchange_type_;
		/// <summary>
		/// Array getters return the stored arrays, not copies, so changes made by callers reach the
		/// shared row.
		/// </summary>
		private int[] need_auxiliary_type_;
		private int[] need_auxiliary_id_;
		private int[] need_auxiliary_num_;
		private int reward_auxiliary_type_;
		private int reward_auxiliary_id_;
		private int reward_auxiliary_num_;
		private int train_star_num_;

		public part_respond_exchange_special()
		{
		}

		public int exchange_type
		{
			get
			{
				return this.exchange_type_;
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

		public int train_star_num
		{
			get
			{
				return this.train_star_num_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.exchange_type_ = bs.ReadInt32();
			this.need_auxiliary_type_ = bs.ReadInt32Array();
			this.need_auxiliary_id_ = bs.ReadInt32Array();
			this.need_auxiliary_num_ = bs.ReadInt32Array();
			this.reward_auxiliary_type_ = bs.ReadInt32();
			this.reward_auxiliary_id_ = bs.ReadInt32();
			this.reward_auxiliary_num_ = bs.ReadInt32();
			// train_star_num is the last field before the marker, so a field added after it must
			// still be read before the marker int.
			this.train_star_num_ = bs.ReadInt32();
			int num = bs.ReadInt32();
			bool result;
			// Any trailing value other than 21930 returns false and leaves the table unchanged.
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				// Returns true even when Add rejects the id as a duplicate.
				part_respond_exchange_special.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(part_respond_exchange_special rec)
		{
			bool result;
			// The earlier row keeps the id, and the later one is only logged.
			if (part_respond_exchange_special.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"part_respond_exchange_special"
				});
				result = false;
			}
			else
			{
				part_respond_exchange_special.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static part_respond_exchange_special Get(int id)
		{
			part_respond_exchange_special result;
			// The indexer read repeats what TryGetValue found; on a miss the caller receives null.
			if (part_respond_exchange_special.ms_table.TryGetValue(id, out result))
			{
				result = part_respond_exchange_special.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"part_respond_exchange_special"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new part_respond_exchange_special();
		}

		public static Dictionary<int, part_respond_exchange_special> ms_table = new Dictionary<int, part_respond_exchange_special>();
	}
}
