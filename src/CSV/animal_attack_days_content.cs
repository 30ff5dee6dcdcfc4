/*
 * Decodes one raid content row from a BinaryStream into fourteen private fields behind read-only
 * properties. It registers the record in the static ms_table by id when the row ends with the
 * expected marker. The read order mixes ints, an int array, one float and three strings, so the
 * stream layout must match it exactly. Get later returns the record by id, or logs and returns
 * null.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One home raid: its raiders and boss, their number and stay, their target order, what they can take from the bag and the rewards for beating it.
	/// </summary>
	public class animal_attack_days_content : CSVRecord
	{
		private int monster_id_;
		private int boss_id_;
		private int monster_num_min_;
		private int monster_num_max_;
		private int monster_attack_defeat_time_;
		private int[] monster_attack_seq_;
		private int animal_attack_lost_rand_;
		private float animal_attack_lost_para_;
		private int animal_attack_lost_limit_;
		private int drop_id_;
		private int charge_drop_;
		private string animal_attack_desc_;
		private string animal_attack_strategy_desc_;
		private string animal_attack_monster_desc_;

		public animal_attack_days_content()
		{
		}

		public int monster_id
		{
			get
			{
				return this.monster_id_;
			}
		}

		public int boss_id
		{
			get
			{
				return this.boss_id_;
			}
		}

		public int monster_num_min
		{
			get
			{
				return this.monster_num_min_;
			}
		}

		public int monster_num_max
		{
			get
			{
				return this.monster_num_max_;
			}
		}

		public int monster_attack_defeat_time
		{
			get
			{
				return this.monster_attack_defeat_time_;
			}
		}

		public int[] monster_attack_seq
		{
			get
			{
				return this.monster_attack_seq_;
			}
		}

		public int animal_attack_lost_rand
		{
			get
			{
				return this.animal_attack_lost_rand_;
			}
		}

		public float animal_attack_lost_para
		{
			get
			{
				return this.animal_attack_lost_para_;
			}
		}

		public int animal_attack_lost_limit
		{
			get
			{
				return this.animal_attack_lost_limit_;
			}
		}

		public int drop_id
		{
			get
			{
				return this.drop_id_;
			}
		}

		public int charge_drop
		{
			get
			{
				return this.charge_drop_;
			}
		}

		public string animal_attack_desc
		{
			get
			{
				return this.animal_attack_desc_;
			}
		}

		public string animal_attack_strategy_desc
		{
			get
			{
				return this.animal_attack_strategy_desc_;
			}
		}

		public string animal_attack_monster_desc
		{
			get
			{
				return this.animal_attack_monster_desc_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.monster_id_ = bs.ReadInt32();
			this.boss_id_ = bs.ReadInt32();
			// The raider count bounds are stored as read; nothing here checks that the minimum is
			// at most the maximum.
			this.monster_num_min_ = bs.ReadInt32();
			this.monster_num_max_ = bs.ReadInt32();
			this.monster_attack_defeat_time_ = bs.ReadInt32();
			// This is the only array in the row; its place between monster_attack_defeat_time_ and
			// the loss fields is fixed by this read order.
			this.monster_attack_seq_ = bs.ReadInt32Array();
			this.animal_attack_lost_rand_ = bs.ReadInt32();
			// The loss parameter is the single float among the loss fields and is read with
			// ReadFloat, while the int fields on either side of it use ReadInt32.
			this.animal_attack_lost_para_ = bs.ReadFloat();
			this.animal_attack_lost_limit_ = bs.ReadInt32();
			this.drop_id_ = bs.ReadInt32();
			this.charge_drop_ = bs.ReadInt32();
			// The three texts come last before the marker, in the order desc, strategy, monster.
			this.animal_attack_desc_ = bs.ReadString();
			this.animal_attack_strategy_desc_ = bs.ReadString();
			this.animal_attack_monster_desc_ = bs.ReadString();
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				// Registration happens only after the marker check. If Add refuses a duplicate id,
				// the refusal is logged but does not change the true returned here.
				animal_attack_days_content.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(animal_attack_days_content rec)
		{
			bool result;
			if (animal_attack_days_content.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"animal_attack_days_content"
				});
				result = false;
			}
			else
			{
				animal_attack_days_content.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static animal_attack_days_content Get(int id)
		{
			animal_attack_days_content result;
			if (animal_attack_days_content.ms_table.TryGetValue(id, out result))
			{
				result = animal_attack_days_content.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"animal_attack_days_content"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new animal_attack_days_content();
		}

		/// <summary>
		/// Shared by all instances: ReadFromStream fills it and Get reads it, so rows must be
		/// loaded before any Get, or lookups log misses.
		/// </summary>
		public static Dictionary<int, animal_attack_days_content> ms_table = new Dictionary<int, animal_attack_days_content>();
	}
}
