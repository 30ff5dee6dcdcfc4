/*
 * Loads skin rows from a BinaryStream into a static dictionary keyed by id. Each row has three
 * strings and two int arrays of attribute ids and values. ReadFromStream reads these in order,
 * requires 21930 after them and then calls Add. Get returns a stored row or null.
 */
using System.Collections.Generic;

namespace CSV
{
    public class system_mall_home_skin_def : CSVRecord
    {


        
        /// <summary>
		/// 名字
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
		/// 改变属性id
		/// </summary>
        private int[] change_attribute_id_;

        /// <summary>
		/// 改变属性值
		/// </summary>
        private int[] change_attribute_value_;

        /// <summary>
        /// The shared store for all rows of this type. It is filled only by Add, which
        /// ReadFromStream calls after a successful check.
        /// </summary>
        public static Dictionary<int, system_mall_home_skin_def> ms_table = new Dictionary<int, system_mall_home_skin_def>();
        public system_mall_home_skin_def()
        {
		}

        
        /// <summary>
        /// 名字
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
        /// 改变属性id
        ///</summary>
        public int[] change_attribute_id
        {
            // Returns the same array instance the row holds. A caller that modifies it changes the
            // stored row.
            get { return change_attribute_id_; }
        }
        
        /// <summary>
        /// 改变属性值
        ///</summary>
        public int[] change_attribute_value
        {
            // Paired by name with change_attribute_id, but the two are read independently and
            // their lengths are not compared here.
            get { return change_attribute_value_; }
        }
        
        /// <summary>
        /// Reads the id, three strings and two int arrays, in this order, and then the check int.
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
            // The row is kept out of ms_table unless the value after the two arrays is exactly
            // 21930.
            if (test != 21930)
            {
                return false;
            }
            
            // The boolean from Add is ignored, so a duplicate id still yields true here after the
            // error is logged.
            Add(this);
            
            return true;
        }

        /// <summary>
        /// A second row with an existing id is rejected with a log entry, and the first stays in
        /// place.
        /// </summary>
        public static bool Add(system_mall_home_skin_def rec)
		{
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in system_mall_home_skin_def.csv", rec.id);
                return false;
            }
            ms_table.Add(rec.id, rec);
            return true;
		}
        
        /// <summary>
        /// A lookup miss logs and returns null.
        /// </summary>
        public static system_mall_home_skin_def Get(int id)
        {
            system_mall_home_skin_def rec;
            if (ms_table.TryGetValue(id, out rec))
            {
                return rec;
            }
            Log.Error("no id:{0} in system_mall_home_skin_def.csv", id);
            return null;
        }
        public static CSVRecord create()
        {
            return new system_mall_home_skin_def();
        }
    }
    
}
