/*
 * Loads rows describing a bird entity from a BinaryStream into a static dictionary keyed by id.
 * Each row carries names, an instance id, two float screen positions, distance and cost ints, four
 * int arrays of effect and colour ids, and two string arrays of spoken lines. ReadFromStream reads
 * fifteen fields in a fixed order, requires a trailing 21930 and then calls Add. Get serves
 * lookups by id and returns null on a miss.
 */
using System.Collections.Generic;

namespace CSV
{
    public class toraton_def : CSVRecord
    {


        
        /// <summary>
		/// 鸟名字
		/// </summary>
        private string name_;

        /// <summary>
		/// 鸟描述
		/// </summary>
        private string desc_;

        /// <summary>
		/// 鸟实体id
		/// </summary>
        private int instance_id_;

        /// <summary>
		/// x轴坐标偏移,以左上角为坐标原点延X轴分屏幕横向分为6段第一段到第6段为1-6
		/// </summary>
        private float x_radio_;

        /// <summary>
		/// y轴坐标偏移以上向下以屏幕纵向分4段第1-4段为1-4
		/// </summary>
        private float y_radio_;

        /// <summary>
		/// 与玩家保持距离系数即格子数
		/// </summary>
        private int distance_para_;

        /// <summary>
		/// 减少的食物
		/// </summary>
        private int reduce_food_;

        /// <summary>
		/// 减少的精力
		/// </summary>
        private int reduce_vigor_;

        /// <summary>
		/// 头上的特效ID
		/// </summary>
        private int[] toraton_true_id_;

        /// <summary>
		/// 头上飞出来的特效ID
		/// </summary>
        private int[] toraton_false_id_;

        /// <summary>
		/// 鸟底色
		/// </summary>
        private int[] toraton_base_color_;

        /// <summary>
		/// 每次说话的颜色[必须保证和说话数量统一]
		/// </summary>
        private int[] toraton_speak_color_;

        /// <summary>
		/// 可捡拾时候说的话[必须保证和toraton_speak_color统一]
		/// </summary>
        private string[] speak_tips_;

        /// <summary>
		/// 吃所需物品不足时候val说的话
		/// </summary>
        private string[] drop_tips_;

        /// <summary>
        /// Shared by all callers. It contains only rows that passed the check and had an unused id.
        /// </summary>
        public static Dictionary<int, toraton_def> ms_table = new Dictionary<int, toraton_def>();
        public toraton_def()
        {
		}

        
        /// <summary>
        /// 鸟名字
        ///</summary>
        public string name
        {
            get { return name_; }
        }
        
        /// <summary>
        /// 鸟描述
        ///</summary>
        public string desc
        {
            get { return desc_; }
        }
        
        /// <summary>
        /// 鸟实体id
        ///</summary>
        public int instance_id
        {
            get { return instance_id_; }
        }
        
        /// <summary>
        /// x轴坐标偏移,以左上角为坐标原点延X轴分屏幕横向分为6段第一段到第6段为1-6
        ///</summary>
        public float x_radio
        {
            // A float kept as read. This class does not clamp it to the 1–6 range described above
            // or map it to screen coordinates.
            get { return x_radio_; }
        }
        
        /// <summary>
        /// y轴坐标偏移以上向下以屏幕纵向分4段第1-4段为1-4
        ///</summary>
        public float y_radio
        {
            // Also stored unchanged, with no range check against 1–4.
            get { return y_radio_; }
        }
        
        /// <summary>
        /// 与玩家保持距离系数即格子数
        ///</summary>
        public int distance_para
        {
            // An int kept as read. Nothing here measures distance with it.
            get { return distance_para_; }
        }
        
        /// <summary>
        /// 减少的食物
        ///</summary>
        public int reduce_food
        {
            get { return reduce_food_; }
        }
        
        /// <summary>
        /// 减少的精力
        ///</summary>
        public int reduce_vigor
        {
            get { return reduce_vigor_; }
        }
        
        /// <summary>
        /// 头上的特效ID
        ///</summary>
        public int[] toraton_true_id
        {
            // Returns the stored array, not a copy. The same holds for the other array getters in
            // this class.
            get { return toraton_true_id_; }
        }
        
        /// <summary>
        /// 头上飞出来的特效ID
        ///</summary>
        public int[] toraton_false_id
        {
            get { return toraton_false_id_; }
        }
        
        /// <summary>
        /// 鸟底色
        ///</summary>
        public int[] toraton_base_color
        {
            get { return toraton_base_color_; }
        }
        
        /// <summary>
        /// 每次说话的颜色[必须保证和说话数量统一]
        ///</summary>
        public int[] toraton_speak_color
        {
            // The comment asks that this match the number of spoken lines, but ReadFromStream
            // never compares its length with speak_tips. A row with, say, three colours and two
            // lines loads without complaint.
            get { return toraton_speak_color_; }
        }
        
        /// <summary>
        /// 可捡拾时候说的话[必须保证和toraton_speak_color统一]
        ///</summary>
        public string[] speak_tips
        {
            // Read as its own string array. Any pairing with toraton_speak_color by index is left
            // to the code that uses it.
            get { return speak_tips_; }
        }
        
        /// <summary>
        /// 吃所需物品不足时候val说的话
        ///</summary>
        public string[] drop_tips
        {
            get { return drop_tips_; }
        }
        
        /// <summary>
        /// The order is the id, two strings, an int, two floats, three ints, four int arrays and
        /// two string arrays, followed by the check int. Because the float and array reads depend
        /// on their position, changing the row layout without changing this order misreads every
        /// later field.
        /// </summary>
        public override bool ReadFromStream(BinaryStream bs)
        {
            id_ = bs.ReadInt32();
            
            name_ = bs.ReadString();
            
            desc_ = bs.ReadString();
            
            instance_id_ = bs.ReadInt32();
            
            x_radio_ = bs.ReadFloat();
            
            y_radio_ = bs.ReadFloat();
            
            distance_para_ = bs.ReadInt32();
            
            reduce_food_ = bs.ReadInt32();
            
            reduce_vigor_ = bs.ReadInt32();
            
            toraton_true_id_ = bs.ReadInt32Array();
            
            toraton_false_id_ = bs.ReadInt32Array();
            
            toraton_base_color_ = bs.ReadInt32Array();
            
            toraton_speak_color_ = bs.ReadInt32Array();
            
            speak_tips_ = bs.ReadStringArray();
            
            drop_tips_ = bs.ReadStringArray();
            

            int test = bs.ReadInt32();
            // Only 21930 after drop_tips lets the row reach Add; any other value returns false.
            if (test != 21930)
            {
                return false;
            }
            
            // A repeated id is logged by Add, while this method still returns true.
            Add(this);
            
            return true;
        }

        /// <summary>
        /// Rejects a second row with an existing id and keeps the first.
        /// </summary>
        public static bool Add(toraton_def rec)
		{
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in toraton_def.csv", rec.id);
                return false;
            }
            ms_table.Add(rec.id, rec);
            return true;
		}
        
        /// <summary>
        /// Returns null, with an error logged, for an unknown id.
        /// </summary>
        public static toraton_def Get(int id)
        {
            toraton_def rec;
            if (ms_table.TryGetValue(id, out rec))
            {
                return rec;
            }
            Log.Error("no id:{0} in toraton_def.csv", id);
            return null;
        }
        /// <summary>
        /// Creates an empty row as CSVRecord. It is filled only by a later ReadFromStream.
        /// </summary>
        public static CSVRecord create()
        {
            return new toraton_def();
        }
    }
    
}
