/*
 * Reads the raid rules row from a BinaryStream and registers it in the static ms_table by id once
 * the trailing marker matches. The row holds four numbered raids laid out as parallel groups: four
 * ints for their times, then four float arrays, four string arrays and four single strings. Each
 * group is read in first, second, third, forth order. The read order below is the binary layout,
 * so adding a fifth raid means new fields, properties and reads in each group.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// The home raid rules: hours until each of the first four raids, the hour range of later raids, the warning hours, the spawn cells and the texts and scoring of the four guided raids.
	/// </summary>
	public class animal_attack_def : CSVRecord
	{
		/// <summary>
		/// There is one int per numbered raid instead of one array, so each raid's time has its own
		/// field and property.
		/// </summary>
		private int first_happen_time_;
		private int second_happen_time_;
		private int third_happen_time_;
		private int forth_happen_time_;
		/// <summary>
		/// The later raid range is two ints read min then max; no check here keeps min at or below
		/// max.
		/// </summary>
		private int animal_attack_time_min_;
		private int animal_attack_time_max_;
		private int animal_warn_time_;
		/// <summary>
		/// Spawn cells are split into an x array and a y array, read one after the other; their
		/// lengths are not compared here.
		/// </summary>
		private int[] animal_attack_position_x_;
		private int[] animal_attack_position_y_;
		/// <summary>
		/// There is one float array per numbered raid, read in the same first-to-forth order as the
		/// times.
		/// </summary>
		private float[] first_happen_para_;
		private float[] second_happen_para_;
		private float[] third_happen_para_;
		private float[] forth_happen_para_;
		/// <summary>
		/// Each numbered raid has an array of texts here and a single text in the matching freeze
		/// field below.
		/// </summary>
		private string[] first_happen_desc_;
		private string[] second_happen_desc_;
		private string[] third_happen_desc_;
		private string[] forth_happen_desc_;
		private string first_happen_freeze_desc_;
		private string second_happen_freeze_desc_;
		private string third_happen_freeze_desc_;
		private string forth_happen_freeze_desc_;

		public animal_attack_def()
		{
		}

		public int first_happen_time
		{
			get
			{
				return this.first_happen_time_;
			}
		}

		public int second_happen_time
		{
			get
			{
				return this.second_happen_time_;
			}
		}

		public int third_happen_time
		{
			get
			{
				return this.third_happen_time_;
			}
		}

		public int forth_happen_time
		{
			get
			{
				return this.forth_happen_time_;
			}
		}

		public int animal_attack_time_min
		{
			get
			{
				return this.animal_attack_time_min_;
			}
		}

		public int animal_attack_time_max
		{
			get
			{
				return this.animal_attack_time_max_;
			}
		}

		public int animal_warn_time
		{
			get
			{
				return this.animal_warn_time_;
			}
		}

		public int[] animal_attack_position_x
		{
			get
			{
				return this.animal_attack_position_x_;
			}
		}

		public int[] animal_attack_position_y
		{
			get
			{
				return this.animal_attack_position_y_;
			}
		}

		public float[] first_happen_para
		{
			get
			{
				return this.first_happen_para_;
			}
		}

		public float[] second_happen_para
		{
			get
			{
				return this.second_happen_para_;
			}
		}

		public float[] third_happen_para
		{
			get
			{
				return this.third_happen_para_;
			}
		}

		public float[] forth_happen_para
		{
			get
			{
				return this.forth_happen_para_;
			}
		}

		public string[] first_happen_desc
		{
			get
			{
				return this.first_happen_desc_;
			}
		}

		public string[] second_happen_desc
		{
			get
			{
				return this.second_happen_desc_;
			}
		}

		public string[] third_happen_desc
		{
			get
			{
				return this.third_happen_desc_;
			}
		}

		public string[] forth_happen_desc
		{
			get
			{
				return this.forth_happen_desc_;
			}
		}

		public string first_happen_freeze_desc
		{
			get
			{
				return this.first_happen_freeze_desc_;
			}
		}

		public string second_happen_freeze_desc
		{
			get
			{
				return this.second_happen_freeze_desc_;
			}
		}

		public string third_happen_freeze_desc
		{
			get
			{
				return this.third_happen_freeze_desc_;
			}
		}

		public string forth_happen_freeze_desc
		{
			get
			{
				return this.forth_happen_freeze_desc_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.first_happen_time_ = bs.ReadInt32();
			this.second_happen_time_ = bs.ReadInt32();
			this.third_happen_time_ = bs.ReadInt32();
			this.forth_happen_time_ = bs.ReadInt32();
			this.animal_attack_time_min_ = bs.ReadInt32();
			this.animal_attack_time_max_ = bs.ReadInt32();
			this.animal_warn_time_ = bs.ReadInt32();
			this.animal_attack_position_x_ = bs.ReadInt32Array();
			this.animal_attack_position_y_ = bs.ReadInt32Array();
			this.first_happen_para_ = bs.ReadFloatArray();
			this.second_happen_para_ = bs.ReadFloatArray();
			this.third_happen_para_ = bs.ReadFloatArray();
			this.forth_happen_para_ = bs.ReadFloatArray();
			this.first_happen_desc_ = bs.ReadStringArray();
			this.second_happen_desc_ = bs.ReadStringArray();
			this.third_happen_desc_ = bs.ReadStringArray();
			this.forth_happen_desc_ = bs.ReadStringArray();
			// The four single freeze texts are the last fields before the marker. Any shift in an
			// earlier read also moves the marker read, so the 21930 comparison is then made
			// against the wrong bytes.
			this.first_happen_freeze_desc_ = bs.ReadString();
			this.second_happen_freeze_desc_ = bs.ReadString();
			this.third_happen_freeze_desc_ = bs.ReadString();
			this.forth_happen_freeze_desc_ = bs.ReadString();
			int num = bs.ReadInt32();
			bool result;
			// A false return leaves the instance out of ms_table, so Get for its id then logs an
			// error and returns null.
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				animal_attack_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(animal_attack_def rec)
		{
			bool result;
			if (animal_attack_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"animal_attack_def"
				});
				result = false;
			}
			else
			{
				animal_attack_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static animal_attack_def Get(int id)
		{
			animal_attack_def result;
			if (animal_attack_def.ms_table.TryGetValue(id, out result))
			{
				result = animal_attack_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"animal_attack_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new animal_attack_def();
		}

		/// <summary>
		/// One static table for the type: it holds every raid rules row registered so far, keyed by
		/// id, and Add never overwrites an entry.
		/// </summary>
		public static Dictionary<int, animal_attack_def> ms_table = new Dictionary<int, animal_attack_def>();
	}
}
