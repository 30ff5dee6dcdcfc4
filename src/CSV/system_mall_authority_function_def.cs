/*
 * Loads rows of function settings from a BinaryStream and keeps each loaded row in a static
 * dictionary keyed by id. ReadFromStream fills the private fields in a fixed order and requires a
 * trailing int equal to 21930 before it registers the row through Add. Get then looks rows up by
 * id. The public properties only read, so a row's values can come only from the stream.
 */
using System.Collections.Generic;

namespace CSV
{
    public class system_mall_authority_function_def : CSVRecord
    {


        
        /// <summary>
		/// 功能名称
		/// </summary>
        private string name_;

        /// <summary>
		/// 功能描述
		/// </summary>
        private string desc_;

        /// <summary>
		/// 功能类型
		/// </summary>
        private int function_type_;

        /// <summary>
		/// 功能参数1
		/// </summary>
        private float para1_;

        /// <summary>
		/// 功能参数2
		/// </summary>
        private float para2_;

        /// <summary>
		/// 功能参数3
		/// </summary>
        private float para3_;

        /// <summary>
		/// 功能参数4
		/// </summary>
        private float para4_;

        /// <summary>
		/// 功能参数5
		/// </summary>
        private float para5_;

        /// <summary>
        /// Shared by every instance and every caller. It starts empty and only Add puts entries in,
        /// so Get finds nothing until rows have been read.
        /// </summary>
        public static Dictionary<int, system_mall_authority_function_def> ms_table = new Dictionary<int, system_mall_authority_function_def>();
        public system_mall_authority_function_def()
        {
		}

        
        /// <summary>
        /// 功能名称
        ///</summary>
        public string name
        {
            get { return name_; }
        }
        
        /// <summary>
        /// 功能描述
        ///</summary>
        public string desc
        {
            get { return desc_; }
        }
        
        /// <summary>
        /// 功能类型
        ///</summary>
        public int function_type
        {
            get { return function_type_; }
        }
        
        /// <summary>
        /// 功能参数1
        ///</summary>
        public float para1
        {
            get { return para1_; }
        }
        
        /// <summary>
        /// 功能参数2
        ///</summary>
        public float para2
        {
            get { return para2_; }
        }
        
        /// <summary>
        /// 功能参数3
        ///</summary>
        public float para3
        {
            get { return para3_; }
        }
        
        /// <summary>
        /// 功能参数4
        ///</summary>
        public float para4
        {
            get { return para4_; }
        }
        
        /// <summary>
        /// 功能参数5
        ///</summary>
        public float para5
        {
            get { return para5_; }
        }
        
        /// <summary>
        /// The reads must follow the stored row exactly: after the id come two strings, an int and
        /// five floats. Adding, removing or reordering one field shifts every later read, including
        /// the 21930 check.
        /// </summary>
        public override bool ReadFromStream(BinaryStream bs)
        {
            // id_ is not declared in this class, so it comes from CSVRecord, and Add keys the
            // table on this value through rec.id.
            id_ = bs.ReadInt32();
            
            name_ = bs.ReadString();
            
            desc_ = bs.ReadString();
            
            function_type_ = bs.ReadInt32();
            
            para1_ = bs.ReadFloat();
            
            para2_ = bs.ReadFloat();
            
            para3_ = bs.ReadFloat();
            
            para4_ = bs.ReadFloat();
            
            para5_ = bs.ReadFloat();
            

            int test = bs.ReadInt32();
            // When the int after the last field is not 21930, the read fails before Add. The
            // object keeps the fields already assigned but never reaches ms_table.
            if (test != 21930)
            {
                return false;
            }
            
            // Add's result is not checked. A duplicate id is logged and left out of the table,
            // while this method still returns true.
            Add(this);
            
            return true;
        }

        public static bool Add(system_mall_authority_function_def rec)
		{
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in system_mall_authority_function_def.csv", rec.id);
                return false;
            }
            ms_table.Add(rec.id, rec);
            return true;
		}
        
        /// <summary>
        /// Logs and returns null for any id not in ms_table, so a caller must check for null before
        /// reading properties.
        /// </summary>
        public static system_mall_authority_function_def Get(int id)
        {
            system_mall_authority_function_def rec;
            if (ms_table.TryGetValue(id, out rec))
            {
                return rec;
            }
            Log.Error("no id:{0} in system_mall_authority_function_def.csv", id);
            return null;
        }
        /// <summary>
        /// Returns a new, empty instance typed as the base CSVRecord. Its fields stay at their
        /// defaults until ReadFromStream runs on it.
        /// </summary>
        public static CSVRecord create()
        {
            return new system_mall_authority_function_def();
        }
    }
    
}
