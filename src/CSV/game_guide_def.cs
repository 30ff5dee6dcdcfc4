/*
 * Holds tutorial hint records in one public static table keyed by id. create returns a new empty
 * record and ReadFromStream fills it by reading the fields in stream order. If the trailing check
 * value matches, ReadFromStream registers the record through Add. Get then serves lookups from the
 * same table.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One tutorial step's hint text and the position of its text box.
	/// </summary>
	public class game_guide_def : CSVRecord
	{
		private string desc_;
		private float x_ratio_;
		private float y_ratio_;

		public game_guide_def()
		{
		}

		public string desc
		{
			get
			{
				return this.desc_;
			}
		}

		public float x_ratio
		{
			get
			{
				return this.x_ratio_;
			}
		}

		public float y_ratio
		{
			get
			{
				return this.y_ratio_;
			}
		}

		/// <summary>
		/// Reads the id, the text and two floats in this fixed order. The order must match the
		/// stream layout, because each value is read straight after the previous one.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.desc_ = bs.ReadString();
			this.x_ratio_ = bs.ReadFloat();
			this.y_ratio_ = bs.ReadFloat();
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				game_guide_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(game_guide_def rec)
		{
			bool result;
			if (game_guide_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"game_guide_def"
				});
				result = false;
			}
			else
			{
				game_guide_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static game_guide_def Get(int id)
		{
			game_guide_def result;
			if (game_guide_def.ms_table.TryGetValue(id, out result))
			{
				result = game_guide_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"game_guide_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new game_guide_def();
		}

		public static Dictionary<int, game_guide_def> ms_table = new Dictionary<int, game_guide_def>();
	}
}
