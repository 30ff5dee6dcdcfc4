/*
 * Loads fight and action text sets into a static table keyed by id. ReadFromStream reads four ints
 * and five string arrays in fixed order, then a trailing check value. A match passes the record to
 * Add, which keeps the first record for each id. Get serves the records afterwards and returns
 * null, with a logged error, for unknown ids.
 */
using System.Collections.Generic;

namespace CSV
{
	/// <summary>
	/// One set of fight and action texts for the hero, a pet or a monster in a kind of scene event.
	/// </summary>
	public class instance_event_desc : CSVRecord
	{
		/// <summary>
		/// target_type, event_desc_id, action_target and equipment are read as plain ints. This
		/// class gives them no meaning and resolves none of them.
		/// </summary>
		private int target_type_;
		private int event_desc_id_;
		private int action_target_;
		private int equipment_;
		/// <summary>
		/// The five text groups are independent string arrays, and nothing here ties their lengths
		/// together.
		/// </summary>
		private string[] attack_action_;
		private string[] being_attacked_action_;
		private string[] dodge_action_;
		private string[] success_result_desc_;
		private string[] fail_result_desc_;

		public instance_event_desc()
		{
		}

		public int target_type
		{
			get
			{
				return this.target_type_;
			}
		}

		public int event_desc_id
		{
			get
			{
				return this.event_desc_id_;
			}
		}

		public int action_target
		{
			get
			{
				return this.action_target_;
			}
		}

		public int equipment
		{
			get
			{
				return this.equipment_;
			}
		}

		public string[] attack_action
		{
			get
			{
				return this.attack_action_;
			}
		}

		public string[] being_attacked_action
		{
			get
			{
				return this.being_attacked_action_;
			}
		}

		public string[] dodge_action
		{
			get
			{
				return this.dodge_action_;
			}
		}

		public string[] success_result_desc
		{
			get
			{
				return this.success_result_desc_;
			}
		}

		public string[] fail_result_desc
		{
			get
			{
				return this.fail_result_desc_;
			}
		}

		/// <summary>
		/// Reads the id and four ints first. Then come the five arrays in the order the data stores
		/// them: attack, being attacked, dodge, success and fail. The check value follows last.
		/// </summary>
		public override bool ReadFromStream(BinaryStream bs)
		{
			this.id_ = bs.ReadInt32();
			this.target_type_ = bs.ReadInt32();
			this.event_desc_id_ = bs.ReadInt32();
			this.action_target_ = bs.ReadInt32();
			this.equipment_ = bs.ReadInt32();
			this.attack_action_ = bs.ReadStringArray();
			this.being_attacked_action_ = bs.ReadStringArray();
			this.dodge_action_ = bs.ReadStringArray();
			this.success_result_desc_ = bs.ReadStringArray();
			this.fail_result_desc_ = bs.ReadStringArray();
			int num = bs.ReadInt32();
			bool result;
			if (num != 21930)
			{
				result = false;
			}
			else
			{
				instance_event_desc.Add(this);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Refuses a second record whose id is already present, logging the id and the table name.
		/// </summary>
		public static bool Add(instance_event_desc rec)
		{
			bool result;
			if (instance_event_desc.ms_table.ContainsKey(rec.id))
			{
				Log.Error("same id:{0} has existed in {1}.csv", new object[]
				{
					rec.id,
					"instance_event_desc"
				});
				result = false;
			}
			else
			{
				instance_event_desc.ms_table.Add(rec.id, rec);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Returns null, after logging an error, for an id that was never added.
		/// </summary>
		public static instance_event_desc Get(int id)
		{
			instance_event_desc result;
			if (instance_event_desc.ms_table.TryGetValue(id, out result))
			{
				result = instance_event_desc.ms_table[id];
			}
			else
			{
				Log.Error("no id:{0} in {1}.csv", new object[]
				{
					id,
					"instance_event_desc"
				});
				result = null;
			}
			return result;
		}

		public static CSVRecord create()
		{
			return new instance_event_desc();
		}

		public static Dictionary<int, instance_event_desc> ms_table = new Dictionary<int, instance_event_desc>();
	}
}
