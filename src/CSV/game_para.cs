/*
 * Keeps each loaded tuning value in a public static table keyed by id. create makes the record and
 * ReadFromStream fills it. The record enters the table through Add when the trailing check value
 * matches, and Get reads it back.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One global tuning value of the game, looked up by its fixed id.
	/// </summary>
	public class game_para : CSVRecord
	{
		private float para_;

		public game_para()
		{
		}

		public float para
		{
			get
			{
				return this.para_;
			}
		}

		/// <summary>
		/// The stream holds an id and one float, then the check value. If that value is anything
		/// but 21930, the record stays out of the table and false is returned.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.para_ = bs.ReadFloat();
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				game_para.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(game_para rec)
		{
			bool result;
			if (game_para.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"game_para"
				});
				result = false;
			}
			else
			{
				game_para.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static game_para Get(int id)
		{
			game_para result;
			if (game_para.ms_table.TryGetValue(id, out result))
			{
				result = game_para.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"game_para"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new game_para();
		}

		public static Dictionary<int, game_para> ms_table = new Dictionary<int, game_para>();
	}
}
