/*
 * Advances the world's season, weather, temperature and full-moon schedule, all stored on the
 * shared WorldBaseInfo and FullMoon objects. World times are stored as strings and parsed as
 * seconds; season lengths are in days, and weather and full-moon lengths are in hours. Weather
 * keeps a current entry and a pre-rolled next entry. When the current one runs out, the next takes
 * over and a new next is rolled from the season's weighted table. Season and weather changes both
 * call Hero.InitLiftAttrrib, and each temperature update refreshes the main attribute panel when
 * it exists.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class WeatherMoudle : MonoBehaviour 
{
	public  static void InitSeason()
	{
		WorldBaseInfo NewInfo = PlayerData.Me.GetWorldInfo();
		// Takes the first season flagged start_season 1 in the table's enumeration order; if none
		// is flagged, the world info is left unchanged.
		foreach ( KeyValuePair<int, CSV.season> it in CSV.season.ms_table )
		{
			if ( it.Value.start_season == 1)
			{
				
				NewInfo.SeasonID = it.Value.id;
				NewInfo.SeasonContinueTime = UnityEngine.Random.Range (it.Value.include_day_low, it.Value.include_day_up);
				NewInfo.SeasonStartTime = NewInfo.WorldTime;
				break;
			} 
		}
	}
	
	//季节更新 
	public static void UpdateSeason()
	{
		
		WorldBaseInfo NewInfo = PlayerData.Me.GetWorldInfo();
		// Times are in seconds, so a 10-day season ends once more than 864000 seconds have passed
		// since it started.
		if(Int64.Parse(NewInfo.WorldTime) - Int64.Parse(NewInfo.SeasonStartTime) > NewInfo.SeasonContinueTime * 3600 * 24)
		{
			// Season IDs cycle from 51 to 54: 52 becomes 53 and 54 wraps to 51.
			if(NewInfo.SeasonID < 54)
			{
				NewInfo.SeasonID ++;
			}
			else
			{
				NewInfo.SeasonID = 51;
			}
			
			// The new season's length is rolled from its day range. The change hint, hero
			// attributes, weather sound and, if the home panel exists, the home map are then
			// refreshed.
			CSV.season CurrentSeason = CSV.season.Get(NewInfo.SeasonID);
			
			//计算下一次季节变更时间
			NewInfo.SeasonContinueTime = UnityEngine.Random.Range(CurrentSeason.include_day_low, CurrentSeason.include_day_up);
			NewInfo.SeasonStartTime = NewInfo.WorldTime;
			// 季节变更提示语
			GameHintPanel.Me.InitMarquee(DescFormat.GetDesc(CurrentSeason.season_change_desc));
			
			Hero.InitLiftAttrrib();
			
			AudioPanel.Me.InitWeatherSound();
			if(HomePanel.Me != null)
			{
				HomePanel.Me.SetHomeMap();
			}

		}
		
	}

	public static void UpdateWeather()
    {

        WorldBaseInfo NewInfo = PlayerData.Me.GetWorldInfo();

        //初始化天气
        if (NewInfo.WeatherID == 0)
        {
            // WeatherID 0 means no weather has been set yet, so both the current and the next
            // weather are rolled.
            CSV.season CurrentSeason = CSV.season.Get(NewInfo.SeasonID);

            // Weighted pick out of 10000: each weight is subtracted until the roll falls under
            // one. For example, weights 3000, 5000 and 2000 with roll 4000 pick the second. If the
            // weights add up to less than the roll, nothing is picked and the fields keep their
            // values.
            int randInt = UnityEngine.Random.Range(0, 10000);
            //刚开始初始化天气
            //初始化当前天气
            for (int i = 0; i < CurrentSeason.weather_happen.Length; i++)
            {
                if (randInt < CurrentSeason.prop_happen[i])
                {
                    //概率计算出来了
                    NewInfo.WeatherID = CurrentSeason.weather_happen[i];

                    CSV.weather CurrentWeather = CSV.weather.Get(NewInfo.WeatherID);

                    NewInfo.WeatherContinueTime = UnityEngine.Random.Range(CurrentWeather.low_last_time, CurrentWeather.up_last_time);

                    NewInfo.WeatherStartTime = NewInfo.WorldTime;

                    AudioPanel.Me.SetWeatherAudio(NewInfo.WeatherID);

                    break;
                }
                else
                {
                    randInt -= CurrentSeason.prop_happen[i];
                }
            }

            //下一次天气
            randInt = UnityEngine.Random.Range(0, 10000);
            // Same weighted pick for the next weather, with a fresh roll.
            for (int i = 0; i < CurrentSeason.weather_happen.Length; i++)
            {
                if (randInt <CurrentSeason.prop_happen[i])
                {

                    //概率计算出来了
                    NewInfo.NextWeatherID = CurrentSeason.weather_happen[i];

                    CSV.weather NextWeather = CSV.weather.Get(NewInfo.NextWeatherID);

                    NewInfo.NextWeatherContinueTime = UnityEngine.Random.Range(NextWeather.low_last_time, NextWeather.up_last_time);
                    break;
                }
                else
                {
                    randInt -= CurrentSeason.prop_happen[i];
                }
            }
            Hero.InitLiftAttrrib();
        }
        else if (NewInfo.WeatherContinueTime == 0 || Int64.Parse(NewInfo.WorldTime) - Int64.Parse(NewInfo.WeatherStartTime) > NewInfo.WeatherContinueTime * 3600)
        {
            //到结束时间了
            //如果没有下一场天气还是当前天气
            if (NewInfo.NextWeatherID == 0)
            {
                // Weather ends when its length is 0 or more than length times 3600 seconds have
                // passed. With no next weather pending, the current one repeats with the same
                // length.
                NewInfo.NextWeatherID = NewInfo.WeatherID;
                NewInfo.NextWeatherContinueTime = NewInfo.WeatherContinueTime;
            }
            //将下一次天气转换到当前天气
            NewInfo.WeatherID = NewInfo.NextWeatherID;

            NewInfo.WeatherContinueTime = NewInfo.NextWeatherContinueTime;
            NewInfo.WeatherStartTime = NewInfo.WorldTime;
            AudioPanel.Me.SetWeatherAudio(NewInfo.WeatherID);
            //概率计算下一次天气
            CSV.season CurrentSeason = CSV.season.Get(NewInfo.SeasonID);

            // A new next weather is rolled from the current season each time one ends.
            int randInt = UnityEngine.Random.Range(0, 10000);

            for (int i = 0; i < CurrentSeason.weather_happen.Length; i++)
            {
                if (randInt < CurrentSeason.prop_happen[i])
                {
                    //概率计算出来了
                    NewInfo.NextWeatherID = CurrentSeason.weather_happen[i];

                    CSV.weather NextWeather = CSV.weather.Get(NewInfo.NextWeatherID);

                    NewInfo.NextWeatherContinueTime = UnityEngine.Random.Range(NextWeather.low_last_time, NextWeather.up_last_time);
                    break;
                }
                else 
                {
                    randInt -= CurrentSeason.prop_happen[i];
                }
            }
        Hero.InitLiftAttrrib();

        }

    }

	//温度更新
    //在家的温度包括季节，天气，时间，地图的温度影响因子
	public static void GetTempIn()
	{
		WorldBaseInfo worldInfo = PlayerData.Me.GetWorldInfo();
		CSV.season season = CSV.season.Get(worldInfo.SeasonID);
		CSV.weather weather = CSV.weather.Get(worldInfo.WeatherID);
		HeroInfo heroInfo =  PlayerData.Me.GetHero();
		//根据季节和天气计算温度
		float TEMP =  (float)UnityEngine.Random.Range(season.indoor_temp_low, season.indoor_temp_up) + weather.temp_amend_indoor;
		//根据时间计算温度修正
	    int HourTime =  TimeSchedule.Me.GetHour();
		// Hour bands: 6 to 11 use the morning amend, 12 to 17 noon, 18 to 23 the afternoon field,
		// and 0 to 5 night.
		if (HourTime >= 6 && HourTime < 12 )
		{
			TEMP += season.morning_temp_amend;
		}
		else if ( HourTime >= 12 && HourTime < 18 )
		{
			TEMP += season.noon_temp_amend;
		}
		else if (HourTime >= 18 && HourTime < 24 )
		{
			TEMP += season.afternoon_temp_amend;
		}
		else 
		{
			TEMP += season.night_temp_amend;
		}
		
		//计算其他影响因子影响
		//地图影响因子
		if (heroInfo.MoveState.MapID != 100)
		{
			// Map 100 adds no map factor. Other maps add a random amount between the instance's
			// min and max when the instance exists.
			CSV.instance_def instance = CSV.instance_def.Get(heroInfo.MoveState.MapID);
			if (instance != null)
			 {
				TEMP += UnityEngine.Random.Range(instance.instance_temp_min, instance.instance_temp_max);
             }
		}
		
		//计算完毕
		worldInfo.Temperature_Home = ""+TEMP;	

		// Hero.GetTemState runs here only on map 1000, while GetTempOut runs it on every other
		// map.
		if (heroInfo.MoveState.MapID == 1000)
		{
		Hero.GetTemState();
		}
		
		if(MainAttribInfoPanel.Me != null)
		{
			MainAttribInfoPanel.Me.ResetInfo();//属性面板主界面图标变化
		}
    }
	
	//时间，天气，以及季节计算温度
	public static void GetTempOut()
	{
		// Same steps as GetTempIn with the outdoor range and weather amend; the result is stored
		// in Temperature_Out.
		WorldBaseInfo worldInfo = PlayerData.Me.GetWorldInfo();
		CSV.season season = CSV.season.Get(worldInfo.SeasonID);
		CSV.weather weather = CSV.weather.Get(worldInfo.WeatherID);
		HeroInfo heroInfo =  PlayerData.Me.GetHero();
		//根据季节和天气计算温度
		float TEMP =  (float)UnityEngine.Random.Range(season.outdoor_temp_low, season.outdoor_temp_up) + weather.temp_amend_outdoor;
		//根据时间计算温度修正
		int HourTime =  TimeSchedule.Me.GetHour();
		if (HourTime >= 6 && HourTime < 12 )
		{
			TEMP += season.morning_temp_amend;
		}
		else if ( HourTime >= 12 && HourTime < 18 )
		{
			TEMP += season.noon_temp_amend;
		}
		else if (HourTime >= 18 && HourTime < 24 )
		{
			TEMP += season.afternoon_temp_amend;
		}
		else 
		{
			TEMP += season.night_temp_amend;
		}
		
		//计算其他影响因子影响
		//地图影响因子
		if (heroInfo.MoveState.MapID != 100)
		{
			CSV.instance_def instance = CSV.instance_def.Get(heroInfo.MoveState.MapID);
			if (instance != null)
			{
				TEMP += UnityEngine.Random.Range(instance.instance_temp_min, instance.instance_temp_max);
			}
		}
		
		//计算完毕
		
		worldInfo.Temperature_Out = ""+TEMP;
		
		if (heroInfo.MoveState.MapID != 1000)
		{
		Hero.GetTemState();
		}
		
		if(MainAttribInfoPanel.Me != null)
		{
			MainAttribInfoPanel.Me.ResetInfo();//属性面板主界面图标变化
		}
	}
	
	
	
	
	//狼人之夜时间刷新
	public static void FullMoonTime()
	{
		CSV.werewolf werewolf = CSV.werewolf.Get(1);
		FullMoon fulllmoon = PlayerData.Me.GetFullMoon();
		
		// NextTimeDay advances in weeks. At 0 or an even week count, a roll below happen_rand out
		// of 10000 adds 7 days and any other roll adds 14. An odd count always adds 7, so 21 gives
		// 28, which then rolls again.
		if (fulllmoon.NextTimeDay == 0 || fulllmoon.NextTimeDay / 7 % 2 == 0)
		{
	        //计算随机概率
		   if (UnityEngine.Random.Range(0, 10000) < werewolf.happen_rand)
		    {
				fulllmoon.NextTimeDay += 7;
            }
	        else
		    {
				fulllmoon.NextTimeDay += 14;
		    }
		}
	    else
	    {
			fulllmoon.NextTimeDay += 7;
	    }
		
	    // The start hour and duration are read from werewolf row 1 each time.
	    fulllmoon.NextTimeHour = werewolf.begin_time;
	    fulllmoon.Continue = werewolf.last_time;

	}
	
	public static void FullMoonHappen()
	{
		FullMoon fulllmoon = PlayerData.Me.GetFullMoon();
		WorldBaseInfo worldInfo = PlayerData.Me.GetWorldInfo();
		
		// World time is split into day, hour and minute fields joined by '|'; only the first two
		// are used.
		string[] worldtime = TimeFormat.GetTimeFormat_2(Int64.Parse(worldInfo.WorldTime), "日时分","|").Split ( new char[] { '|' } );
		
		int Day =  int.Parse(worldtime[0]);
		int Hour =  int.Parse(worldtime[1]);
		
		if (!fulllmoon.state )
		{
			
			// The full moon starts only on an exact day and hour match. If the scheduled day has
			// passed without a match, a new day is scheduled.
			if (fulllmoon.NextTimeDay == Day && fulllmoon.NextTimeHour == Hour)
			{
				//到时间了改变全局变量状态
				fulllmoon.state = true;
				fulllmoon.StartTime = worldInfo.WorldTime;
			}
			else if (fulllmoon.NextTimeDay < Day)
			{
				FullMoonTime();
				
			}
		}
		else
		{
			// It ends once more than Continue hours, counted in world seconds, have passed since
			// StartTime, and the next one is then scheduled.
			if (Int64.Parse(worldInfo.WorldTime ) - Int64.Parse(fulllmoon.StartTime) > fulllmoon.Continue*3600)
			{
				//变回原来状态
				fulllmoon.state = false;
				FullMoonTime();
				
			}
		}
	}
}
