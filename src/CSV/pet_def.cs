using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One pet: name, where it may serve, picture and sound, food capacity and feed item, and how it fights and fits at home.
	/// </summary>
	public class pet_def : CSVRecord
	{
		private string pet_name_;
		private int type_;
		private int res_id_;
		private int event_hp_bar_y_;
		private int size_;
		private int food_load_;
		private int feed_item_;
		private int home_attack_type_;
		private float home_attack_vision_;
		private int operation_scope_x_;
		private int operation_scope_y_;

		public pet_def()
		{
		}

		public string pet_name
		{
			get
			{
				return this.pet_name_;
			}
		}

		/// <summary>
		/// 1: only goes out with the hero; 2: only placed at home; 3: both.
		/// </summary>
		public int type
		{
			get
			{
				return this.type_;
			}
		}

		public int res_id
		{
			get
			{
				return this.res_id_;
			}
		}

		public int event_hp_bar_y
		{
			get
			{
				return this.event_hp_bar_y_;
			}
		}

		public int size
		{
			get
			{
				return this.size_;
			}
		}

		public int food_load
		{
			get
			{
				return this.food_load_;
			}
		}

		public int feed_item
		{
			get
			{
				return this.feed_item_;
			}
		}

		/// <summary>
		/// 2: hits one raider in range; 3: hits every raider in range; other values do not attack.
		/// </summary>
		public int home_attack_type
		{
			get
			{
				return this.home_attack_type_;
			}
		}

		public float home_attack_vision
		{
			get
			{
				return this.home_attack_vision_;
			}
		}

		public int operation_scope_x
		{
			get
			{
				return this.operation_scope_x_;
			}
		}

		public int operation_scope_y
		{
			get
			{
				return this.operation_scope_y_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.pet_name_ = bs.ReadString();
			this.type_ = bs.ReadInt32();
			this.res_id_ = bs.ReadInt32();
			this.event_hp_bar_y_ = bs.ReadInt32();
			this.size_ = bs.ReadInt32();
			this.food_load_ = bs.ReadInt32();
			this.feed_item_ = bs.ReadInt32();
			this.home_attack_type_ = bs.ReadInt32();
			this.home_attack_vision_ = bs.ReadFloat();
			this.operation_scope_x_ = bs.ReadInt32();
			this.operation_scope_y_ = bs.ReadInt32();
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				pet_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(pet_def rec)
		{
			bool result;
			if (pet_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"pet_def"
				});
				result = false;
			}
			else
			{
				pet_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static pet_def Get(int id)
		{
			pet_def result;
			if (pet_def.ms_table.TryGetValue(id, out result))
			{
				result = pet_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"pet_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new pet_def();
		}

		public static Dictionary<int, pet_def> ms_table = new Dictionary<int, pet_def>();
	}
}
