/*
 * Loads world-map chapter records into a static table keyed by id. ReadFromStream reads four
 * strings and two ints, then paired int and string arrays for the required scenes, one more int
 * and three int arrays for the required items, and finally a trailing check value. Only when that
 * value matches is the record passed to Add; Get later returns it, or logs and yields null. The
 * table is public and static, so all code that reaches it sees the same data.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One chapter of the world map with its texts and the time, scenes and items needed to open it.
	/// </summary>
	public class instance_chapter_def : CSVRecord
	{
		private string chapter_name_;
		private string chapter_desc_;
		private string chapter_in_desc_;
		private string chapter_out_desc_;
		private int is_open_;
		private int open_condition_time_;
		/// <summary>
		/// Scene ids and their texts are read as two separate arrays, and nothing here checks that
		/// their lengths agree.
		/// </summary>
		private int[] open_condition_instance_id_;
		private string[] open_condition_instance_desc_;
		private int open_condition_spe_id_;
		/// <summary>
		/// Required items are read as three separate arrays holding type, id and count. No length
		/// check ties the three arrays together here.
		/// </summary>
		private int[] open_need_auxiliary_type_;
		private int[] open_need_auxiliary_id_;
		private int[] open_need_auxiliary_num_;

		public instance_chapter_def()
		{
		}

		public string chapter_name
		{
			get
			{
				return this.chapter_name_;
			}
		}

		public string chapter_desc
		{
			get
			{
				return this.chapter_desc_;
			}
		}

		public string chapter_in_desc
		{
			get
			{
				return this.chapter_in_desc_;
			}
		}

		public string chapter_out_desc
		{
			get
			{
				return this.chapter_out_desc_;
			}
		}

		public int is_open
		{
			get
			{
				return this.is_open_;
			}
		}

		public int open_condition_time
		{
			get
			{
				return this.open_condition_time_;
			}
		}

		public int[] open_condition_instance_id
		{
			get
			{
				return this.open_condition_instance_id_;
			}
		}

		public string[] open_condition_instance_desc
		{
			get
			{
				return this.open_condition_instance_desc_;
			}
		}

		public int open_condition_spe_id
		{
			get
			{
				return this.open_condition_spe_id_;
			}
		}

		public int[] open_need_auxiliary_type
		{
			get
			{
				return this.open_need_auxiliary_type_;
			}
		}

		public int[] open_need_auxiliary_id
		{
			get
			{
				return this.open_need_auxiliary_id_;
			}
		}

		public int[] open_need_auxiliary_num
		{
			get
			{
				return this.open_need_auxiliary_num_;
			}
		}

		/// <summary>
		/// Each Read call consumes the next value in the stream. Reordering these lines, or adding
		/// a field without changing the data, shifts every later value, including the check value
		/// read last.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.chapter_name_ = bs.ReadString();
			this.chapter_desc_ = bs.ReadString();
			this.chapter_in_desc_ = bs.ReadString();
			this.chapter_out_desc_ = bs.ReadString();
			this.is_open_ = bs.ReadInt32();
			this.open_condition_time_ = bs.ReadInt32();
			this.open_condition_instance_id_ = bs.ReadInt32Array();
			this.open_condition_instance_desc_ = bs.ReadStringArray();
			this.open_condition_spe_id_ = bs.ReadInt32();
			this.open_need_auxiliary_type_ = bs.ReadInt32Array();
			this.open_need_auxiliary_id_ = bs.ReadInt32Array();
			this.open_need_auxiliary_num_ = bs.ReadInt32Array();
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				instance_chapter_def.Add(this);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Duplicate ids are refused. The earlier record stays, an error names the id and the
		/// table, and false is returned.
		/// </summary>
		public static bool Add(instance_chapter_def rec)
		{
			bool result;
			if (instance_chapter_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"instance_chapter_def"
				});
				result = false;
			}
			else
			{
				instance_chapter_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Returns the record for id, or logs an error and returns null when none was added, so
		/// callers must handle null.
		/// </summary>
		public static instance_chapter_def Get(int id)
		{
			instance_chapter_def result;
			if (instance_chapter_def.ms_table.TryGetValue(id, out result))
			{
				result = instance_chapter_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"instance_chapter_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new instance_chapter_def();
		}

		public static Dictionary<int, instance_chapter_def> ms_table = new Dictionary<int, instance_chapter_def>();
	}
}
