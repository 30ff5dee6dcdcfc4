/*
 * Holds one row of the season table: three text columns, indoor and outdoor temperature bounds,
 * four time-of-day temperature amendments, a day range, two Int32 arrays and two float day-time
 * bounds. ReadFromStream fills them from a BinaryStream in declaration order and accepts the row
 * only if the next Int32 equals 21930. An accepted row enters the static ms_table through Add,
 * keyed by id, and Get retrieves it. create returns an empty instance for ReadFromStream to fill.
 */
using System.Collections.Generic;

namespace CSV
{
	public class season : CSVRecord
	{
		private string season_name_;
		private string season_desc_;
		private string season_change_desc_;
		/// <summary>
		/// The low and up values are stored as read; nothing here requires low to be at most up.
		/// </summary>
		private int indoor_temp_low_;
		private int indoor_temp_up_;
		private int outdoor_temp_low_;
		private int outdoor_temp_up_;
		/// <summary>
		/// The four amendment values are separate Int32 columns read in the order morning, noon,
		/// afternoon, night.
		/// </summary>
		private int morning_temp_amend_;
		private int noon_temp_amend_;
		private int afternoon_temp_amend_;
		private int night_temp_amend_;
		private int include_day_low_;
		private int include_day_up_;
		/// <summary>
		/// Each array length comes from the stream, and the two arrays are not checked against each
		/// other.
		/// </summary>
		private int[] weather_happen_;
		private int[] prop_happen_;
		private int start_season_;
		/// <summary>
		/// These two columns are floats and come last before the trailing check, so they must be
		/// read with ReadFloat.
		/// </summary>
		private float day_time_begin_;
		private float day_time_end_;

		public season()
		{
		}

		public string season_name
		{
			get
			{
				return this.season_name_;
			}
		}

		public string season_desc
		{
			get
			{
				return this.season_desc_;
			}
		}

		public string season_change_desc
		{
			get
			{
				return this.season_change_desc_;
			}
		}

		public int indoor_temp_low
		{
			get
			{
				return this.indoor_temp_low_;
			}
		}

		public int indoor_temp_up
		{
			get
			{
				return this.indoor_temp_up_;
			}
		}

		public int outdoor_temp_low
		{
			get
			{
				return this.outdoor_temp_low_;
			}
		}

		public int outdoor_temp_up
		{
			get
			{
				return this.outdoor_temp_up_;
			}
		}

		public int morning_temp_amend
		{
			get
			{
				return this.morning_temp_amend_;
			}
		}

		public int noon_temp_amend
		{
			get
			{
				return this.noon_temp_amend_;
			}
		}

		public int afternoon_temp_amend
		{
			get
			{
				return this.afternoon_temp_amend_;
			}
		}

		public int night_temp_amend
		{
			get
			{
				return this.night_temp_amend_;
			}
		}

		public int include_day_low
		{
			get
			{
				return this.include_day_low_;
			}
		}

		public int include_day_up
		{
			get
			{
				return this.include_day_up_;
			}
		}

		public int[] weather_happen
		{
			get
			{
				return this.weather_happen_;
			}
		}

		public int[] prop_happen
		{
			get
			{
				return this.prop_happen_;
			}
		}

		public int start_season
		{
			get
			{
				return this.start_season_;
			}
		}

		public float day_time_begin
		{
			get
			{
				return this.day_time_begin_;
			}
		}

		public float day_time_end
		{
			get
			{
				return this.day_time_end_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			// The base-class id_ is read first, then each column in the order the fields are
			// declared; any change in order or type moves every later read off its column.
			this.id_ = bs.ReadInt32();
			this.season_name_ = bs.ReadString();
			this.season_desc_ = bs.ReadString();
			this.season_change_desc_ = bs.ReadString();
			this.indoor_temp_low_ = bs.ReadInt32();
			this.indoor_temp_up_ = bs.ReadInt32();
			this.outdoor_temp_low_ = bs.ReadInt32();
			this.outdoor_temp_up_ = bs.ReadInt32();
			this.morning_temp_amend_ = bs.ReadInt32();
			this.noon_temp_amend_ = bs.ReadInt32();
			this.afternoon_temp_amend_ = bs.ReadInt32();
			this.night_temp_amend_ = bs.ReadInt32();
			this.include_day_low_ = bs.ReadInt32();
			this.include_day_up_ = bs.ReadInt32();
			this.weather_happen_ = bs.ReadInt32Array();
			this.prop_happen_ = bs.ReadInt32Array();
			this.start_season_ = bs.ReadInt32();
			this.day_time_begin_ = bs.ReadFloat();
			this.day_time_end_ = bs.ReadFloat();
			// A trailing value of 21930 adds the row and returns true; any other value returns
			// false with the row left out of ms_table.
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				// The outcome of Add is not checked, so a duplicate id is reported only by Add's
				// log message while this method still returns true.
				season.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(season rec)
		{
			bool result;
			// When the id is already present the existing row stays and the new one is dropped;
			// for id 2 the log reads "same id:2 has existed in season.csv".
			if (season.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"season"
				});
				result = false;
			}
			else
			{
				season.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// An absent id, say 5, logs "no id:5 in season.csv" and yields null.
		/// </summary>
		public static season Get(int id)
		{
			season result;
			if (season.ms_table.TryGetValue(id, out result))
			{
				result = season.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"season"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new season();
		}

		public static Dictionary<int, season> ms_table = new Dictionary<int, season>();
	}
}
