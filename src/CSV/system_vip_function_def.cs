/*
 * Loads rows of membership settings from a BinaryStream into a static dictionary keyed by id. Each
 * row mixes a name, several ints (drop ids, box ids, a cooldown and a price), three tip strings, a
 * string array and two more strings. ReadFromStream reads all thirteen fields in a fixed order,
 * requires a trailing 21930 and then calls Add. Get returns the row for an id or null.
 */
using System.Collections.Generic;

namespace CSV
{
    public class system_vip_function_def : CSVRecord
    {


        
        /// <summary>
		/// 功能名字
		/// </summary>
        private string name_;

        /// <summary>
		/// 掉落物
		/// </summary>
        private int drop_id_;

        /// <summary>
		/// 头像框
		/// </summary>
        private int head_frame_;

        /// <summary>
		/// 每日签到的礼盒ID
		/// </summary>
        private int box_drop1_;

        /// <summary>
		/// 惊喜礼盒ID
		/// </summary>
        private int box_drop2_;

        /// <summary>
		/// 惊喜礼盒领取CD
		/// </summary>
        private int get_box_cd_;

        /// <summary>
		/// 月卡价格
		/// </summary>
        private int price_;

        /// <summary>
		/// Tips1格式描述
		/// </summary>
        private string tips1_desc_;

        /// <summary>
		/// Tips2格式描述
		/// </summary>
        private string tips2_desc_;

        /// <summary>
		/// 展示Tips3内容
		/// </summary>
        private string tips3_desc_;

        /// <summary>
		/// 展示的内容
		/// </summary>
        private string[] content1_desc_;

        /// <summary>
		/// 红点内容gfes
		/// </summary>
        private string content2_desc_;

        /// <summary>
		/// 未领取红点内容
		/// </summary>
        private string content3_desc_;

        /// <summary>
        /// One table shared by every caller. Rows enter only through Add, after their check value
        /// matched.
        /// </summary>
        public static Dictionary<int, system_vip_function_def> ms_table = new Dictionary<int, system_vip_function_def>();
        public system_vip_function_def()
        {
		}

        
        /// <summary>
        /// 功能名字
        ///</summary>
        public string name
        {
            get { return name_; }
        }
        
        /// <summary>
        /// 掉落物
        ///</summary>
        public int drop_id
        {
            get { return drop_id_; }
        }
        
        /// <summary>
        /// 头像框
        ///</summary>
        public int head_frame
        {
            get { return head_frame_; }
        }
        
        /// <summary>
        /// 每日签到的礼盒ID
        ///</summary>
        public int box_drop1
        {
            get { return box_drop1_; }
        }
        
        /// <summary>
        /// 惊喜礼盒ID
        ///</summary>
        public int box_drop2
        {
            get { return box_drop2_; }
        }
        
        /// <summary>
        /// 惊喜礼盒领取CD
        ///</summary>
        public int get_box_cd
        {
            // Kept as the raw int from the stream. This class attaches no time unit to it and does
            // not check its range.
            get { return get_box_cd_; }
        }
        
        /// <summary>
        /// 月卡价格
        ///</summary>
        public int price
        {
            // Stored as read, with no conversion.
            get { return price_; }
        }
        
        /// <summary>
        /// Tips1格式描述
        ///</summary>
        public string tips1_desc
        {
            // Kept as the string from the stream. This class does no formatting with it.
            get { return tips1_desc_; }
        }
        
        /// <summary>
        /// Tips2格式描述
        ///</summary>
        public string tips2_desc
        {
            get { return tips2_desc_; }
        }
        
        /// <summary>
        /// 展示Tips3内容
        ///</summary>
        public string tips3_desc
        {
            get { return tips3_desc_; }
        }
        
        /// <summary>
        /// 展示的内容
        ///</summary>
        public string[] content1_desc
        {
            // The only array field of the row. The getter returns the stored array itself, so
            // writes through it change the row.
            get { return content1_desc_; }
        }
        
        /// <summary>
        /// 红点内容gfes
        ///</summary>
        public string content2_desc
        {
            // A single string, unlike content1_desc, and read right after that array.
            get { return content2_desc_; }
        }
        
        /// <summary>
        /// 未领取红点内容
        ///</summary>
        public string content3_desc
        {
            get { return content3_desc_; }
        }
        
        /// <summary>
        /// The order is the id, name, six ints, three tip strings, one string array and two
        /// strings. The string array in the middle means a misplaced field corrupts every read
        /// after it.
        /// </summary>
        public override bool ReadFromStream(BinaryStream bs)
        {
            id_ = bs.ReadInt32();
            
            name_ = bs.ReadString();
            
            drop_id_ = bs.ReadInt32();
            
            head_frame_ = bs.ReadInt32();
            
            box_drop1_ = bs.ReadInt32();
            
            box_drop2_ = bs.ReadInt32();
            
            get_box_cd_ = bs.ReadInt32();
            
            price_ = bs.ReadInt32();
            
            tips1_desc_ = bs.ReadString();
            
            tips2_desc_ = bs.ReadString();
            
            tips3_desc_ = bs.ReadString();
            
            // ReadStringArray sits between single strings, so its framing must match exactly what
            // was written.
            content1_desc_ = bs.ReadStringArray();
            
            content2_desc_ = bs.ReadString();
            
            content3_desc_ = bs.ReadString();
            

            int test = bs.ReadInt32();
            // A trailing value other than 21930 makes the read fail, and the row is not added.
            if (test != 21930)
            {
                return false;
            }
            
            // Add's result is not propagated, so a repeated id still gives true here.
            Add(this);
            
            return true;
        }

        /// <summary>
        /// The check before Dictionary.Add keeps a repeated id from throwing. The earlier row stays
        /// and the clash is logged.
        /// </summary>
        public static bool Add(system_vip_function_def rec)
		{
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in system_vip_function_def.csv", rec.id);
                return false;
            }
            ms_table.Add(rec.id, rec);
            return true;
		}
        
        /// <summary>
        /// Logs and returns null when the id is missing.
        /// </summary>
        public static system_vip_function_def Get(int id)
        {
            system_vip_function_def rec;
            if (ms_table.TryGetValue(id, out rec))
            {
                return rec;
            }
            Log.Error("no id:{0} in system_vip_function_def.csv", id);
            return null;
        }
        /// <summary>
        /// Returns an empty row as CSVRecord. Its fields stay at their defaults until
        /// ReadFromStream fills them.
        /// </summary>
        public static CSVRecord create()
        {
            return new system_vip_function_def();
        }
    }
    
}
