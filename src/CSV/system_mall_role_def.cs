/*
 * Loads role rows from a BinaryStream, each with three strings and one int named open_role, and
 * keeps them in a static dictionary by id. ReadFromStream checks for a trailing 21930 before
 * calling Add, and Get returns the row or null.
 */
using System.Collections.Generic;

namespace CSV
{
    public class system_mall_role_def : CSVRecord
    {


        
        /// <summary>
		/// 名称
		/// </summary>
        private string name_;

        /// <summary>
		/// 描述
		/// </summary>
        private string desc_;

        /// <summary>
		/// 功能描述
		/// </summary>
        private string function_desc_;

        /// <summary>
		/// 形象
		/// </summary>
        private int open_role_;

        /// <summary>
        /// One dictionary for every row of this type, written only through Add.
        /// </summary>
        public static Dictionary<int, system_mall_role_def> ms_table = new Dictionary<int, system_mall_role_def>();
        public system_mall_role_def()
        {
		}

        
        /// <summary>
        /// 名称
        ///</summary>
        public string name
        {
            get { return name_; }
        }
        
        /// <summary>
        /// 描述
        ///</summary>
        public string desc
        {
            get { return desc_; }
        }
        
        /// <summary>
        /// 功能描述
        ///</summary>
        public string function_desc
        {
            get { return function_desc_; }
        }
        
        /// <summary>
        /// 形象
        ///</summary>
        public int open_role
        {
            // Returned exactly as read. This class does not look up anything with it.
            get { return open_role_; }
        }
        
        /// <summary>
        /// The order is the id, name, desc, function_desc and open_role, and then the check int.
        /// Any change to the row layout has to be mirrored here.
        /// </summary>
        public override bool ReadFromStream(BinaryStream bs)
        {
            id_ = bs.ReadInt32();
            
            name_ = bs.ReadString();
            
            desc_ = bs.ReadString();
            
            function_desc_ = bs.ReadString();
            
            open_role_ = bs.ReadInt32();
            

            int test = bs.ReadInt32();
            // A wrong check value returns false before Add, so the row is not stored.
            if (test != 21930)
            {
                return false;
            }
            
            // Duplicate ids are logged and skipped inside Add. The return value here stays true
            // either way.
            Add(this);
            
            return true;
        }

        /// <summary>
        /// Keeps the first row for each id.
        /// </summary>
        public static bool Add(system_mall_role_def rec)
		{
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in system_mall_role_def.csv", rec.id);
                return false;
            }
            ms_table.Add(rec.id, rec);
            return true;
		}
        
        /// <summary>
        /// Logs an error and gives null when the id is absent.
        /// </summary>
        public static system_mall_role_def Get(int id)
        {
            system_mall_role_def rec;
            if (ms_table.TryGetValue(id, out rec))
            {
                return rec;
            }
            Log.Error("no id:{0} in system_mall_role_def.csv", id);
            return null;
        }
        public static CSVRecord create()
        {
            return new system_mall_role_def();
        }
    }
    
}
