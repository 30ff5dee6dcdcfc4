/*
 * Loads info-panel pages into a static table keyed by id. ReadFromStream reads a name, a type, two
 * more texts and four ints, then a trailing check value. Only a matching value lets Add store the
 * page, and the first page with a given id is the one kept. Get returns a page, or null after
 * logging an error.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One page of an escape-item info panel: texts, layout, picture, the record it unlocks and the pages its buttons lead to.
	/// </summary>
	public class island_left_auxiliary_event_def : CSVRecord
	{
		private string ui_name_;
		/// <summary>
		/// ui_type is read between the name and the description strings and kept as a raw int. This
		/// class assigns no layout to any of its values.
		/// </summary>
		private int ui_type_;
		private string ui_desc_;
		private string ui_button_;
		private int ui_picture_;
		private int drop_pic_id_;
		/// <summary>
		/// back_id and go_id are stored as raw ints. If one of them is passed to Get and is not in
		/// the table, Get logs an error and returns null.
		/// </summary>
		private int back_id_;
		private int go_id_;

		public island_left_auxiliary_event_def()
		{
		}

		public string ui_name
		{
			get
			{
				return this.ui_name_;
			}
		}

		public int ui_type
		{
			get
			{
				return this.ui_type_;
			}
		}

		public string ui_desc
		{
			get
			{
				return this.ui_desc_;
			}
		}

		public string ui_button
		{
			get
			{
				return this.ui_button_;
			}
		}

		public int ui_picture
		{
			get
			{
				return this.ui_picture_;
			}
		}

		public int drop_pic_id
		{
			get
			{
				return this.drop_pic_id_;
			}
		}

		public int back_id
		{
			get
			{
				return this.back_id_;
			}
		}

		public int go_id
		{
			get
			{
				return this.go_id_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.ui_name_ = bs.ReadString();
			this.ui_type_ = bs.ReadInt32();
			this.ui_desc_ = bs.ReadString();
			this.ui_button_ = bs.ReadString();
			this.ui_picture_ = bs.ReadInt32();
			this.drop_pic_id_ = bs.ReadInt32();
			this.back_id_ = bs.ReadInt32();
			this.go_id_ = bs.ReadInt32();
			int num = bs.ReadInt32();
			bool result;
			// Any trailing value other than 21930 returns false and keeps the page out of the
			// table.
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				island_left_auxiliary_event_def.Add(this);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// A second page with the same id is refused and logged with the id and the table name, and
		/// false is returned.
		/// </summary>
		public static bool Add(island_left_auxiliary_event_def rec)
		{
			bool result;
			if (island_left_auxiliary_event_def.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"island_left_auxiliary_event_def"
				});
				result = false;
			}
			else
			{
				island_left_auxiliary_event_def.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static island_left_auxiliary_event_def Get(int id)
		{
			island_left_auxiliary_event_def result;
			if (island_left_auxiliary_event_def.ms_table.TryGetValue(id, out result))
			{
				result = island_left_auxiliary_event_def.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"island_left_auxiliary_event_def"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new island_left_auxiliary_event_def();
		}

		public static Dictionary<int, island_left_auxiliary_event_def> ms_table = new Dictionary<int, island_left_auxiliary_event_def>();
	}
}
