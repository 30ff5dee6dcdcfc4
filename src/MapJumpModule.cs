using UnityEngine;

/// <summary>
/// 地图跳转: moves the hero between the world map (100), home (1000) and a scene (any other
/// instance_def id), swapping the map panel as EnterGameModule.ContinueGame opens it. Reads
/// instance_def (a place's coordinates on the world map).
/// </summary>
public class MapJumpModule : MonoBehaviour {

    /// <summary>
    /// 地图跳转
    /// </summary>
    public static void MapJump(int MapID)
    {
        HeroInfo hero = PlayerData.Me.GetHero();

        //关闭当前地图
        if (hero.MoveState.MapID == 100)
        {
            LoadPanel.ClosePanel("WorldMapPanel");
        }
        else if (hero.MoveState.MapID == 1000)
        {
            // The build bar belongs to home; HomePanel opened it.
            LoadPanel.ClosePanel("HomeBuildPlacePanel");
            LoadPanel.ClosePanel("HomePanel");
        }
        else
        {
            LoadPanel.ClosePanel("SceneMapPanel");
        }

        // Leaving for the world map keeps the hero at the place it left, so it stands there on the
        // map. Entering home or a scene puts the hero at that place: SceneMapPanel reads the scene
        // from StartPlaceID, and a jump from one scene to another moves the hero on the world map.
        if (MapID != 100)
        {
            CSV.instance_def Instance = CSV.instance_def.Get(MapID);
            hero.MoveState.StartPlaceID = MapID;
            hero.MoveState.DestinationID = MapID;
            hero.MoveState.Position_x = "" + Instance.coordinate_x;
            hero.MoveState.Position_y = "" + Instance.coordinate_y;
        }
        hero.MoveState.MapID = MapID;
        Hero.SetPlayerState(PlayerState.None);

        //打开目标地图
        if (MapID == 100)
        {
            LoadPanel.AddPanel("WorldMapPanel");
        }
        else if (MapID == 1000)
        {
            LoadPanel.AddPanel("HomePanel");
        }
        else
        {
            LoadPanel.AddPanel("SceneMapPanel");
        }

        // Temperatures and the ambient sounds depend on the map the hero is on.
        WeatherMoudle.GetTempIn();
        WeatherMoudle.GetTempOut();
        AudioPanel.Me.InitWeatherSound();
    }
}
