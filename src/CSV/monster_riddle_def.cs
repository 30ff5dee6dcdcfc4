/*
 * Reads boss or wandering creature rows from a binary stream and fills the fields in a fixed
 * order. Each row is registered in a static table keyed by id once its trailing marker checks out.
 * Get then serves rows by id and returns null with a logged error when the id was never loaded.
 * The combat fields from hp through toughness_rand run in the same order and types as in
 * monster_def. Here they follow the map position, not the hp bar and drop values.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One boss or wandering creature shown on the world map with its name, picture, size, drop and map position.
	/// </summary>
	public class monster_riddle_def : CSVRecord
	{
		private string monster_name_;
		private string monster_desc_;
		/// <summary>
		/// Set only in ReadFromStream and exposed read-only, so a loaded row does not change.
		/// </summary>
		private int res_id_;
		private int size_;
		private int drop_id_;
		private int instance_position_x_;
		private int instance_position_y_;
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

		public monster_riddle_def()
		{
		}

		public string monster_name
		{
			get
			{
				return this.monster_name_;
			}
		}

		public string monster_desc
		{
			get
			{
				return this.monster_desc_;
			}
		}

		public int res_id
		{
			get
			{
				return this.res_id_;
			}
		}

		public int size
		{
			get
			{
				return this.size_;
			}
		}

		public int drop_id
		{
			get
			{
				return this.drop_id_;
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

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.monster_name_ = bs.ReadString();
			this.monster_desc_ = bs.ReadString();
			this.res_id_ = bs.ReadInt32();
			this.size_ = bs.ReadInt32();
			this.drop_id_ = bs.ReadInt32();
			// Map position is read as two ints, while the nameplate table reads its coordinates as
			// floats.
			this.instance_position_x_ = bs.ReadInt32();
			this.instance_position_y_ = bs.ReadInt32();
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
			// Any value other than 21930 makes the method return false without storing the row.
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				// Returns true even when Add refuses the id, because the result of Add is dropped
				// here.
				monster_riddle_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(monster_riddle_def rec)
		{
			bool result;
			// For two rows with id 3, the second is logged with id 3 and monster_riddle_def and is
			// not stored.
			if (monster_riddle_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"monster_riddle_def"
				});
				result = false;
			}
			else
			{
				monster_riddle_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static monster_riddle_def Get(int id)
		{
			monster_riddle_def result;
			// The indexer lookup repeats what TryGetValue found, and callers get null on a miss.
			if (monster_riddle_def.ms_table.TryGetValue(id, out result))
			{
				result = monster_riddle_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"monster_riddle_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			// Blank instance for ReadFromStream to fill; it enters the table only if that read
			// succeeds.
			return new monster_riddle_def();
		}

		/// <summary>
		/// Static table shared by all rows of this type; nothing here removes entries.
		/// </summary>
		public static Dictionary<int, monster_riddle_def> ms_table = new Dictionary<int, monster_riddle_def>();
	}
}
