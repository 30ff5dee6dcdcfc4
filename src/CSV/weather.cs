/*
 * Loads weather rows from a BinaryStream into a static dictionary keyed by id. Each row has a
 * name, a description, indoor and outdoor temperature adjustments, and a minimum and maximum
 * duration. ReadFromStream reads them in a fixed order, requires a trailing 21930 and registers
 * the row with Add. Get returns a row by id or null.
 */
using System.Collections.Generic;

namespace CSV
{
    public class weather : CSVRecord
    {


        
        /// <summary>
		/// 天气名
		/// </summary>
        private string weather_name_;

        /// <summary>
		/// 天气描述
		/// </summary>
        private string weather_desc_;

        /// <summary>
		/// 室内温度修正
		/// </summary>
        private int temp_amend_indoor_;

        /// <summary>
		/// 室外温度修正
		/// </summary>
        private int temp_amend_outdoor_;

        /// <summary>
		/// 最小持续时间
		/// </summary>
        private int low_last_time_;

        /// <summary>
		/// 最大持续时间
		/// </summary>
        private int up_last_time_;

        /// <summary>
        /// Static and shared. Only rows that passed the check and had a new id are stored here.
        /// </summary>
        public static Dictionary<int, weather> ms_table = new Dictionary<int, weather>();
        public weather()
        {
		}

        
        /// <summary>
        /// 天气名
        ///</summary>
        public string weather_name
        {
            get { return weather_name_; }
        }
        
        /// <summary>
        /// 天气描述
        ///</summary>
        public string weather_desc
        {
            get { return weather_desc_; }
        }
        
        /// <summary>
        /// 室内温度修正
        ///</summary>
        public int temp_amend_indoor
        {
            get { return temp_amend_indoor_; }
        }
        
        /// <summary>
        /// 室外温度修正
        ///</summary>
        public int temp_amend_outdoor
        {
            // Both temperature adjustments are plain ints stored as read and may be negative. This
            // class applies neither of them.
            get { return temp_amend_outdoor_; }
        }
        
        /// <summary>
        /// 最小持续时间
        ///</summary>
        public int low_last_time
        {
            // Nothing here checks that low_last_time is at most up_last_time. Both are kept
            // exactly as read, with no unit conversion.
            get { return low_last_time_; }
        }
        
        /// <summary>
        /// 最大持续时间
        ///</summary>
        public int up_last_time
        {
            get { return up_last_time_; }
        }
        
        /// <summary>
        /// The order is the id, two strings and then four ints. The two string reads come first, so
        /// a change in their layout shifts all four numbers.
        /// </summary>
        public override bool ReadFromStream(BinaryStream bs)
        {
            id_ = bs.ReadInt32();
            
            weather_name_ = bs.ReadString();
            
            weather_desc_ = bs.ReadString();
            
            temp_amend_indoor_ = bs.ReadInt32();
            
            temp_amend_outdoor_ = bs.ReadInt32();
            
            low_last_time_ = bs.ReadInt32();
            
            up_last_time_ = bs.ReadInt32();
            

            int test = bs.ReadInt32();
            // Anything other than 21930 after up_last_time returns false, and the row is not
            // added.
            if (test != 21930)
            {
                return false;
            }
            
            // Add's result is ignored, so a duplicate id still gives true after being logged.
            Add(this);
            
            return true;
        }

        /// <summary>
        /// The first row read for an id stays in the table, and later ones are logged and rejected.
        /// </summary>
        public static bool Add(weather rec)
		{
            if (ms_table.ContainsKey(rec.id))
            {
                Log.Error("same id:{0} has existed in weather.csv", rec.id);
                return false;
            }
            ms_table.Add(rec.id, rec);
            return true;
		}
        
        /// <summary>
        /// Returns null and logs when no weather row has the given id.
        /// </summary>
        public static weather Get(int id)
        {
            weather rec;
            if (ms_table.TryGetValue(id, out rec))
            {
                return rec;
            }
            Log.Error("no id:{0} in weather.csv", id);
            return null;
        }
        public static CSVRecord create()
        {
            return new weather();
        }
    }
    
}
