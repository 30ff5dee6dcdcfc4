/*
 * Keeps one volume per id in the static ms_table, filled row by row when CSVManager calls create
 * and then ReadFromStream, and read back through Get. The included ids are stored as read; nothing
 * here checks them against record_content_def.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One volume of story fragments with its name and the fragment ids it holds.
	/// </summary>
	public class record_def : CSVRecord
	{
		private string record_unit_name_;
		private int[] record_unit_include_;

		public record_def()
		{
		}

		public string record_unit_name
		{
			get
			{
				return this.record_unit_name_;
			}
		}

		public int[] record_unit_include
		{
			get
			{
				return this.record_unit_include_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.record_unit_name_ = bs.ReadString();
			this.record_unit_include_ = bs.ReadInt32Array();
			int num = bs.ReadInt32();
			bool result;
			// Any trailing value other than 21930 rejects the row before it reaches ms_table.
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				record_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(record_def rec)
		{
			bool result;
			if (record_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"record_def"
				});
				result = false;
			}
			else
			{
				record_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static record_def Get(int id)
		{
			record_def result;
			if (record_def.ms_table.TryGetValue(id, out result))
			{
				result = record_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"record_def"
				});
				result = null;
			}
			return result;
		}

		/// <summary>
		/// CSVManager looks this up as a public static method named create, so renaming it stops
		/// the table from loading.
		/// </summary>
		public static CSVRecord create()
		{
			return new record_def();
		}

		public static Dictionary<int, record_def> ms_table = new Dictionary<int, record_def>();
	}
}
