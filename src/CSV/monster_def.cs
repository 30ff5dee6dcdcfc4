using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One creature of the scenes and the home raids: name, description, picture, hp bar height, sound size, whether it strikes back and its raid drop.
	/// </summary>
	public class monster_def : CSVRecord
	{
		private string monster_name_;
		private string monster_explain_;
		private int res_id_;
		private int event_hp_bar_y_;
		private int size_;
		private int monster_ai_type_;
		private int animal_attack_drop_id_;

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

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.monster_name_ = bs.ReadString();
			this.monster_explain_ = bs.ReadString();
			this.res_id_ = bs.ReadInt32();
			this.event_hp_bar_y_ = bs.ReadInt32();
			this.size_ = bs.ReadInt32();
			this.monster_ai_type_ = bs.ReadInt32();
			this.animal_attack_drop_id_ = bs.ReadInt32();
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				monster_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(monster_def rec)
		{
			bool result;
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
			return new monster_def();
		}

		public static Dictionary<int, monster_def> ms_table = new Dictionary<int, monster_def>();
	}
}
