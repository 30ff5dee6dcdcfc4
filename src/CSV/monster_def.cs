/*
 * Holds creature rows read from a binary stream and keeps every loaded row in a static table keyed
 * by id. ReadFromStream fills the private fields in a fixed order and checks a trailing marker
 * value. It then hands the record to Add, which rejects a repeated id, and Get later looks rows up
 * by id. create supplies the blank instance that ReadFromStream fills, so a row must be read
 * before Get can find it. The fields have no setters, so a loaded row keeps its values.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One creature of the scenes and the home raids: name, description, picture, hp bar height, sound size, whether it strikes back and its raid drop.
	/// </summary>
	public class monster_def : CSVRecord
	{
		/// <summary>
		/// Every field is private and has only a getter; ReadFromStream is the only place that
		/// writes them.
		/// </summary>
		private string monster_name_;
		private string monster_explain_;
		private int res_id_;
		private int event_hp_bar_y_;
		private int size_;
		private int monster_ai_type_;
		private int animal_attack_drop_id_;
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
		private float home_attack_vision_;

		public monster_def()
		{
		}

		public string monster_name
		{
			get
			{
				return this.monster_name_;
			}
		}

		public string monster_explain
		{
			get
			{
				return this.monster_explain_;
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

		/// <summary>
		/// 0: never strikes back in an event; any other value adds a counterattack each round.
		/// </summary>
		public int monster_ai_type
		{
			get
			{
				return this.monster_ai_type_;
			}
		}

		public int animal_attack_drop_id
		{
			get
			{
				return this.animal_attack_drop_id_;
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

		public float home_attack_vision
		{
			get
			{
				return this.home_attack_vision_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			// The reads run strictly in this order, so they must match the field order of the
			// stream. Moving or inserting one read shifts every later value and mixes up the int
			// and float slots.
			this.id_ = bs.ReadInt32();
			this.monster_name_ = bs.ReadString();
			this.monster_explain_ = bs.ReadString();
			this.res_id_ = bs.ReadInt32();
			this.event_hp_bar_y_ = bs.ReadInt32();
			this.size_ = bs.ReadInt32();
			this.monster_ai_type_ = bs.ReadInt32();
			this.animal_attack_drop_id_ = bs.ReadInt32();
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
			this.home_attack_vision_ = bs.ReadFloat();
			// The trailing int is compared with 21930, and any other value returns false before
			// Add. A row read out of step with its layout therefore never enters ms_table.
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				// The result of Add is not used, so a repeated id is logged and dropped while this
				// method still returns true.
				monster_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(monster_def rec)
		{
			bool result;
			// The first record with an id wins. For a second row with id 5, the message names id 5
			// and monster_def, and the table keeps the first row.
			if (monster_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"monster_def"
				});
				result = false;
			}
			else
			{
				monster_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static monster_def Get(int id)
		{
			monster_def result;
			// The indexer read repeats the value TryGetValue already gave. A missing id, say 7, is
			// logged with the table name and null is returned, so callers must check for null.
			if (monster_def.ms_table.TryGetValue(id, out result))
			{
				result = monster_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"monster_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			// Returns an empty record with default fields; it is not in ms_table until
			// ReadFromStream succeeds.
			return new monster_def();
		}

		/// <summary>
		/// Static and shared by all records of this type. Only Add inserts, and nothing here
		/// removes or clears entries, so reading the same data twice logs every id as a duplicate.
		/// </summary>
		public static Dictionary<int, monster_def> ms_table = new Dictionary<int, monster_def>();
	}
}
