/*
 * Loads recharge rows from a BinaryStream into a static dictionary keyed by id. Each row holds a
 * name, a description, a price, two drop ids and two coin counts. ReadFromStream reads them in a
 * fixed order, requires a trailing 21930 and registers the row with Add. Get returns the row or
 * null.
 */
using System.Collections.Generic;

namespace CSV
{
    public class system_recharge_diamond_def : CSVRecord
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
		/// 价格
		/// </summary>
        private int price_;

        /// <summary>
		/// 普通球币掉落
		/// </summary>
        private int normal_diamond_drop_id_;

        /// <summary>
		/// 首冲球币掉落
		/// </summary>
        private int first_diamond_drop_id_;

        /// <summary>
		/// 基础球币数量 单位 个 需要乘以10
		/// </summary>
        private int recharge_base_num_;

        /// <summary>
		/// 额外送的球币数量 单位 个 需要乘以10
		/// </summary>
        private int recharge_extra_num_;

        /// <summary>
        /// Shared table of all recharge rows. Only Add writes to it.
        /// </summary>
        public static Dictionary<int, system_recharge_diamond_def> ms_table = new Dictionary<int, system_recharge_diamond_def>();
        public system_recharge_diamond_def()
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
        /// 价格
        ///</summary>
        public int price
        {
            get { return price_; }
        }
        
        /// <summary>
        /// 普通球币掉落
        ///</summary>
        public int normal_diamond_drop_id
        {
            // normal_diamond_drop_id and first_diamond_drop_id are separate ints. This class does
            // not choose between them.
            get { return normal_diamond_drop_id_; }
        }
        
        /// <summary>
        /// 首冲球币掉落
        ///</summary>
        public int first_diamond_drop_id
        {
            get { return first_diamond_drop_id_; }
        }
        
        /// <summary>
        /// 基础球币数量 单位 个 需要乘以10
        ///</summary>
        public int recharge_base_num
        {
            // Returns the stored count exactly as read. No multiplication by ten happens here, so
            // a stored 60 comes back as 60.
            get { return recharge_base_num_; }
        }
        
        /// <summary>
        /// 额外送的球币数量 单位 个 需要乘以10
        ///</summary>
        public int recharge_extra_num
        {
            // Also raw: this class adds nothing to recharge_base_num and applies no scaling.
            get { return recharge_extra_num_; }
        }
        
        /// <summary>
        /// The order is the id, two strings and then five ints: price, the normal and first drop
        /// ids, and the base and extra counts.
        /// </summary>
        public override bool ReadFromStream(BinaryStream bs)
        {
            id_ = bs.ReadInt32();
            
            name_ = bs.ReadString();
            
            desc_ = bs.ReadString();
            
            price_ = bs.ReadInt32();
            
            normal_diamond_drop_id_ = bs.ReadInt32();
            
            first_diamond_drop_id_ = bs.ReadInt32();
            
            recharge_base_num_ = bs.ReadInt32();
            
            recharge_extra_num_ = bs.ReadInt32();
            

            int test = bs.ReadInt32();
            // The row is stored only when 21930 follows the five ints; otherwise the method
            // returns false.
            if (test != 21930)
            {
                return false;
            }
            
            // A duplicate id is logged inside Add, and this method still returns true.
            Add(this);
            
            return true;
        }

        /// <summary>
        /// Keeps the first row read for each id.
        /// </summary>
        public static bool Add(system_recharge_diamond_def rec)
		{
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in system_recharge_diamond_def.csv", rec.id);
                return false;
            }
            ms_table.Add(rec.id, rec);
            return true;
		}
        
        /// <summary>
        /// Returns null and logs for an id that was never loaded.
        /// </summary>
        public static system_recharge_diamond_def Get(int id)
        {
            system_recharge_diamond_def rec;
            if (ms_table.TryGetValue(id, out rec))
            {
                return rec;
            }
            Log.Error("no id:{0} in system_recharge_diamond_def.csv", id);
            return null;
        }
        public static CSVRecord create()
        {
            return new system_recharge_diamond_def();
        }
    }
    
}
