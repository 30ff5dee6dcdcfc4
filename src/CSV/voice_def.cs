/*
 * Loads voice rows from a BinaryStream into a static dictionary keyed by id. Each row holds a
 * name, a tips string, a type int and four int arrays of parameters. ReadFromStream reads them in
 * order and requires 21930 after the last array before calling Add. Get looks rows up by id.
 */
using System.Collections.Generic;

namespace CSV
{
    public class voice_def : CSVRecord
    {


        
        /// <summary>
		/// 名字
		/// </summary>
        private string name_;

        /// <summary>
		/// 触发条件tips
		/// </summary>
        private string tips_;

        /// <summary>
		/// 类型
		/// </summary>
        private int type_;

        /// <summary>
		/// 参数1
		/// </summary>
        private int[] type_para1_;

        /// <summary>
		/// 参数2
		/// </summary>
        private int[] type_para2_;

        /// <summary>
		/// 参数3
		/// </summary>
        private int[] type_para3_;

        /// <summary>
		/// 天气对应配置
		/// </summary>
        private int[] weather_para_;

        /// <summary>
        /// The single shared table for these rows, filled only through Add.
        /// </summary>
        public static Dictionary<int, voice_def> ms_table = new Dictionary<int, voice_def>();
        public voice_def()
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
        /// 触发条件tips
        ///</summary>
        public string tips
        {
            get { return tips_; }
        }
        
        /// <summary>
        /// 类型
        ///</summary>
        public int type
        {
            // An int kept as read. This class does not choose which parameter arrays apply for a
            // given type.
            get { return type_; }
        }
        
        /// <summary>
        /// 参数1
        ///</summary>
        public int[] type_para1
        {
            // Returns the stored array itself. The three type_para arrays are read independently
            // and may differ in length.
            get { return type_para1_; }
        }
        
        /// <summary>
        /// 参数2
        ///</summary>
        public int[] type_para2
        {
            get { return type_para2_; }
        }
        
        /// <summary>
        /// 参数3
        ///</summary>
        public int[] type_para3
        {
            get { return type_para3_; }
        }
        
        /// <summary>
        /// 天气对应配置
        ///</summary>
        public int[] weather_para
        {
            // Also returned without copying, and its length is not checked against the other
            // arrays.
            get { return weather_para_; }
        }
        
        /// <summary>
        /// The order is the id, two strings, the type int and then four int arrays. Each array read
        /// depends on the one before it ending where expected.
        /// </summary>
        public override bool ReadFromStream(BinaryStream bs)
        {
            id_ = bs.ReadInt32();
            
            name_ = bs.ReadString();
            
            tips_ = bs.ReadString();
            
            type_ = bs.ReadInt32();
            
            type_para1_ = bs.ReadInt32Array();
            
            type_para2_ = bs.ReadInt32Array();
            
            type_para3_ = bs.ReadInt32Array();
            
            weather_para_ = bs.ReadInt32Array();
            

            int test = bs.ReadInt32();
            // A mismatched trailing value returns false, and the row never enters ms_table.
            if (test != 21930)
            {
                return false;
            }
            
            // A duplicate id is logged by Add, but this method still returns true.
            Add(this);
            
            return true;
        }

        /// <summary>
        /// Keeps the first row for each id and returns false for any later one.
        /// </summary>
        public static bool Add(voice_def rec)
		{
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in voice_def.csv", rec.id);
                return false;
            }
            ms_table.Add(rec.id, rec);
            return true;
		}
        
        /// <summary>
        /// Logs an error and returns null when the id is absent.
        /// </summary>
        public static voice_def Get(int id)
        {
            voice_def rec;
            if (ms_table.TryGetValue(id, out rec))
            {
                return rec;
            }
            Log.Error("no id:{0} in voice_def.csv", id);
            return null;
        }
        public static CSVRecord create()
        {
            return new voice_def();
        }
    }
    
}
