/*
 * Reads rows of shop function data from a BinaryStream and indexes them by id in a shared static
 * dictionary. Each row holds three strings followed by six ints, including a price, a drop id, a
 * purchase count and two flag-like ints. ReadFromStream must see 21930 after the last field before
 * it calls Add, and Get returns the stored row or null.
 */
using System.Collections.Generic;

namespace CSV
{
    public class system_mall_function_def : CSVRecord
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
		/// 类型
		/// </summary>
        private int mall_type_;

        /// <summary>
		/// 价格
		/// </summary>
        private int price_;

        /// <summary>
		/// 掉落包
		/// </summary>
        private int drop_id_;

        /// <summary>
		/// 购买次数
		/// </summary>
        private int buy_time_;

        /// <summary>
		/// 是否展示
		/// </summary>
        private int is_disp_;

        /// <summary>
		/// 是否需要勾玉购买
		/// </summary>
        private int buy_need_gold_;

        /// <summary>
        /// Static and public, so every caller sees and can change the same dictionary. Add is the
        /// path this class uses to fill it.
        /// </summary>
        public static Dictionary<int, system_mall_function_def> ms_table = new Dictionary<int, system_mall_function_def>();
        public system_mall_function_def()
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
        /// 类型
        ///</summary>
        public int mall_type
        {
            get { return mall_type_; }
        }
        
        /// <summary>
        /// 价格
        ///</summary>
        public int price
        {
            get { return price_; }
        }
        
        /// <summary>
        /// 掉落包
        ///</summary>
        public int drop_id
        {
            get { return drop_id_; }
        }
        
        /// <summary>
        /// 购买次数
        ///</summary>
        public int buy_time
        {
            get { return buy_time_; }
        }
        
        /// <summary>
        /// 是否展示
        ///</summary>
        public int is_disp
        {
            get { return is_disp_; }
        }
        
        /// <summary>
        /// 是否需要勾玉购买
        ///</summary>
        public int buy_need_gold
        {
            // Kept as the raw int from the stream. This class does not turn it into a bool or
            // check its range.
            get { return buy_need_gold_; }
        }
        
        /// <summary>
        /// The order is the id, then name, desc and function_desc, then mall_type, price, drop_id,
        /// buy_time, is_disp and buy_need_gold. It must match how each row was written.
        /// </summary>
        public override bool ReadFromStream(BinaryStream bs)
        {
            id_ = bs.ReadInt32();
            
            name_ = bs.ReadString();
            
            desc_ = bs.ReadString();
            
            function_desc_ = bs.ReadString();
            
            mall_type_ = bs.ReadInt32();
            
            price_ = bs.ReadInt32();
            
            drop_id_ = bs.ReadInt32();
            
            buy_time_ = bs.ReadInt32();
            
            is_disp_ = bs.ReadInt32();
            
            buy_need_gold_ = bs.ReadInt32();
            

            // If this value is not 21930, the method returns false and the row stays out of
            // ms_table. The fields read before the check remain set on this object.
            int test = bs.ReadInt32();
            if (test != 21930)
            {
                return false;
            }
            
            // Registration happens only after the check passes. Add's false result for a repeated
            // id is dropped here.
            Add(this);
            
            return true;
        }

        /// <summary>
        /// The ContainsKey test before Dictionary.Add keeps a repeated id from throwing. It logs
        /// instead, and the earlier row wins.
        /// </summary>
        public static bool Add(system_mall_function_def rec)
		{
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in system_mall_function_def.csv", rec.id);
                return false;
            }
            ms_table.Add(rec.id, rec);
            return true;
		}
        
        /// <summary>
        /// A miss both logs an error and returns null, so callers should test for null.
        /// </summary>
        public static system_mall_function_def Get(int id)
        {
            system_mall_function_def rec;
            if (ms_table.TryGetValue(id, out rec))
            {
                return rec;
            }
            Log.Error("no id:{0} in system_mall_function_def.csv", id);
            return null;
        }
        /// <summary>
        /// Returns a fresh row typed as CSVRecord, so code holding only the base type can fill it
        /// through ReadFromStream.
        /// </summary>
        public static CSVRecord create()
        {
            return new system_mall_function_def();
        }
    }
    
}
