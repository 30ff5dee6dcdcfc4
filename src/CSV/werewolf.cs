/*
 * Loads rows of the werewolf table from a binary stream and keeps them in a static id-keyed
 * lookup. create supplies a blank instance, ReadFromStream fills it and registers it through Add,
 * and Get later serves lookups, so the table has to be loaded before Get is called.
 */
using System.Collections.Generic;

namespace CSV {
	public class werewolf : CSVRecord
	{
        public static Dictionary<int, werewolf> ms_table = new Dictionary<int, werewolf>();
        
        private int happen_rand_;
        private int begin_time_;
        private int last_time_;
        private string desc_;

        public werewolf()
        {
        }

        public int happen_rand
        {
            get { return happen_rand_; }
        }
        public int begin_time
        {
            get { return begin_time_; }
        }
        public int last_time
        {
            get { return last_time_; }
        }
        public string desc
        {
            get { return desc_; }
        }

        public override bool ReadFromStream(BinaryStream bs)
		{
			
			// Fields are read in a fixed order that must match the stream layout. A trailing int
			// must equal 21930, or the read returns false before the record is registered.
			id_ = bs.ReadInt32();
            happen_rand_ = bs.ReadInt32();
            begin_time_ = bs.ReadInt32();
            last_time_ = bs.ReadInt32();
            desc_ = bs.ReadString();
            int end = bs.ReadInt32();
            if (end != 21930) return false;
			
            // A duplicate id is logged by Add and kept out of the table, yet this method still
            // returns true.
            Add(this);
            return true;
		}
        public static bool Add(werewolf rec)
        {
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in {1}.csv", rec.id, "werewolf");
                return false;
            }

            ms_table.Add(rec.id, rec);
            return true;
        }

        public static werewolf Get(int id)
        {
            werewolf rec = null;
            if (ms_table.TryGetValue(id, out rec))
                return rec;

            Log.Error("no id:{0} in {1}.csv", id, "werewolf");
            return null;
		}

        public static CSVRecord create()
		{
            return new werewolf();
		}
	}
}
