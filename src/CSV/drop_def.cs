/*
 * Holds one drop table row read from a binary stream, plus the static ms_table keyed by id.
 * ReadFromStream reads drop_type and drop_num, then four entry arrays, and checks the trailing
 * marker. It then registers the row with Add, after which Get serves it by id. Nothing in this
 * class draws or rolls a drop.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// What one drop id grants: parallel lists of item type, id and count, each entry with its chance out of 10000 (drop_type 1) or its weight when drop_num entries are drawn (drop_type 2).
	/// </summary>
	public class drop_def : CSVRecord
	{
		private int drop_type_;
		private int drop_num_;
		/// <summary>
		/// item_type_, item_id_, item_num_ and item_rand_ are read as four separate arrays. Nothing
		/// checks that they have equal lengths, so index-based pairing depends on the data.
		/// </summary>
		private int[] item_type_;
		private int[] item_id_;
		private int[] item_num_;
		private int[] item_rand_;

		public drop_def()
		{
		}

		public int drop_type
		{
			get
			{
				return this.drop_type_;
			}
		}

		public int drop_num
		{
			get
			{
				return this.drop_num_;
			}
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

		public int[] item_rand
		{
			get
			{
				return this.item_rand_;
			}
		}

		/// <summary>
		/// The row is accepted only when the int after item_rand_ equals 21930. Any other value
		/// returns false and the row is not added.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.drop_type_ = bs.ReadInt32();
			this.drop_num_ = bs.ReadInt32();
			this.item_type_ = bs.ReadInt32Array();
			this.item_id_ = bs.ReadInt32Array();
			this.item_num_ = bs.ReadInt32Array();
			this.item_rand_ = bs.ReadInt32Array();
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				drop_def.Add(this);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// A second row with an existing id, such as 4, logs "same id:4 has existed in
		/// drop_def.csv" and returns false.
		/// </summary>
		public static bool Add(drop_def rec)
		{
			bool result;
			if (drop_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"drop_def"
				});
				result = false;
			}
			else
			{
				drop_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Logs and returns null for an absent id, so callers must check the result before reading
		/// the arrays.
		/// </summary>
		public static drop_def Get(int id)
		{
			drop_def result;
			if (drop_def.ms_table.TryGetValue(id, out result))
			{
				result = drop_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"drop_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new drop_def();
		}

		public static Dictionary<int, drop_def> ms_table = new Dictionary<int, drop_def>();
	}
}
