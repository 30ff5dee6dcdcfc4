/*
 * Holds one row of the role_def table: names and descriptions plus a long list of numeric stats,
 * with Int32 for most columns and float for seven of them. ReadFromStream pulls the columns from a
 * BinaryStream in one fixed order, mixing string, Int32 and float reads, and keeps the row only
 * when the following Int32 equals 21930. Kept rows are placed in the shared static ms_table by
 * Add, keyed by id, and read back through Get. The create factory returns the blank instance that
 * is then filled by ReadFromStream.
 */
using System.Collections.Generic;

namespace CSV
{
	public class role_def : CSVRecord
	{
		/// <summary>
		/// The backing fields have no setters; the only code here that writes them is
		/// ReadFromStream, which overwrites all of them if it is called again on the same instance.
		/// </summary>
		private string role_name_;
		private int sex_id_;
		private string role_career_;
		private string role_desc_;
		private int special_skill_;
		private string special_skill_desc_;
		private int hp_;
		private int vigor_;
		private int food_;
		/// <summary>
		/// harm, fire, thunder, poison and acid come as a run of five Int32 values, and the five
		/// matching _defend fields follow in the same order.
		/// </summary>
		private int harm_;
		private int fire_;
		private int thunder_;
		private int poison_;
		private int acid_;
		private int harm_defend_;
		private int fire_defend_;
		private int thunder_defend_;
		private int poison_defend_;
		private int acid_defend_;
		/// <summary>
		/// attack_speed, double_hit_power, strike_back_power, crit_power, move_speed,
		/// home_attack_para and home_attack_vision are the only float columns, and each must be
		/// read with ReadFloat, not ReadInt32.
		/// </summary>
		private float attack_speed_;
		private int accuracy_;
		private int shield_;
		/// <summary>
		/// Only double_hit, strike_back and crit pair a _rand value with a _power value; block,
		/// defeat and toughness have a _rand value alone.
		/// </summary>
		private int double_hit_rand_;
		private float double_hit_power_;
		private int block_rand_;
		private int strike_back_rand_;
		private float strike_back_power_;
		private int defeat_rand_;
		private int crit_rand_;
		private float crit_power_;
		private int toughness_rand_;
		private int log_level_;
		private int dig_level_;
		private int collect_level_;
		private float move_speed_;
		private int rain_resis_;
		private int temp_resis_;
		private int inner_injury_;
		private int outer_injury_;
		private float home_attack_para_;
		private float home_attack_vision_;
		private int home_attack_type_;
		/// <summary>
		/// In the stream, release_effect_type comes after the two fly_effect fields, not next to
		/// the other release fields, and ReadFromStream follows that order.
		/// </summary>
		private int release_effect_id_;
		private int release_effect_disp_type_;
		private int release_effect_frame_;
		private int fly_effect_id_;
		private int fly_effect_frame_;
		private int release_effect_type_;
		private int attacked_effect_id_;
		private int attacked_effect_frame_;
		private int attacked_effect_type_;
		private int partner_num_limit_;
		private int initial_role_;
		private int initial_role_is_open_;
		private int initial_role_pay_id_;
		/// <summary>
		/// Nothing in this class resolves this number; role_attribute_relation.Get looks rows up by
		/// that table's id, not by its attri_rela_id column.
		/// </summary>
		private int attri_rela_id_;

		public role_def()
		{
		}

		public string role_name
		{
			get
			{
				return this.role_name_;
			}
		}

		public int sex_id
		{
			get
			{
				return this.sex_id_;
			}
		}

		public string role_career
		{
			get
			{
				return this.role_career_;
			}
		}

		public string role_desc
		{
			get
			{
				return this.role_desc_;
			}
		}

		public int special_skill
		{
			get
			{
				return this.special_skill_;
			}
		}

		public string special_skill_desc
		{
			get
			{
				return this.special_skill_desc_;
			}
		}

		public int hp
		{
			get
			{
				return this.hp_;
			}
		}

		public int vigor
		{
			get
			{
				return this.vigor_;
			}
		}

