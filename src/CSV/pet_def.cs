/*
 * Reads pet rows from a binary stream and registers each in a static table keyed by id, which Get
 * reads from afterward. ReadFromStream fills the fields in one fixed order, starting with name,
 * type, picture, hp bar and size. Food load and feed item, home attack type and vision, and
 * operation scope come next, then the combat block from hp to toughness_rand. Move speed and
 * home_attack_para follow, then three food costs, with the description last. A trailing marker
 * must match before Add is called, and Add keeps only the first row for each id.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One pet: name, text, where it may serve, picture and sound, food capacity and feed item, and how it fights and fits at home.
	/// </summary>
	public class pet_def : CSVRecord
	{
		/// <summary>
		/// Fields are private and set only in ReadFromStream; the getters give no way to change a
		/// loaded pet.
		/// </summary>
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
		private int hp_;
		private int harm_;
		private int harm_defend_;
		private float attack_speed_;
		private int accuracy_;
		private int double_hit_rand_;
		private float double_hit_power_;
		private int block_rand_;
		private int strike_back_rand_;
		private float strike_back_power_;
		private int defeat_rand_;
		private int crit_rand_;
		private float crit_power_;
		private int toughness_rand_;
		private float move_speed_;
		private float home_attack_para_;
		private int day_food_cost_;
		private int fight_food_cost_;
		private int die_food_cost_;
		private string pet_desc_;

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

		public int hp
		{
			get
			{
				return this.hp_;
			}
		}

		public int harm
		{
			get
			{
				return this.harm_;
			}
		}

		public int harm_defend
		{
			get
			{
				return this.harm_defend_;
			}
		}

		public float attack_speed
		{
			get
			{
				return this.attack_speed_;
			}
		}

		public int accuracy
		{
			get
			{
				return this.accuracy_;
			}
		}

		public int double_hit_rand
		{
			get
			{
				return this.double_hit_rand_;
			}
		}

		public float double_hit_power
		{
			get
			{
				return this.double_hit_power_;
			}
		}

		public int block_rand
		{
			get
			{
				return this.block_rand_;
			}
		}

		public int strike_back_rand
		{
			get
			{
				return this.strike_back_rand_;
			}
		}

		public float strike_back_power
		{
			get
			{
				return this.strike_back_power_;
			}
		}

		public int defeat_rand
		{
			get
			{
				return this.defeat_rand_;
			}
		}

		public int crit_rand
		{
			get
			{
				return this.crit_rand_;
			}
		}

		public float crit_power
		{
			get
			{
				return this.crit_power_;
			}
		}

		public int toughness_rand
		{
			get
			{
				return this.toughness_rand_;
			}
		}

		public float move_speed
		{
			get
			{
				return this.move_speed_;
			}
		}

		public float home_attack_para
		{
			get
			{
				return this.home_attack_para_;
			}
		}

		public int day_food_cost
		{
			get
			{
				return this.day_food_cost_;
			}
		}

		public int fight_food_cost
		{
			get
			{
				return this.fight_food_cost_;
			}
		}

		public int die_food_cost
		{
			get
			{
				return this.die_food_cost_;
			}
		}

		public string pet_desc
		{
			get
			{
				return this.pet_desc_;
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
			// home_attack_vision is read right after home_attack_type here, whereas monster_def
			// reads its vision as the final field. Copying one reader's order into the other would
			// misplace values.
			this.home_attack_type_ = bs.ReadInt32();
			this.home_attack_vision_ = bs.ReadFloat();
			this.operation_scope_x_ = bs.ReadInt32();
			this.operation_scope_y_ = bs.ReadInt32();
			// From hp through toughness_rand, the reads match monster_def and monster_riddle_def
			// in order and in int or float type.
			this.hp_ = bs.ReadInt32();
			this.harm_ = bs.ReadInt32();
			this.harm_defend_ = bs.ReadInt32();
			this.attack_speed_ = bs.ReadFloat();
			this.accuracy_ = bs.ReadInt32();
			this.double_hit_rand_ = bs.ReadInt32();
			this.double_hit_power_ = bs.ReadFloat();
			this.block_rand_ = bs.ReadInt32();
			this.strike_back_rand_ = bs.ReadInt32();
			this.strike_back_power_ = bs.ReadFloat();
			this.defeat_rand_ = bs.ReadInt32();
			this.crit_rand_ = bs.ReadInt32();
			this.crit_power_ = bs.ReadFloat();
			this.toughness_rand_ = bs.ReadInt32();
			this.move_speed_ = bs.ReadFloat();
			this.home_attack_para_ = bs.ReadFloat();
			// The three food costs are ints read after the float home_attack_para. pet_desc
			// follows as the last field, after the stats rather than next to the name.
			this.day_food_cost_ = bs.ReadInt32();
			this.fight_food_cost_ = bs.ReadInt32();
			this.die_food_cost_ = bs.ReadInt32();
			this.pet_desc_ = bs.ReadString();
			// The row is stored only when this int is 21930; otherwise false is returned and the
			// pet never reaches ms_table.
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				// A duplicate id is logged by Add, yet this method still returns true.
				pet_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(pet_def rec)
		{
			bool result;
			// For two pets with id 9, the second is logged with id 9 and pet_def and is dropped.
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
			// The indexer read repeats the TryGetValue result. On a miss the caller gets null and
			// must check for it.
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
			// Empty pet whose fields stay at their defaults until ReadFromStream fills them.
			return new pet_def();
		}

		/// <summary>
		/// Static and shared across all pets; nothing here removes or replaces an entry.
		/// </summary>
		public static Dictionary<int, pet_def> ms_table = new Dictionary<int, pet_def>();
	}
}
