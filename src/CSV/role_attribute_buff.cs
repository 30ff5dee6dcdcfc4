/*
 * Reads state-effect rows into the static ms_table, keyed by id. Each row holds three texts, a
 * display flag and three hourly losses as ints, followed by the trailing check value. Accepted
 * rows go through Add, which logs and drops a repeated id. Get later returns a row or, after
 * logging, null.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One state effect on the hero (vigor, food, temperature, injury) with its texts and hourly losses.
	/// </summary>
	public class role_attribute_buff : CSVRecord
	{
		private string attri_buff_name_;
		private string effect_desc_;
		private string clear_tips_;
		private int is_disp_;
		private int reduce_hp_;
		private int reduce_food_;
		private int reduce_vigor_;

		public role_attribute_buff()
		{
		}

		public string attri_buff_name
		{
			get
			{
				return this.attri_buff_name_;
			}
		}

		public string effect_desc
		{
			get
			{
				return this.effect_desc_;
			}
		}

		public string clear_tips
		{
			get
			{
				return this.clear_tips_;
			}
		}

		public int is_disp
		{
			get
			{
				return this.is_disp_;
			}
		}

		public int reduce_hp
		{
			get
			{
				return this.reduce_hp_;
			}
		}

		public int reduce_food
		{
			get
			{
				return this.reduce_food_;
			}
		}

		public int reduce_vigor
		{
			get
			{
				return this.reduce_vigor_;
			}
		}

		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.attri_buff_name_ = bs.ReadString();
			this.effect_desc_ = bs.ReadString();
			this.clear_tips_ = bs.ReadString();
			// is_disp and the three losses are plain ints taken as stored; nothing here limits
			// their range or sign.
			this.is_disp_ = bs.ReadInt32();
			this.reduce_hp_ = bs.ReadInt32();
			this.reduce_food_ = bs.ReadInt32();
			this.reduce_vigor_ = bs.ReadInt32();
			int num = bs.ReadInt32();
			bool result;
			// A row whose trailing value is not 21930 returns false without being added, and
			// CSVManager reports it with its line number.
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				role_attribute_buff.Add(this);
				result = true;
			}
			return result;
		}

		public static bool Add(role_attribute_buff rec)
		{
			bool result;
			if (role_attribute_buff.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"role_attribute_buff"
				});
				result = false;
			}
			else
			{
				role_attribute_buff.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		public static role_attribute_buff Get(int id)
		{
			role_attribute_buff result;
			if (role_attribute_buff.ms_table.TryGetValue(id, out result))
			{
				result = role_attribute_buff.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"role_attribute_buff"
				});
				result = null;
			}
			return result;
		}

		/// <summary>
		/// CSVManager calls this through reflection once for each non-empty data line, so every row
		/// gets a fresh record to fill.
		/// </summary>
		public static CSVRecord create()
		{
			return new role_attribute_buff();
		}

		public static Dictionary<int, role_attribute_buff> ms_table = new Dictionary<int, role_attribute_buff>();
	}
}
