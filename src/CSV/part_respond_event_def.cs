/*
 * Reads interactive scene widget rows from a binary stream into a static table keyed by id. The
 * read order mixes ints, a single float, many strings and several int and float arrays, so it must
 * track the writer column by column. After the fields, a trailing marker decides whether Add
 * registers the row. Get serves rows afterwards and yields null with a logged error for unknown
 * ids.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One interactive widget placed in a scene (chest, spring, passage, old man, trader) with its texts, cost, effect and display conditions.
	/// </summary>
	public class part_respond_event_def : CSVRecord
	{
		private string name_;
		private int type_;
		private int instance_id_;
		private int instance_position_x_;
		private int instance_position_y_;
		private int resource_id_;
		private string desc_begin_;
		private string desc_process_;
		private string desc_end_;
		private string button_begin_;
		private string button_process_;
		private string button_end_;
		private string tips1_;
		private string tips2_;
		private string tips3_;
		private int open_auxiliary_type_;
		private int open_auxiliary_id_;
		private int open_auxiliary_num_;
		private int open_time_;
		private int renew_time_;
		private float type_para1_;
		/// <summary>
		/// Array getters return the stored arrays, so a caller that edits an element edits the row
		/// every other reader sees.
		/// </summary>
		private int[] type_para4_;
		private int[] type_para5_;
		private int disp_condition_type_;
		private int[] disp_condition_;
		private float[] disp_condition_para1_;
		private float[] disp_condition_para2_;
		private float[] disp_condition_para3_;
		private float[] disp_condition_para4_;
		private float[] disp_condition_para5_;

		public part_respond_event_def()
		{
		}

		public string name
		{
			get
			{
				return this.name_;
			}
		}

		public int type
		{
			get
			{
				return this.type_;
			}
		}

		public int instance_id
		{
			get
			{
				return this.instance_id_;
			}
		}

		public int instance_position_x
		{
			get
			{
				return this.instance_position_x_;
			}
		}

		public int instance_position_y
		{
			get
			{
				return this.instance_position_y_;
			}
		}

		public int resource_id
		{
			get
			{
				return this.resource_id_;
			}
		}

		public string desc_begin
		{
			get
			{
				return this.desc_begin_;
			}
		}

		public string desc_process
		{
			get
			{
				return this.desc_process_;
			}
		}

		public string desc_end
		{
			get
			{
				return this.desc_end_;
			}
		}

		public string button_begin
		{
			get
			{
				return this.button_begin_;
			}
		}

		public string button_process
		{
			get
			{
				return this.button_process_;
			}
		}

		public string button_end
		{
			get
			{
				return this.button_end_;
			}
		}

		public string tips1
		{
			get
			{
				return this.tips1_;
			}
		}

		public string tips2
		{
			get
			{
				return this.tips2_;
			}
		}

		public string tips3
		{
			get
			{
				return this.tips3_;
			}
		}

		public int open_auxiliary_type
		{
			get
			{
				return this.open_auxiliary_type_;
			}
		}

		public int open_auxiliary_id
		{
			get
			{
				return this.open_auxiliary_id_;
			}
		}

		public int open_auxiliary_num
		{
			get
			{
				return this.open_auxiliary_num_;
			}
		}

		public int open_time
		{
			get
			{
				return this.open_time_;
			}
		}

		public int renew_time
		{
			get
			{
				return this.renew_time_;
			}
		}

		public float type_para1
		{
			get
			{
				return this.type_para1_;
			}
		}

		public int[] type_para4
		{
			get
			{
				return this.type_para4_;
			}
		}

		public int[] type_para5
		{
			get
			{
				return this.type_para5_;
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

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.name_ = bs.ReadString();
			this.type_ = bs.ReadInt32();
			this.instance_id_ = bs.ReadInt32();
			this.instance_position_x_ = bs.ReadInt32();
			this.instance_position_y_ = bs.ReadInt32();
			this.resource_id_ = bs.ReadInt32();
			// The desc and button strings are read in begin, process, end order, followed by the
			// three tips. Swapping two string reads here would raise no error; it would only show
			// the wrong text.
			this.desc_begin_ = bs.ReadString();
			this.desc_process_ = bs.ReadString();
			this.desc_end_ = bs.ReadString();
			this.button_begin_ = bs.ReadString();
			this.button_process_ = bs.ReadString();
			this.button_end_ = bs.ReadString();
			this.tips1_ = bs.ReadString();
			this.tips2_ = bs.ReadString();
			this.tips3_ = bs.ReadString();
			// The three open_auxiliary values and the two times are plain ints read back to back.
			// A shift here still parses but puts values into the wrong fields.
			this.open_auxiliary_type_ = bs.ReadInt32();
			this.open_auxiliary_id_ = bs.ReadInt32();
			this.open_auxiliary_num_ = bs.ReadInt32();
			this.open_time_ = bs.ReadInt32();
			this.renew_time_ = bs.ReadInt32();
			// type_para1 is the only scalar float in the row. From here on, the reads are arrays
			// apart from one int, disp_condition_type.
			this.type_para1_ = bs.ReadFloat();
			this.type_para4_ = bs.ReadInt32Array();
			this.type_para5_ = bs.ReadInt32Array();
			this.disp_condition_type_ = bs.ReadInt32();
			// disp_condition is read as ints and its five parameter lists as floats, in order from
			// para1 to para5.
			this.disp_condition_ = bs.ReadInt32Array();
			this.disp_condition_para1_ = bs.ReadFloatArray();
			this.disp_condition_para2_ = bs.ReadFloatArray();
			this.disp_condition_para3_ = bs.ReadFloatArray();
			this.disp_condition_para4_ = bs.ReadFloatArray();
			this.disp_condition_para5_ = bs.ReadFloatArray();
			// A row whose trailing int is not 21930 makes the method return false and is never
			// added.
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				// The return value of Add is dropped, so a duplicate id still reports success
				// here.
				part_respond_event_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(part_respond_event_def rec)
		{
			bool result;
			// For two rows with id 12, the second is logged with id 12 and part_respond_event_def,
			// and only the first is kept.
			if (part_respond_event_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"part_respond_event_def"
				});
				result = false;
			}
			else
			{
				part_respond_event_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static part_respond_event_def Get(int id)
		{
			part_respond_event_def result;
			// An unknown id logs an error and returns null instead of throwing.
			if (part_respond_event_def.ms_table.TryGetValue(id, out result))
			{
				result = part_respond_event_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"part_respond_event_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new part_respond_event_def();
		}

		/// <summary>
		/// Static and shared; only Add inserts, and nothing here clears it.
		/// </summary>
		public static Dictionary<int, part_respond_event_def> ms_table = new Dictionary<int, part_respond_event_def>();
	}
}
