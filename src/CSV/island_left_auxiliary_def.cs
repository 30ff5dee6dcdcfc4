/*
 * Loads the items needed to leave the island into a static table keyed by id. ReadFromStream reads
 * three strings and four ints, then a trailing check value, and adds the record only when that
 * value matches. Get returns the record, or logs an error and returns null.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One item needed to leave the island: its names when held and when lacking, the hint, the item that fills it and the info pages shown from the bag and once handed in.
	/// </summary>
	public class island_left_auxiliary_def : CSVRecord
	{
		private string get_name_;
		private string lack_name_;
		private string lack_desc_;
		/// <summary>
		/// The item that fills this need is given as a type and an id. They are two ints read one
		/// after the other and are not resolved here.
		/// </summary>
		private int active_auxiliary_type_;
		private int active_auxiliary_id_;
		/// <summary>
		/// bag_ui_id and put_ui_id are kept as raw ints, and no page lookup happens in this class.
		/// </summary>
		private int bag_ui_id_;
		private int put_ui_id_;

		public island_left_auxiliary_def()
		{
		}

		public string get_name
		{
			get
			{
				return this.get_name_;
			}
		}

		public string lack_name
		{
			get
			{
				return this.lack_name_;
			}
		}

		public string lack_desc
		{
			get
			{
				return this.lack_desc_;
			}
		}

		public int active_auxiliary_type
		{
			get
			{
				return this.active_auxiliary_type_;
			}
		}

		public int active_auxiliary_id
		{
			get
			{
				return this.active_auxiliary_id_;
			}
		}

		public int bag_ui_id
		{
			get
			{
				return this.bag_ui_id_;
			}
		}

		public int put_ui_id
		{
			get
			{
				return this.put_ui_id_;
			}
		}

		/// <summary>
		/// The three texts are read before the four ints. Any change to this order shifts the check
		/// value that is read last.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.get_name_ = bs.ReadString();
			this.lack_name_ = bs.ReadString();
			this.lack_desc_ = bs.ReadString();
			this.active_auxiliary_type_ = bs.ReadInt32();
			this.active_auxiliary_id_ = bs.ReadInt32();
			this.bag_ui_id_ = bs.ReadInt32();
			this.put_ui_id_ = bs.ReadInt32();
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				// A duplicate id makes Add log an error and skip the record, but this method still
				// returns true.
				island_left_auxiliary_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(island_left_auxiliary_def rec)
		{
			bool result;
			if (island_left_auxiliary_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"island_left_auxiliary_def"
				});
				result = false;
			}
			else
			{
				island_left_auxiliary_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static island_left_auxiliary_def Get(int id)
		{
			island_left_auxiliary_def result;
			if (island_left_auxiliary_def.ms_table.TryGetValue(id, out result))
			{
				result = island_left_auxiliary_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"island_left_auxiliary_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new island_left_auxiliary_def();
		}

		public static Dictionary<int, island_left_auxiliary_def> ms_table = new Dictionary<int, island_left_auxiliary_def>();
	}
}
