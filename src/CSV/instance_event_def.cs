/*
 * Loads scene and travel event records into a static table keyed by each event's own id.
 * ReadFromStream reads the owning scene id, the kind, the happen type, the target, the texts, the
 * drop id and a block of display conditions, then a trailing check value. Only a matching value
 * sends the record to Add. Get returns a record, or null after logging, and create returns a new
 * blank record.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One event of a scene (happen type 2, drawn from a creature group) or of travel (happen type 1): its kind, target creature, texts, drop and show conditions.
	/// </summary>
	public class instance_event_def : CSVRecord
	{
		/// <summary>
		/// instance_id is the scene number read from the data, separate from this record's own id.
		/// </summary>
		private int instance_id_;
		private int event_type_;
		private string event_type_desc_;
		private int event_happen_type_;
		/// <summary>
		/// The target is kept as a raw int, and this class does not resolve it against any table.
		/// </summary>
		private int event_target_;
		private string event_ui_desc_;
		private string[] begin_ui_disp_;
		private string[] end_ui_disp_;
		/// <summary>
		/// drop_id is stored as read, and no drop record is checked here.
		/// </summary>
		private int drop_id_;
		/// <summary>
		/// This is the same display-condition block as on scenes: a type, an int array and five
		/// float arrays read in that order, with no length checks between them.
		/// </summary>
		private int disp_condition_type_;
		private int[] disp_condition_;
		private float[] disp_condition_para1_;
		private float[] disp_condition_para2_;
		private float[] disp_condition_para3_;
		private float[] disp_condition_para4_;
		private float[] disp_condition_para5_;

		public instance_event_def()
		{
		}

		public int instance_id
		{
			get
			{
				return this.instance_id_;
			}
		}

		/// <summary>
		/// 1 fight, 2 climb, 3 dig, 4 gather, 5 pick up (needs no tool), 6 fall while travelling.
		/// </summary>
		public int event_type
		{
			get
			{
				return this.event_type_;
			}
		}

		public string event_type_desc
		{
			get
			{
				return this.event_type_desc_;
			}
		}

		/// <summary>
		/// 2: a scene event bound to the target's creature group; 1: a travel event.
		/// </summary>
		public int event_happen_type
		{
			get
			{
				return this.event_happen_type_;
			}
		}

		public int event_target
		{
			get
			{
				return this.event_target_;
			}
		}

		public string event_ui_desc
		{
			get
			{
				return this.event_ui_desc_;
			}
		}

		public string[] begin_ui_disp
		{
			get
			{
				return this.begin_ui_disp_;
			}
		}

		public string[] end_ui_disp
		{
			get
			{
				return this.end_ui_disp_;
			}
		}

		public int drop_id
		{
			get
			{
				return this.drop_id_;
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
		/// Seventeen values are read before the check value. Keep this order matched to the data,
		/// because any change shifts every later read.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.instance_id_ = bs.ReadInt32();
			this.event_type_ = bs.ReadInt32();
			this.event_type_desc_ = bs.ReadString();
			this.event_happen_type_ = bs.ReadInt32();
			this.event_target_ = bs.ReadInt32();
			this.event_ui_desc_ = bs.ReadString();
			this.begin_ui_disp_ = bs.ReadStringArray();
			this.end_ui_disp_ = bs.ReadStringArray();
			this.drop_id_ = bs.ReadInt32();
			this.disp_condition_type_ = bs.ReadInt32();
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
				// The result of Add is not used here, so a duplicate id is only logged and this
				// method still returns true.
				instance_event_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(instance_event_def rec)
		{
			bool result;
			if (instance_event_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"instance_event_def"
				});
				result = false;
			}
			else
			{
				instance_event_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// A missing id logs an error naming the table and returns null.
		/// </summary>
		public static instance_event_def Get(int id)
		{
			instance_event_def result;
			if (instance_event_def.ms_table.TryGetValue(id, out result))
			{
				result = instance_event_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"instance_event_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new instance_event_def();
		}

		public static Dictionary<int, instance_event_def> ms_table = new Dictionary<int, instance_event_def>();
	}
}
