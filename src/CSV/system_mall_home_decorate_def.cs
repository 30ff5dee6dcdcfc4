/*
 * Holds decoration rows loaded from a BinaryStream, each with three strings, two int arrays of
 * attribute ids and values, and two ints. ReadFromStream reads the fields in a fixed order, checks
 * a trailing 21930 and registers the row in the static ms_table through Add. Get finds rows by id
 * afterwards.
 */
using System.Collections.Generic;

namespace CSV
{
    public class system_mall_home_decorate_def : CSVRecord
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
		/// 作用对象类型
		/// </summary>
        private int decorate_to_device_type_;

        /// <summary>
		/// 客户端按照这个顺序显示
		/// </summary>
        private int disp_lvl_;

        /// <summary>
        /// Keyed by id. It holds only rows whose check value matched and whose id was not already
        /// present.
        /// </summary>
        public static Dictionary<int, system_mall_home_decorate_def> ms_table = new Dictionary<int, system_mall_home_decorate_def>();
        public system_mall_home_decorate_def()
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
            // Returns the stored array itself, not a copy, so writing into it changes the row for
            // every later Get.
            get { return change_attribute_id_; }
        }
        
        /// <summary>
        /// 改变属性值
        ///</summary>
        public int[] change_attribute_value
        {
            // Read as a separate array from change_attribute_id. Nothing in this class checks that
            // the two arrays have the same length.
            get { return change_attribute_value_; }
        }
        
        /// <summary>
        /// 作用对象类型
        ///</summary>
        public int decorate_to_device_type
        {
            get { return decorate_to_device_type_; }
        }
        
        /// <summary>
        /// 客户端按照这个顺序显示
        ///</summary>
        public int disp_lvl
        {
            // Kept as the int from the stream. This class does no sorting by it.
            get { return disp_lvl_; }
        }
        
        /// <summary>
        /// Two ReadInt32Array calls sit between the strings and the last two ints. Their position
        /// must match the written row, or decorate_to_device_type and disp_lvl receive the wrong
        /// values.
        /// </summary>
        public override bool ReadFromStream(BinaryStream bs)
        {
            id_ = bs.ReadInt32();
            
            name_ = bs.ReadString();
            
            desc_ = bs.ReadString();
            
            function_desc_ = bs.ReadString();
            
            change_attribute_id_ = bs.ReadInt32Array();
            
            change_attribute_value_ = bs.ReadInt32Array();
            
            decorate_to_device_type_ = bs.ReadInt32();
            
            disp_lvl_ = bs.ReadInt32();
            

            int test = bs.ReadInt32();
            // Any trailing value other than 21930 ends the read with false and no entry in
            // ms_table.
            if (test != 21930)
            {
                return false;
            }
            
            // A repeated id is logged by Add while this method still returns true.
            Add(this);
            
            return true;
        }

        /// <summary>
        /// Keeps the first row seen for an id and returns false for later ones.
        /// </summary>
        public static bool Add(system_mall_home_decorate_def rec)
		{
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in system_mall_home_decorate_def.csv", rec.id);
                return false;
            }
            ms_table.Add(rec.id, rec);
            return true;
		}
        
        /// <summary>
        /// Returns null, with an error logged, when no row has that id.
        /// </summary>
        public static system_mall_home_decorate_def Get(int id)
        {
            system_mall_home_decorate_def rec;
            if (ms_table.TryGetValue(id, out rec))
            {
                return rec;
            }
            Log.Error("no id:{0} in system_mall_home_decorate_def.csv", id);
            return null;
        }
        public static CSVRecord create()
        {
            return new system_mall_home_decorate_def();
        }
    }
    
}
