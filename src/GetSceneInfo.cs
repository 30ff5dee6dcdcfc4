/*
 * Looks up scene names and descriptions, measures straight-line distance between two points, and
 * maps a scene ID to a map position, with negative IDs standing for fixed special locations.
 */
using UnityEngine;

public class GetSceneInfo : MonoBehaviour 
{
	/// <summary>
	/// 获取场景名称，根据场景ID
	/// </summary>
	public static string GetSceneName(int SceneID)
	{
		return DescFormat.GetDesc(CSV.instance_def.Get(SceneID).instance_name);
	}

	public static string GetSceneDesc(int SceneID)
	{
		return DescFormat.GetDesc(CSV.instance_def.Get(SceneID).instance_desc);
	}
	
	// 根据当前位置和目标位置返回距离
	public static float GetDistance(Vector2 StartPosition, Vector2 DestinationPosition)
	{
		// Euclidean distance; for example, (0,0) to (3,4) gives 5.
		return Mathf.Sqrt(Mathf.Abs(StartPosition.x - DestinationPosition.x)*Mathf.Abs(StartPosition.x - DestinationPosition.x) 
			            + Mathf.Abs(StartPosition.y - DestinationPosition.y)*Mathf.Abs(StartPosition.y - DestinationPosition.y));
	}
	

	// 根据输入的场景ID获得对应的位置，找不到时返回人物当前坐标
	public static Vector2 GetPosition(int ScenceID)
	{
		// Positive IDs read the instance table. IDs -1 to -3 read fields of riddle pattern row 1,
		// and -4, -5 and -10 read row 1 of their own tables.
		if (ScenceID > 0)
		{
			CSV.instance_def instance = CSV.instance_def.Get(ScenceID);
			return new Vector2((float)instance.coordinate_x, (float)instance.coordinate_y);
		}
		else if (ScenceID == -1)
		{
			CSV.riddle_pattern_def riddle = CSV.riddle_pattern_def.Get(1);
			return new Vector2(riddle.pattern_ratio_x, riddle.pattern_ratio_y);
		}
		else if (ScenceID == -2)
		{
			CSV.riddle_pattern_def riddle = CSV.riddle_pattern_def.Get(1);
			return new Vector2(riddle.red_1_ratio_x, riddle.red_1_ratio_y);
		}
		else if (ScenceID == -3)
		{
			CSV.riddle_pattern_def riddle = CSV.riddle_pattern_def.Get(1);
			return new Vector2(riddle.red_2_ratio_x, riddle.red_2_ratio_y);
		}
		else if (ScenceID == -4)
		{
			CSV.digital_operator_def riddle = CSV.digital_operator_def.Get(1);
			return new Vector2((float)riddle.x_radio, (float)riddle.y_radio);
		}
		else if (ScenceID == -5)
		{
			CSV.bridge_def bridge = CSV.bridge_def.Get(1);
			return new Vector2((float)bridge.x_radio, (float)bridge.y_radio);
		}
		else if (ScenceID <= -6 && ScenceID >= -9)//Weapon First ,Sped Second, Atk Third, Def Fourth 
		{

			// Maps -6 through -9 to toraton rows 1 through 4: -6 gives -(-6+5) = 1 and -9 gives 4.
			CSV.toraton_def musicle = CSV.toraton_def.Get(-(ScenceID+5));
			return new Vector2(musicle.x_radio, musicle.y_radio);
		}
		else if (ScenceID == -10)
		{
			
			CSV.altar_def riddle = CSV.altar_def.Get(1);
			return new Vector2(riddle.x_radio, riddle.y_radio);
		}
		else
		{
			// The remaining IDs, 0 and -11 or below, use the monster_riddle row of the negated ID.
			// Without such a row, the hero's current position is parsed from its stored strings.
			CSV.monster_riddle_def monster_riddle = CSV.monster_riddle_def.Get(-ScenceID);
			if (monster_riddle != null)
			{
				return new Vector2(monster_riddle.instance_position_x, monster_riddle.instance_position_y);
			}
			else
			{
				return new Vector2(float.Parse(PlayerData.Me.GetHero().MoveState.Position_x), float.Parse(PlayerData.Me.GetHero().MoveState.Position_y));
			}
		}
	}
}
