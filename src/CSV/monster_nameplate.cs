/*
 * Reads scene-map nameplate rows from a binary stream, each an id, a picture id and two float
 * coordinates. Each valid row is stored in a static table keyed by id for Get.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One creature nameplate on a scene map: its picture and its position on the map.
	/// </summary>
	public class monster_nameplate : CSVRecord
	{
		private int res_id_;
		private float coordinate_x_;
		private float coordinate_y_;

		public monster_nameplate()
		{
		}

		public int res_id
		{
			get
			{
				return this.res_id_;
			}
		}

		public float coordinate_x
		{
			get
			{
				return this.coordinate_x_;
			}
		}

		public float coordinate_y
		{
			get
			{
				return this.coordinate_y_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.res_id_ = bs.ReadInt32();
			this.coordinate_x_ = bs.ReadFloat();
			this.coordinate_y_ = bs.ReadFloat();
			// The row counts only when this trailing int is 21930; otherwise false is returned and
			// nothing is stored.
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				monster_nameplate.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(monster_nameplate rec)
		{
			bool result;
			// Duplicate ids are logged and refused, and the row loaded first is kept.
			if (monster_nameplate.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"monster_nameplate"
				});
				result = false;
			}
			else
			{
				monster_nameplate.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static monster_nameplate Get(int id)
		{
			monster_nameplate result;
			// A miss logs the id with the table name and returns null.
			if (monster_nameplate.ms_table.TryGetValue(id, out result))
			{
				result = monster_nameplate.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"monster_nameplate"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new monster_nameplate();
		}

		/// <summary>
		/// Shared by every instance and filled only through Add.
		/// </summary>
		public static Dictionary<int, monster_nameplate> ms_table = new Dictionary<int, monster_nameplate>();
	}
}
