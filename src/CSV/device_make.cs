/*
 * Holds one crafting recipe read from a binary stream, plus the static ms_table of accepted
 * recipes keyed by id. ReadFromStream reads the recipe's device, display values, lock text and
 * costs, then its outcome texts and outcome arrays. It accepts the row only if a trailing marker
 * matches and then adds it through Add, after which Get returns recipes by id. Costs and outcomes
 * are stored as groups of parallel arrays, and nothing here ties their lengths together.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One recipe made at a home device with its product, materials, vigor and food cost, outcome texts and the odds of each equipment grade.
	/// </summary>
	public class device_make : CSVRecord
	{
		private int make_device_;
		private int make_show_type_;
		private int disp_type_;
		private int disp_id_;
		private string lock_tips_;
		private int is_make_pay7_;
		/// <summary>
		/// The three request_material arrays are read one after another as separate arrays. Entry i
		/// across them describes one required material only if the data keeps their lengths equal,
		/// because no check is made here.
		/// </summary>
		private int[] request_material_type_;
		private int[] request_material_id_;
		private int[] request_material_num_;
		private int request_vigor_;
		private int request_food_;
		/// <summary>
		/// target_desc1_ is a single string, while target_desc2_, target_desc3_ and
		/// target_rand_pay5_desc_ are string arrays. Swapping one of these reads for the other kind
		/// would misread the rest of the row.
		/// </summary>
		private string target_desc1_;
		private string[] target_desc2_;
		private string[] target_desc3_;
		private string[] target_rand_pay5_desc_;
		/// <summary>
		/// target_equip_disp_id_, target_rand_ and target_rand_pay5_ are read as three independent
		/// int arrays with no length check between them or against the description arrays.
		/// </summary>
		private int[] target_equip_disp_id_;
		private int[] target_rand_;
		private int[] target_rand_pay5_;

		public device_make()
		{
		}

		public int make_device
		{
			get
			{
				return this.make_device_;
			}
		}

		public int make_show_type
		{
			get
			{
				return this.make_show_type_;
			}
		}

		public int disp_type
		{
			get
			{
				return this.disp_type_;
			}
		}

		public int disp_id
		{
			get
			{
				return this.disp_id_;
			}
		}

		public string lock_tips
		{
			get
			{
				return this.lock_tips_;
			}
		}

		public int is_make_pay7
		{
			get
			{
				return this.is_make_pay7_;
			}
		}

		public int[] request_material_type
		{
			get
			{
				return this.request_material_type_;
			}
		}

		public int[] request_material_id
		{
			get
			{
				return this.request_material_id_;
			}
		}

		public int[] request_material_num
		{
			get
			{
				return this.request_material_num_;
			}
		}

		public int request_vigor
		{
			get
			{
				return this.request_vigor_;
			}
		}

		public int request_food
		{
			get
			{
				return this.request_food_;
			}
		}

		public string target_desc1
		{
			get
			{
				return this.target_desc1_;
			}
		}

		public string[] target_desc2
		{
			get
			{
				return this.target_desc2_;
			}
		}

		public string[] target_desc3
		{
			get
			{
				return this.target_desc3_;
			}
		}

		public string[] target_rand_pay5_desc
		{
			get
			{
				return this.target_rand_pay5_desc_;
			}
		}

		public int[] target_equip_disp_id
		{
			get
			{
				return this.target_equip_disp_id_;
			}
		}

		public int[] target_rand
		{
			get
			{
				return this.target_rand_;
			}
		}

		public int[] target_rand_pay5
		{
			get
			{
				return this.target_rand_pay5_;
			}
		}

		/// <summary>
		/// Reads fields in the stream's fixed order, mixing ints, strings, string arrays and int
		/// arrays. Every read must use the same type the writer used at that position, or later
		/// values and the marker shift.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.make_device_ = bs.ReadInt32();
			this.make_show_type_ = bs.ReadInt32();
			this.disp_type_ = bs.ReadInt32();
			this.disp_id_ = bs.ReadInt32();
			this.lock_tips_ = bs.ReadString();
			this.is_make_pay7_ = bs.ReadInt32();
			this.request_material_type_ = bs.ReadInt32Array();
			this.request_material_id_ = bs.ReadInt32Array();
			this.request_material_num_ = bs.ReadInt32Array();
			this.request_vigor_ = bs.ReadInt32();
			this.request_food_ = bs.ReadInt32();
			this.target_desc1_ = bs.ReadString();
			this.target_desc2_ = bs.ReadStringArray();
			this.target_desc3_ = bs.ReadStringArray();
			this.target_rand_pay5_desc_ = bs.ReadStringArray();
			this.target_equip_disp_id_ = bs.ReadInt32Array();
			this.target_rand_ = bs.ReadInt32Array();
			this.target_rand_pay5_ = bs.ReadInt32Array();
			int num = bs.ReadInt32();
			bool result;
			// Only a trailing int of 21930 accepts the recipe and returns true. Any other value
			// returns false, and the recipe is not added.
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				device_make.Add(this);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Refuses a duplicate id. For example, a second recipe with id 10 logs "same id:10 has
		/// existed in device_make.csv", returns false and leaves the first recipe in place.
		/// </summary>
		public static bool Add(device_make rec)
		{
			bool result;
			if (device_make.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"device_make"
				});
				result = false;
			}
			else
			{
				device_make.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// A lookup for an absent id logs the miss and returns null, so callers must check the
		/// result before reading costs or outcomes.
		/// </summary>
		public static device_make Get(int id)
		{
			device_make result;
			if (device_make.ms_table.TryGetValue(id, out result))
			{
				result = device_make.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"device_make"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new device_make();
		}

		/// <summary>
		/// This static table is shared by every device_make instance and filled through Add.
		/// </summary>
		public static Dictionary<int, device_make> ms_table = new Dictionary<int, device_make>();
	}
}
