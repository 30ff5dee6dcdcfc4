/*
 * Loads the puzzle-spot layout rows into the static ms_table, keyed by id. ReadFromStream reads
 * six floats, then five ints, then a trailing check value. Add files the record unless its id is
 * already taken. Get hands a stored row back, or logs and returns null.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// The world-map puzzle spots (butterflies and two red points) with the tracker time and the items they use.
	/// </summary>
	public class riddle_pattern_def : CSVRecord
	{
		private float pattern_ratio_x_;
		private float pattern_ratio_y_;
		private float red_1_ratio_x_;
		private float red_1_ratio_y_;
		private float red_2_ratio_x_;
		private float red_2_ratio_y_;
		private int bio_track_time_;
		private int bio_track_item_type_;
		private int bio_track_item_id_;
		private int lock_red_material_type_;
		private int lock_red_material_id_;

		public riddle_pattern_def()
		{
		}

		public float pattern_ratio_x
		{
			get
			{
				return this.pattern_ratio_x_;
			}
		}

		public float pattern_ratio_y
		{
			get
			{
				return this.pattern_ratio_y_;
			}
		}

		public float red_1_ratio_x
		{
			get
			{
				return this.red_1_ratio_x_;
			}
		}

		public float red_1_ratio_y
		{
			get
			{
				return this.red_1_ratio_y_;
			}
		}

		public float red_2_ratio_x
		{
			get
			{
				return this.red_2_ratio_x_;
			}
		}

		public float red_2_ratio_y
		{
			get
			{
				return this.red_2_ratio_y_;
			}
		}

		public int bio_track_time
		{
			get
			{
				return this.bio_track_time_;
			}
		}

		public int bio_track_item_type
		{
			get
			{
				return this.bio_track_item_type_;
			}
		}

		public int bio_track_item_id
		{
			get
			{
				return this.bio_track_item_id_;
			}
		}

		public int lock_red_material_type
		{
			get
			{
				return this.lock_red_material_type_;
			}
		}

		public int lock_red_material_id
		{
			get
			{
				return this.lock_red_material_id_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			// The three x/y pairs are read as floats: first the pattern's pair, then the two red
			// points. The stream has no names, so the table's column order decides which value is
			// which.
			this.pattern_ratio_x_ = bs.ReadFloat();
			this.pattern_ratio_y_ = bs.ReadFloat();
			this.red_1_ratio_x_ = bs.ReadFloat();
			this.red_1_ratio_y_ = bs.ReadFloat();
			this.red_2_ratio_x_ = bs.ReadFloat();
			this.red_2_ratio_y_ = bs.ReadFloat();
			// The reads switch from ReadFloat to ReadInt32 here, so a column added or moved above
			// this point changes the type each later value is read with.
			this.bio_track_time_ = bs.ReadInt32();
			// Each item is read as a pair, type before id: first bio_track, then lock_red.
			this.bio_track_item_type_ = bs.ReadInt32();
			this.bio_track_item_id_ = bs.ReadInt32();
			this.lock_red_material_type_ = bs.ReadInt32();
			this.lock_red_material_id_ = bs.ReadInt32();
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				riddle_pattern_def.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(riddle_pattern_def rec)
		{
			bool result;
			if (riddle_pattern_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"riddle_pattern_def"
				});
				result = false;
			}
			else
			{
				riddle_pattern_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static riddle_pattern_def Get(int id)
		{
			riddle_pattern_def result;
			if (riddle_pattern_def.ms_table.TryGetValue(id, out result))
			{
				result = riddle_pattern_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"riddle_pattern_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new riddle_pattern_def();
		}

		/// <summary>
		/// CSVManager finds this field by name through reflection and clears it before loading, so
		/// a second load replaces the rows instead of reporting every id as a duplicate.
		/// </summary>
		public static Dictionary<int, riddle_pattern_def> ms_table = new Dictionary<int, riddle_pattern_def>();
	}
}
