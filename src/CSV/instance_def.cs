/*
 * Loads world-map scene records into a shared static table keyed by id. ReadFromStream pulls
 * thirty-one fields in fixed order, counting the id: texts, chapter and resource numbers, three
 * coordinate pairs, the distance and temperature bounds, event marks, display conditions, home
 * barrier values and four season arrays. It then checks a trailing value before handing the record
 * to Add. Get returns a loaded scene or logs and returns null, and create returns a new blank
 * record typed as CSVRecord.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One scene of the world map (or the home) with its chapter, map positions, pass conditions, display conditions and seasonal sounds.
	/// </summary>
	public class instance_def : CSVRecord
	{
		private string instance_name_;
		private string instance_desc_;
		/// <summary>
		/// The chapter number is stored as read; this class does no lookup against the chapter
		/// table.
		/// </summary>
		private int chapter_;
		private int instance_resource_;
		private int coordinate_x_;
		private int coordinate_y_;
		private int coordinate_x_out_;
		private int coordinate_y_out_;
		private int enter_coordinate_x_;
		private int enter_coordinate_y_;
		private int distance_para_;
		/// <summary>
		/// The temperature bounds are read as two independent ints, and nothing here checks that
		/// min does not exceed max.
		/// </summary>
		private int instance_temp_min_;
		private int instance_temp_max_;
		private string drop_desc_;
		/// <summary>
		/// The event ids and the two sets of texts are three separate arrays, with no length check
		/// between them.
		/// </summary>
		private int[] mark_event_;
		private string[] mark_event_desc_;
		private string[] mark_event_desc2_;
		/// <summary>
		/// The display rules are one type int, an int array of conditions and five float arrays of
		/// parameters, read one after another. This class does not tie a condition to its
		/// parameters.
		/// </summary>
		private int disp_condition_type_;
		private int[] disp_condition_;
		private float[] disp_condition_para1_;
		private float[] disp_condition_para2_;
		private float[] disp_condition_para3_;
		private float[] disp_condition_para4_;
		private float[] disp_condition_para5_;
		/// <summary>
		/// Barrier x and y values are kept as two separate int arrays rather than as points.
		/// </summary>
		private int[] home_barrier_x_;
		private int[] home_barrier_y_;
		private int[] spring_;
		private int[] summer_;
		private int[] autumn_;
		private int[] winter_;

		public instance_def()
		{
		}

		public string instance_name
		{
			get
			{
				return this.instance_name_;
			}
		}

		public string instance_desc
		{
			get
			{
				return this.instance_desc_;
			}
		}

		public int chapter
		{
			get
			{
				return this.chapter_;
			}
		}

		public int instance_resource
		{
			get
			{
				return this.instance_resource_;
			}
		}

		public int coordinate_x
		{
			get
			{
				return this.coordinate_x_;
			}
		}

		public int coordinate_y
		{
			get
			{
				return this.coordinate_y_;
			}
		}

		public int coordinate_x_out
		{
			get
			{
				return this.coordinate_x_out_;
			}
		}

		public int coordinate_y_out
		{
			get
			{
				return this.coordinate_y_out_;
			}
		}

		public int enter_coordinate_x
		{
			get
			{
				return this.enter_coordinate_x_;
			}
		}

		public int enter_coordinate_y
		{
			get
			{
				return this.enter_coordinate_y_;
			}
		}

		public int distance_para
		{
			get
			{
				return this.distance_para_;
			}
		}

		public int instance_temp_min
		{
			get
			{
				return this.instance_temp_min_;
			}
		}

		public int instance_temp_max
		{
			get
			{
				return this.instance_temp_max_;
			}
		}

		public string drop_desc
		{
			get
			{
				return this.drop_desc_;
			}
		}

		public int[] mark_event
		{
			get
			{
				return this.mark_event_;
			}
		}

		public string[] mark_event_desc
		{
			get
			{
				return this.mark_event_desc_;
			}
		}

		public string[] mark_event_desc2
		{
			get
			{
				return this.mark_event_desc2_;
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

		public int[] home_barrier_x
		{
			get
			{
				return this.home_barrier_x_;
			}
		}

		public int[] home_barrier_y
		{
			get
			{
				return this.home_barrier_y_;
			}
		}

		public int[] spring
		{
			get
			{
				return this.spring_;
			}
		}

		public int[] summer
		{
			get
			{
				return this.summer_;
			}
		}

		public int[] autumn
		{
			get
			{
				return this.autumn_;
			}
		}

		public int[] winter
		{
			get
			{
				return this.winter_;
			}
		}

		/// <summary>
		/// The reads must follow the stream layout exactly. With thirty-one fields before the check
		/// value, one extra or missing read shifts everything after it. The check then compares a
		/// different value, and the record is not added.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.instance_name_ = bs.ReadString();
			this.instance_desc_ = bs.ReadString();
			this.chapter_ = bs.ReadInt32();
			this.instance_resource_ = bs.ReadInt32();
			this.coordinate_x_ = bs.ReadInt32();
			this.coordinate_y_ = bs.ReadInt32();
			this.coordinate_x_out_ = bs.ReadInt32();
			this.coordinate_y_out_ = bs.ReadInt32();
			this.enter_coordinate_x_ = bs.ReadInt32();
			this.enter_coordinate_y_ = bs.ReadInt32();
			this.distance_para_ = bs.ReadInt32();
			this.instance_temp_min_ = bs.ReadInt32();
			this.instance_temp_max_ = bs.ReadInt32();
			this.drop_desc_ = bs.ReadString();
			this.mark_event_ = bs.ReadInt32Array();
			this.mark_event_desc_ = bs.ReadStringArray();
			this.mark_event_desc2_ = bs.ReadStringArray();
			this.disp_condition_type_ = bs.ReadInt32();
			this.disp_condition_ = bs.ReadInt32Array();
			this.disp_condition_para1_ = bs.ReadFloatArray();
			this.disp_condition_para2_ = bs.ReadFloatArray();
			this.disp_condition_para3_ = bs.ReadFloatArray();
			this.disp_condition_para4_ = bs.ReadFloatArray();
			this.disp_condition_para5_ = bs.ReadFloatArray();
			this.home_barrier_x_ = bs.ReadInt32Array();
			this.home_barrier_y_ = bs.ReadInt32Array();
			this.spring_ = bs.ReadInt32Array();
			this.summer_ = bs.ReadInt32Array();
			this.autumn_ = bs.ReadInt32Array();
			this.winter_ = bs.ReadInt32Array();
			int num = bs.ReadInt32();
			bool result;
			// Any value other than 21930 returns false and keeps the record out of the table. The
			// fields already read still remain on this object.
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				instance_def.Add(this);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Records are keyed by rec.id. A second record with the same id is refused with an error,
		/// and the first one stays.
		/// </summary>
		public static bool Add(instance_def rec)
		{
			bool result;
			if (instance_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"instance_def"
				});
				result = false;
			}
			else
			{
				instance_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// A missing id is logged together with the table name and gives null.
		/// </summary>
		public static instance_def Get(int id)
		{
			instance_def result;
			if (instance_def.ms_table.TryGetValue(id, out result))
			{
				result = instance_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"instance_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new instance_def();
		}

		public static Dictionary<int, instance_def> ms_table = new Dictionary<int, instance_def>();
	}
}
