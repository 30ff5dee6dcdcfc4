/*
 * Loads the pages of the opening story into a static table keyed by id. create makes a blank
 * record and ReadFromStream fills it, calling Add once the trailing check value passes. Get
 * returns a page, or null after logging an error.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One page of the opening story with its text and background picture.
	/// </summary>
	public class game_start_story : CSVRecord
	{
		private string desc_;
		private int picture_;

		public game_start_story()
		{
		}

		public string desc
		{
			get
			{
				return this.desc_;
			}
		}

		public int picture
		{
			get
			{
				return this.picture_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.desc_ = bs.ReadString();
			this.picture_ = bs.ReadInt32();
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				// The bool from Add is not passed on. A page whose id is already in the table is
				// logged and left out, but this method still returns true, and the first page with
				// that id stays.
				game_start_story.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(game_start_story rec)
		{
			bool result;
			if (game_start_story.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"game_start_story"
				});
				result = false;
			}
			else
			{
				game_start_story.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static game_start_story Get(int id)
		{
			game_start_story result;
			if (game_start_story.ms_table.TryGetValue(id, out result))
			{
				result = game_start_story.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"game_start_story"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new game_start_story();
		}

		public static Dictionary<int, game_start_story> ms_table = new Dictionary<int, game_start_story>();
	}
}
