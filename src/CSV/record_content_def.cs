/*
 * Holds one parsed row per story fragment in the static ms_table, keyed by id. CSVManager clears
 * ms_table, then for each data line calls create through reflection and passes the new record to
 * ReadFromStream. ReadFromStream reads the columns in a fixed order, checks a trailing value and,
 * when it matches, files the record through Add. Other code reads records back with Get, which
 * logs and returns null for an unknown id.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One story fragment: its texts, the scene and position where it lies and the conditions for showing it.
	/// </summary>
	public class record_content_def : CSVRecord
	{
		private string record_name_;
		private string record_desc_;
		private int instance_id_;
		private float instance_position_x_;
		private float instance_position_y_;
		private int disp_condition_type_;
		private int[] disp_condition_;
		private float[] disp_condition_para1_;
		private float[] disp_condition_para2_;
		private float[] disp_condition_para3_;
		private float[] disp_condition_para4_;
		private float[] disp_condition_para5_;

		public record_content_def()
		{
		}

		public string record_name
		{
			get
			{
				return this.record_name_;
			}
		}

		public string record_desc
		{
			get
			{
				return this.record_desc_;
			}
		}

		public int instance_id
		{
			get
			{
				return this.instance_id_;
			}
		}

		public float instance_position_x
		{
			get
			{
				return this.instance_position_x_;
			}
		}

		public float instance_position_y
		{
			get
			{
				return this.instance_position_y_;
			}
		}

		public int disp_condition_type
		{
			get
			{
				return this.disp_condition_type_;
			}
		}

		public int[] disp_condition
		{
			get
			{
				return this.disp_condition_;
			}
		}

		public float[] disp_condition_para1
		{
			get
			{
				return this.disp_condition_para1_;
			}
		}

		public float[] disp_condition_para2
		{
			get
			{
				return this.disp_condition_para2_;
			}
		}

		public float[] disp_condition_para3
		{
			get
			{
				return this.disp_condition_para3_;
			}
		}

		public float[] disp_condition_para4
		{
			get
			{
				return this.disp_condition_para4_;
			}
		}

		public float[] disp_condition_para5
		{
			get
			{
				return this.disp_condition_para5_;
			}
		}

		/// <summary>
		/// Reads one row in column order; each read consumes the next value, so moving or dropping
		/// a read shifts every later field. Only a trailing value of 21930 lets the record into the
		/// table; any other value returns false, and CSVManager then logs the line as bad.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.record_name_ = bs.ReadString();
			this.record_desc_ = bs.ReadString();
			this.instance_id_ = bs.ReadInt32();
			this.instance_position_x_ = bs.ReadFloat();
			this.instance_position_y_ = bs.ReadFloat();
			this.disp_condition_type_ = bs.ReadInt32();
			// The condition list and the five parameter arrays are read one after another, each
			// with its own length, so nothing here makes them equally long.
			this.disp_condition_ = bs.ReadInt32Array();
			this.disp_condition_para1_ = bs.ReadFloatArray();
			this.disp_condition_para2_ = bs.ReadFloatArray();
			this.disp_condition_para3_ = bs.ReadFloatArray();
			this.disp_condition_para4_ = bs.ReadFloatArray();
			this.disp_condition_para5_ = bs.ReadFloatArray();
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				// The result of Add is not passed on: a duplicate id is logged there and kept out
				// of the table, yet this method still returns true.
				record_content_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(record_content_def rec)
		{
			bool result;
			if (record_content_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"record_content_def"
				});
				result = false;
			}
			else
			{
				record_content_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static record_content_def Get(int id)
		{
			record_content_def result;
			if (record_content_def.ms_table.TryGetValue(id, out result))
			{
				result = record_content_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"record_content_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new record_content_def();
		}

		/// <summary>
		/// CSVManager finds this field by name through reflection and clears it before each load,
		/// so it has to stay a public static field called ms_table.
		/// </summary>
		public static Dictionary<int, record_content_def> ms_table = new Dictionary<int, record_content_def>();
	}
}
