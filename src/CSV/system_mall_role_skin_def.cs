/*
 * Loads role skin rows from a BinaryStream, each with three strings and two int arrays, into a
 * static dictionary keyed by id. ReadFromStream reads the fields in order, checks a trailing 21930
 * and adds the row through Add. Get returns a stored row, or null after logging.
 */
using System.Collections.Generic;

namespace CSV
{
    public class system_mall_role_skin_def : CSVRecord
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
        /// The shared table of loaded rows. Add is its only writer in this class.
        /// </summary>
        public static Dictionary<int, system_mall_role_skin_def> ms_table = new Dictionary<int, system_mall_role_skin_def>();
        public system_mall_role_skin_def()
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
            // Gives out the stored array directly, so changes made through it persist in the row.
            get { return change_attribute_id_; }
        }
        
        /// <summary>
        /// 改变属性值
        ///</summary>
        public int[] change_attribute_value
        {
            // Read separately from change_attribute_id. This class does not enforce equal lengths.
            get { return change_attribute_value_; }
        }
        
        /// <summary>
        /// Reads the id, three strings and then two int arrays, in the same order the row was
        /// written.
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
            // The row is dropped, with false returned, unless the next int is 21930.
            if (test != 21930)
            {
                return false;
            }
            
            // A repeated id is logged by Add while ReadFromStream still returns true.
            Add(this);
            
            return true;
        }

        /// <summary>
        /// The first row with a given id is kept, and later ones return false.
        /// </summary>
        public static bool Add(system_mall_role_skin_def rec)
		{
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in system_mall_role_skin_def.csv", rec.id);
                return false;
            }
            ms_table.Add(rec.id, rec);
            return true;
		}
        
        /// <summary>
        /// A missing id logs an error and returns null.
        /// </summary>
        public static system_mall_role_skin_def Get(int id)
        {
            system_mall_role_skin_def rec;
            if (ms_table.TryGetValue(id, out rec))
            {
                return rec;
            }
            Log.Error("no id:{0} in system_mall_role_skin_def.csv", id);
            return null;
        }
        public static CSVRecord create()
        {
            return new system_mall_role_skin_def();
        }
    }
    
}
