/*
 * Holds one row of the role_attribute_relation table: two Int32 columns, a name, and fourteen
 * float arrays, one each for the season, weather, day/night and wake/sleep columns. ReadFromStream
 * fills every field from a BinaryStream in a fixed order and keeps the row only if the Int32 that
 * follows equals 21930. A kept row is registered through Add in the static ms_table under its id,
 * where Get finds it later. The create factory supplies the empty instance that ReadFromStream
 * fills.
 */
using System.Collections.Generic;

namespace CSV
{
	public class role_attribute_relation : CSVRecord
	{
		private int attri_rela_id_;
		private int attri_id_;
		private string attri_name_;
		/// <summary>
		/// Each array is stored exactly as read, with its length taken from the stream, and nothing
		/// here checks that the fourteen lengths agree.
		/// </summary>
		private float[] spring_;
		private float[] summer_;
		private float[] autumn_;
		private float[] winter_;
		private float[] sunshine_;
		private float[] rain_;
		private float[] cloud_;
		private float[] fog_;
		private float[] snow_;
		private float[] rainstorm_;
		private float[] day_;
		private float[] night_;
		private float[] wake_;
		private float[] sleep_;

		public role_attribute_relation()
		{
		}

		public int attri_rela_id
		{
			get
			{
				return this.attri_rela_id_;
			}
		}

		public int attri_id
		{
			get
			{
				return this.attri_id_;
			}
		}

		public string attri_name
		{
			get
			{
				return this.attri_name_;
			}
		}

		/// <summary>
		/// The getter hands out the stored array itself, so a caller that writes into it changes
		/// the row that every later Get returns.
		/// </summary>
		public float[] spring
		{
			get
			{
				return this.spring_;
			}
		}

		public float[] summer
		{
			get
			{
				return this.summer_;
			}
		}

		public float[] autumn
		{
			get
			{
				return this.autumn_;
			}
		}

		public float[] winter
		{
			get
			{
				return this.winter_;
			}
		}

		public float[] sunshine
		{
			get
			{
				return this.sunshine_;
			}
		}

		public float[] rain
		{
			get
			{
				return this.rain_;
			}
		}

		public float[] cloud
		{
			get
			{
				return this.cloud_;
			}
		}

		public float[] fog
		{
			get
			{
				return this.fog_;
			}
		}

		public float[] snow
		{
			get
			{
				return this.snow_;
			}
		}

		public float[] rainstorm
		{
			get
			{
				return this.rainstorm_;
			}
		}

		public float[] day
		{
			get
			{
				return this.day_;
			}
		}

		public float[] night
		{
			get
			{
				return this.night_;
			}
		}

		public float[] wake
		{
			get
			{
				return this.wake_;
			}
		}

		public float[] sleep
		{
			get
			{
				return this.sleep_;
			}
		}

		/// <summary>
		/// The id goes into the base-class field id_ first, then each column in declaration order;
		/// inserting, dropping or reordering a read shifts every later value, and the final check
		/// then reads from the wrong position.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.attri_rela_id_ = bs.ReadInt32();
			this.attri_id_ = bs.ReadInt32();
			this.attri_name_ = bs.ReadString();
			this.spring_ = bs.ReadFloatArray();
			this.summer_ = bs.ReadFloatArray();
			this.autumn_ = bs.ReadFloatArray();
			this.winter_ = bs.ReadFloatArray();
			this.sunshine_ = bs.ReadFloatArray();
			this.rain_ = bs.ReadFloatArray();
			this.cloud_ = bs.ReadFloatArray();
			this.fog_ = bs.ReadFloatArray();
			this.snow_ = bs.ReadFloatArray();
			this.rainstorm_ = bs.ReadFloatArray();
			this.day_ = bs.ReadFloatArray();
			this.night_ = bs.ReadFloatArray();
			this.wake_ = bs.ReadFloatArray();
			this.sleep_ = bs.ReadFloatArray();
			// With a trailing value of 21930 the row is added and true is returned; any other
			// value, such as 0, returns false and the filled instance never reaches ms_table.
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				// Add's result is discarded, so a row with a duplicate id still returns true here
				// and leaves only a logged error.
				role_attribute_relation.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(role_attribute_relation rec)
		{
			bool result;
			// For a duplicate id the row already in the table is kept and the new one is dropped,
			// e.g. a second id 4 logs "same id:4 has existed in role_attribute_relation.csv".
			if (role_attribute_relation.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"role_attribute_relation"
				});
				result = false;
			}
			else
			{
				role_attribute_relation.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Returns the row stored under id; for an absent id, say 9, it logs "no id:9 in
		/// role_attribute_relation.csv" and returns null, so callers must check the result.
		/// </summary>
		public static role_attribute_relation Get(int id)
		{
			role_attribute_relation result;
			if (role_attribute_relation.ms_table.TryGetValue(id, out result))
			{
				result = role_attribute_relation.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"role_attribute_relation"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new role_attribute_relation();
		}

		public static Dictionary<int, role_attribute_relation> ms_table = new Dictionary<int, role_attribute_relation>();
	}
}
