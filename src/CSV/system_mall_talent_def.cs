/*
 * Loads talent rows from a BinaryStream into a static dictionary by id. Each row has three strings
 * plus parallel-named int arrays of attribute ids and values. ReadFromStream accepts a row only
 * when 21930 follows its fields, then calls Add. Get looks rows up.
 */
using System.Collections.Generic;

namespace CSV
{
    public class system_mall_talent_def : CSVRecord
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
		/// 增加属性
		/// </summary>
        private int[] change_attribute_id_;

        /// <summary>
		/// 增加属性值
		/// </summary>
        private int[] change_attribute_value_;

        /// <summary>
        /// Holds every accepted row of this type. It is shared across the program and filled only
        /// by Add.
        /// </summary>
        public static Dictionary<int, system_mall_talent_def> ms_table = new Dictionary<int, system_mall_talent_def>();
        public system_mall_talent_def()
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
        /// 增加属性
        ///</summary>
        public int[] change_attribute_id
        {
            // Returns the stored array itself, so editing it affects every later reader of the
            // row.
            get { return change_attribute_id_; }
        }
        
        /// <summary>
        /// 增加属性值
        ///</summary>
        public int[] change_attribute_value
        {
            // Its length is not checked against change_attribute_id here.
            get { return change_attribute_value_; }
        }
        
        /// <summary>
        /// Reads the id, three strings and two int arrays, followed by the check int. The order
        /// must match the stored data exactly.
        /// </summary>
        public override bool ReadFromStream(BinaryStream bs)
        {
            id_ = bs.ReadInt32();
            
            name_ = bs.ReadString();
            
            desc_ = bs.ReadString();
            
            function_desc_ = bs.ReadString();
            
            change_attribute_id_ = bs.ReadInt32Array();
            
            change_attribute_value_ = bs.ReadInt32Array();
            

            int test = bs.ReadInt32();
            // Any value other than 21930 returns false and keeps the row out of the table.
            if (test != 21930)
            {
                return false;
            }
            
            // Add's result is discarded, so a duplicate id still gives true here.
            Add(this);
            
            return true;
        }

        /// <summary>
        /// Leaves the first row in place for a repeated id and logs the clash.
        /// </summary>
        public static bool Add(system_mall_talent_def rec)
		{
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in system_mall_talent_def.csv", rec.id);
                return false;
            }
            ms_table.Add(rec.id, rec);
            return true;
		}
        
        /// <summary>
        /// Null, plus an error in the log, for an unknown id.
        /// </summary>
        public static system_mall_talent_def Get(int id)
        {
            system_mall_talent_def rec;
            if (ms_table.TryGetValue(id, out rec))
            {
                return rec;
            }
            Log.Error("no id:{0} in system_mall_talent_def.csv", id);
            return null;
        }
        public static CSVRecord create()
        {
            return new system_mall_talent_def();
        }
    }
    
}
