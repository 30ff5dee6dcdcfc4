/*
 * Loads word_stock rows (an id plus two strings) from a binary stream into a static id-keyed
 * table, in the same way as the other CSV record classes: create makes an empty record,
 * ReadFromStream fills and registers it, and Get looks it up.
 */
using System.Collections.Generic;

namespace CSV {
	public class word_stock : CSVRecord
	{
        public static Dictionary<int, word_stock> ms_table = new Dictionary<int, word_stock>();
        
        private string desc_;
        private string tips_;

        public word_stock()
        {
        }

        public string desc
        {
            get { return desc_; }
        }
        public string tips
        {
            get { return tips_; }
        }

        public override bool ReadFromStream(BinaryStream bs)
		{
			
			// Read order is id, desc, tips, then a closing int that must be 21930. On a mismatch,
			// false is returned and nothing is added.
			id_ = bs.ReadInt32();
            desc_ = bs.ReadString();
            tips_ = bs.ReadString();
            int end = bs.ReadInt32();
            if (end != 21930) return false;
			
            Add(this);
            return true;
		}
        public static bool Add(word_stock rec)
        {
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in {1}.csv", rec.id, "word_stock");
                return false;
            }

            ms_table.Add(rec.id, rec);
            return true;
        }

        /// <summary>
        /// Returns null, after logging an error, when the id was never loaded.
        /// </summary>
        public static word_stock Get(int id)
        {
            word_stock rec = null;
            if (ms_table.TryGetValue(id, out rec))
                return rec;

            Log.Error("no id:{0} in {1}.csv", id, "word_stock");
            return null;
		}

        public static CSVRecord create()
		{
            return new word_stock();
		}
	}
}
