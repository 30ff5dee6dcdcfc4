/*
 * Reads one raid pool row from a BinaryStream (two day bounds followed by two int arrays) and
 * keeps it in the static ms_table by id when the trailing marker matches. Get finds a pool by id,
 * logging and returning null on a miss. Picking the pool for a given day is not done in this
 * class.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One pool of home raids: the day range it applies to and the raid contents it picks from with their weights out of 10000.
	/// </summary>
	public class animal_attack_days : CSVRecord
	{
		private int days_min_;
		private int days_max_;
		private int[] monster_seq_;
		private int[] monster_rand_;

		public animal_attack_days()
		{
		}

		public int days_min
		{
			get
			{
				return this.days_min_;
			}
		}

		/// <summary>
		/// Exclusive upper day; -1 means no upper bound.
		/// </summary>
		public int days_max
		{
			get
			{
				return this.days_max_;
			}
		}

		public int[] monster_seq
		{
			get
			{
				return this.monster_seq_;
			}
		}

		public int[] monster_rand
		{
			get
			{
				return this.monster_rand_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.days_min_ = bs.ReadInt32();
			// Read straight after days_min_ as a plain int. There is no ordering check between the
			// two bounds, and the value is stored exactly as the stream holds it.
			this.days_max_ = bs.ReadInt32();
			this.monster_seq_ = bs.ReadInt32Array();
			// monster_seq_ and monster_rand_ are read as two independent arrays. Whether each
			// weight lines up with a content id by index is not checked here.
			this.monster_rand_ = bs.ReadInt32Array();
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				animal_attack_days.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(animal_attack_days rec)
		{
			bool result;
			if (animal_attack_days.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"animal_attack_days"
				});
				result = false;
			}
			else
			{
				animal_attack_days.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static animal_attack_days Get(int id)
		{
			animal_attack_days result;
			if (animal_attack_days.ms_table.TryGetValue(id, out result))
			{
				result = animal_attack_days.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"animal_attack_days"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new animal_attack_days();
		}

		public static Dictionary<int, animal_attack_days> ms_table = new Dictionary<int, animal_attack_days>();
	}
}
