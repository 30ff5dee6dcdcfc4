/*
 * Loads rows describing purchasable goods from a BinaryStream into a static dictionary keyed by
 * id. Each row carries a name, a description, price fields, a linked drop id, a purchase limit and
 * display settings. ReadFromStream reads them in a fixed order, checks a trailing 21930 and hands
 * the row to Add. Get serves later lookups, and rows with a duplicate id never enter the table.
 */
using System.Collections.Generic;

namespace CSV
{
    public class system_mall_diamond_def : CSVRecord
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
		/// 商品类型
		/// </summary>
        private int goods_type_;

        /// <summary>
		/// 消耗类型
		/// </summary>
        private int price_type_;

        /// <summary>
		/// 价格
		/// </summary>
        private int price_;

        /// <summary>
		/// 原价
		/// </summary>
        private int original_price_;

        /// <summary>
		/// 球币原价
		/// </summary>
        private string original_tips_;

        /// <summary>
		/// 关联物品
		/// </summary>
        private int drop_id_;

        /// <summary>
		/// 公共购买次数限制
		/// </summary>
        private int limit_times_;

        /// <summary>
		/// ui颜色
		/// </summary>
        private int ui_color_;

        /// <summary>
		/// 是否展示
		/// </summary>
        private int is_disp_;

        /// <summary>
        /// The one table for all rows of this type. Only Add writes to it, and nothing in this
        /// class removes or replaces an entry.
        /// </summary>
        public static Dictionary<int, system_mall_diamond_def> ms_table = new Dictionary<int, system_mall_diamond_def>();
        public system_mall_diamond_def()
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
        /// 商品类型
        ///</summary>
        public int goods_type
        {
            // goods_type, price_type and ui_color are plain ints. This class gives them no meaning
            // beyond storing what the stream held.
            get { return goods_type_; }
        }
        
        /// <summary>
        /// 消耗类型
        ///</summary>
        public int price_type
        {
            get { return price_type_; }
        }
        
        /// <summary>
        /// 价格
        ///</summary>
        public int price
        {
            get { return price_; }
        }
        
        /// <summary>
        /// 原价
        ///</summary>
        public int original_price
        {
            // Nothing here compares original_price with price. Either may be larger, and both are
            // kept exactly as read.
            get { return original_price_; }
        }
        
        /// <summary>
        /// 球币原价
        ///</summary>
        public string original_tips
        {
            get { return original_tips_; }
        }
        
        /// <summary>
        /// 关联物品
        ///</summary>
        public int drop_id
        {
            get { return drop_id_; }
        }
        
        /// <summary>
        /// 公共购买次数限制
        ///</summary>
        public int limit_times
        {
            get { return limit_times_; }
        }
        
        /// <summary>
        /// ui颜色
        ///</summary>
        public int ui_color
        {
            get { return ui_color_; }
        }
        
        /// <summary>
        /// 是否展示
        ///</summary>
        public int is_disp
        {
            // Stored as an int rather than a bool, so any value the stream holds is kept
            // unchanged.
            get { return is_disp_; }
        }
        
        /// <summary>
        /// Twelve values follow in this order: the id, two strings, four ints, the original_tips
        /// string, then four more ints. The string in the middle means a wrong field order misreads
        /// every value after it.
        /// </summary>
        public override bool ReadFromStream(BinaryStream bs)
        {
            id_ = bs.ReadInt32();
            
            name_ = bs.ReadString();
            
            desc_ = bs.ReadString();
            
            goods_type_ = bs.ReadInt32();
            
            price_type_ = bs.ReadInt32();
            
            price_ = bs.ReadInt32();
            
            original_price_ = bs.ReadInt32();
            
            original_tips_ = bs.ReadString();
            
            drop_id_ = bs.ReadInt32();
            
            limit_times_ = bs.ReadInt32();
            
            ui_color_ = bs.ReadInt32();
            
            is_disp_ = bs.ReadInt32();
            

            // A row whose trailing int is not 21930 returns false and is not added. Loading it
            // still advances the stream past every field read so far.
            int test = bs.ReadInt32();
            if (test != 21930)
            {
                return false;
            }
            
            // A duplicate id makes Add log and skip the row, yet ReadFromStream still reports
            // success.
            Add(this);
            
            return true;
        }

        /// <summary>
        /// Returns false, and leaves the existing entry in place, when the id is already present.
        /// The first row read with a given id is the one kept.
        /// </summary>
        public static bool Add(system_mall_diamond_def rec)
		{
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in system_mall_diamond_def.csv", rec.id);
                return false;
            }
            ms_table.Add(rec.id, rec);
            return true;
		}
        
        /// <summary>
        /// Logs and returns null for a missing id.
        /// </summary>
        public static system_mall_diamond_def Get(int id)
        {
            system_mall_diamond_def rec;
            if (ms_table.TryGetValue(id, out rec))
            {
                return rec;
            }
            Log.Error("no id:{0} in system_mall_diamond_def.csv", id);
            return null;
        }
        /// <summary>
        /// Produces an empty row through the base type. It holds no data until ReadFromStream
        /// succeeds.
        /// </summary>
        public static CSVRecord create()
        {
            return new system_mall_diamond_def();
        }
    }
    
}