		public int food
		{
			get
			{
				return this.food_;
			}
		}

		public int harm
		{
			get
			{
				return this.harm_;
			}
		}

		public int fire
		{
			get
			{
				return this.fire_;
			}
		}

		public int thunder
		{
			get
			{
				return this.thunder_;
			}
		}

		public int poison
		{
			get
			{
				return this.poison_;
			}
		}

		public int acid
		{
			get
			{
				return this.acid_;
			}
		}

		public int harm_defend
		{
			get
			{
				return this.harm_defend_;
			}
		}

		public int fire_defend
		{
			get
			{
				return this.fire_defend_;
			}
		}

		public int thunder_defend
		{
			get
			{
				return this.thunder_defend_;
			}
		}

		public int poison_defend
		{
			get
			{
				return this.poison_defend_;
			}
		}

		public int acid_defend
		{
			get
			{
				return this.acid_defend_;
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

		public int shield
		{
			get
			{
				return this.shield_;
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

		public int log_level
		{
			get
			{
				return this.log_level_;
			}
		}

		public int dig_level
		{
			get
			{
				return this.dig_level_;
			}
		}

		public int collect_level
		{
			get
			{
				return this.collect_level_;
			}
		}

		public float move_speed
		{
			get
			{
				return this.move_speed_;
			}
		}

		public int rain_resis
		{
			get
			{
				return this.rain_resis_;
			}
		}

		public int temp_resis
		{
			get
			{
				return this.temp_resis_;
			}
		}

		public int inner_injury
		{
			get
			{
				return this.inner_injury_;
			}
		}

		public int outer_injury
		{
			get
			{
				return this.outer_injury_;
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

		public int home_attack_type
		{
			get
			{
				return this.home_attack_type_;
			}
		}

		public int release_effect_id
		{
			get
			{
				return this.release_effect_id_;
			}
		}

		public int release_effect_disp_type
		{
			get
			{
				return this.release_effect_disp_type_;
			}
		}

		public int release_effect_frame
		{
			get
			{
				return this.release_effect_frame_;
			}
		}

		public int fly_effect_id
		{
			get
			{
				return this.fly_effect_id_;
			}
		}

		public int fly_effect_frame
		{
			get
			{
				return this.fly_effect_frame_;
			}
		}

		public int release_effect_type
		{
			get
			{
				return this.release_effect_type_;
			}
		}

		public int attacked_effect_id
		{
			get
			{
				return this.attacked_effect_id_;
			}
		}

		public int attacked_effect_frame
		{
			get
			{
				return this.attacked_effect_frame_;
			}
		}

		public int attacked_effect_type
		{
			get
			{
				return this.attacked_effect_type_;
			}
		}

		public int partner_num_limit
		{
			get
			{
				return this.partner_num_limit_;
			}
		}

		public int initial_role
		{
			get
			{
				return this.initial_role_;
			}
		}

		public int initial_role_is_open
		{
			get
			{
				return this.initial_role_is_open_;
			}
		}

		public int initial_role_pay_id
		{
			get
			{
				return this.initial_role_pay_id_;
			}
		}

		public int attri_rela_id
		{
			get
			{
				return this.attri_rela_id_;
			}
		}

		/// <summary>
		/// The read sequence is the binary row layout: each call consumes the next value, so the
		/// type of each read must match the column exactly, and a wrong type or order shifts every
		/// later field.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			// Four strings are spread through the layout (name, career, description, skill
			// description), so they are read one at a time between the Int32 reads rather than as
			// one block.
			this.role_name_ = bs.ReadString();
			this.sex_id_ = bs.ReadInt32();
			this.role_career_ = bs.ReadString();
			this.role_desc_ = bs.ReadString();
			this.special_skill_ = bs.ReadInt32();
			this.special_skill_desc_ = bs.ReadString();
			this.hp_ = bs.ReadInt32();
			this.vigor_ = bs.ReadInt32();
			this.food_ = bs.ReadInt32();
			this.harm_ = bs.ReadInt32();
			this.fire_ = bs.ReadInt32();
			this.thunder_ = bs.ReadInt32();
			this.poison_ = bs.ReadInt32();
			this.acid_ = bs.ReadInt32();
			this.harm_defend_ = bs.ReadInt32();
			this.fire_defend_ = bs.ReadInt32();
			this.thunder_defend_ = bs.ReadInt32();
			this.poison_defend_ = bs.ReadInt32();
			this.acid_defend_ = bs.ReadInt32();
			this.attack_speed_ = bs.ReadFloat();
			this.accuracy_ = bs.ReadInt32();
			this.shield_ = bs.ReadInt32();
			this.double_hit_rand_ = bs.ReadInt32();
			this.double_hit_power_ = bs.ReadFloat();
			this.block_rand_ = bs.ReadInt32();
			this.strike_back_rand_ = bs.ReadInt32();
			this.strike_back_power_ = bs.ReadFloat();
			this.defeat_rand_ = bs.ReadInt32();
			this.crit_rand_ = bs.ReadInt32();
			this.crit_power_ = bs.ReadFloat();
			this.toughness_rand_ = bs.ReadInt32();
			this.log_level_ = bs.ReadInt32();
			this.dig_level_ = bs.ReadInt32();
			this.collect_level_ = bs.ReadInt32();
			this.move_speed_ = bs.ReadFloat();
			this.rain_resis_ = bs.ReadInt32();
			this.temp_resis_ = bs.ReadInt32();
			this.inner_injury_ = bs.ReadInt32();
			this.outer_injury_ = bs.ReadInt32();
			this.home_attack_para_ = bs.ReadFloat();
			this.home_attack_vision_ = bs.ReadFloat();
			this.home_attack_type_ = bs.ReadInt32();
			this.release_effect_id_ = bs.ReadInt32();
			this.release_effect_disp_type_ = bs.ReadInt32();
			this.release_effect_frame_ = bs.ReadInt32();
			this.fly_effect_id_ = bs.ReadInt32();
			this.fly_effect_frame_ = bs.ReadInt32();
			this.release_effect_type_ = bs.ReadInt32();
			this.attacked_effect_id_ = bs.ReadInt32();
			this.attacked_effect_frame_ = bs.ReadInt32();
			this.attacked_effect_type_ = bs.ReadInt32();
			this.partner_num_limit_ = bs.ReadInt32();
			this.initial_role_ = bs.ReadInt32();
			this.initial_role_is_open_ = bs.ReadInt32();
			this.initial_role_pay_id_ = bs.ReadInt32();
			this.attri_rela_id_ = bs.ReadInt32();
			// attri_rela_id is the last column; the Int32 read after it decides acceptance. For
			// 21930 the row is added and true is returned; for anything else false is returned and
			// the row is not stored.
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				// Add's return value is ignored, so a duplicate id still makes this method return
				// true, and the only trace is the error Add logs.
				role_def.Add(this);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// The first row stored for an id wins; a later row with the same id, say 3, logs "same
		/// id:3 has existed in role_def.csv", returns false and is not stored.
		/// </summary>
		public static bool Add(role_def rec)
		{
			bool result;
			if (role_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"role_def"
				});
				result = false;
			}
			else
			{
				role_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// For a missing id, say 12, this logs "no id:12 in role_def.csv" and returns null rather
		/// than throwing, so every caller needs a null check.
		/// </summary>
		public static role_def Get(int id)
		{
			role_def result;
			if (role_def.ms_table.TryGetValue(id, out result))
			{
				result = role_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"role_def"
				});
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Returned as the CSVRecord base type; its fields hold default values (null strings, zero
		/// numbers) until ReadFromStream runs on it.
		/// </summary>
		public static CSVRecord create()
		{
			return new role_def();
		}

		/// <summary>
		/// One table is shared by the whole process; Add is the only code here that adds to it, and
		/// nothing here removes or clears entries.
		/// </summary>
		public static Dictionary<int, role_def> ms_table = new Dictionary<int, role_def>();
	}
}
