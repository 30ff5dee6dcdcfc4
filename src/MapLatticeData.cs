/*
 * Converts between map positions and a grid of 40 by 40 cells, and builds lists of blocked cells
 * for the home map. SetMapCheckX and SetMapCheckY must run before PostionToBox, BoxToPosition or
 * the GetMapCheck accessors, since those read the cell-centre tables the setters fill. Blocked
 * cells come from the CSV tables and PlayerData: fixed barriers of instance 1000, the footprints
 * of devices 1000 to 1006 (left out while a home invasion is happening), the footprints of defense
 * buildings with Hp above zero, and live invasion monsters. GetHomeObstacles and
 * GetDefendBuildobstaclePoints return static lists held between calls, while the other getters
 * build a new list each time.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// All members are static, so the cell tables and obstacle lists are shared across the whole
/// program and no instance state of this component is used.
/// </summary>
public class MapLatticeData : MonoBehaviour
{ 
    //地图格子单位 x
    private static int LatticeUnit_X =40;
    //地图格子单位 y
    private static int LatticeUnit_Y = 40;
    //地图X轴对照表
    private static float[] XArray;
    //地图Y轴对照表
    private static float[] YArray;
    //家园障碍点
    private static List<Point> HomeFixedObstacles = new List<Point>();
    //防御建筑障碍点
    private static List<Point> DefendobstaclePoints = new List<Point>();
    //格子单位x值获取
    public static int GetLatticeUnit_X()
    {
        return LatticeUnit_X;
    }
    //格子单位y值获取
    public static int GetLatticeUnit_Y()
    {
        return LatticeUnit_Y;
    }
    //X轴 状态对照表初始化
    public static void SetMapCheckX(int width)
    {
        // X is the centre of the leftmost cell: for width 400 it is -200 + 20 = -180. Both
        // divisions are integer, so an odd width truncates, e.g. 401 also gives -200 + 20.
        int X = -width / 2 + LatticeUnit_X / 2;
        List<float> XList = new List<float>();
        XList.Add(X);
        // A centre is added every 40 units while it stays within the right edge; for width 400
        // this yields -180, -140, ..., 180, ten entries, and the loop stops at i = 10 because 220
        // exceeds 200.
        for (int i = 1; ; i++)
        {
            if (X + LatticeUnit_X * i <= width / 2)
            {
                XList.Add(X + LatticeUnit_X * i);
            }
            else
            {
                break;
            }
        }
        XArray = XList.ToArray();
    }
    //Y轴 状态对照表初始化
    public static void SetMapCheckY(int height)
    {
        // Built the same way as the X table; Y is held as a float but comes from integer
        // divisions, and the bound test below truncates each candidate to int before comparing it
        // with height / 2.
        float Y = -height / 2 + LatticeUnit_Y / 2;
        List<float> YList = new List<float>();
        YList.Add(Y);
        for (int i = 1; ; i++)
        {
            if ((int)(Y + LatticeUnit_Y * i) <= height / 2)
            {
                YList.Add(Y + LatticeUnit_Y * i);
            }
            else
            {
                break;
            }
        }
        YArray = YList.ToArray();
    }

    //转换地图坐标为格子坐标
    public static Vector2 PostionToBox(Vector2 postion)
    {
        // A coordinate that matches no cell, such as one outside the map, leaves its index at 0
        // instead of failing.
        float x = 0;
        float y = 0;
        // Linear scan for the first cell whose centre lies within half a cell (20) of the
        // coordinate, inclusive, so a point exactly on a border maps to the lower index. With
        // width 400, x = -150 is 30 from -180 and 10 from -140, giving index 1.
        for (int i = 0; i < XArray.Length; i++)
        {
            if (Mathf.Abs(XArray[i] - postion.x) <= LatticeUnit_X / 2)
            {
                x = i;
                break;
            }
        }
        for (int i = 0; i < YArray.Length; i++)
        {
            if (Mathf.Abs(YArray[i] - postion.y) <= LatticeUnit_Y / 2)
            {
                y = i;
                break;
            }
        }
        return new Vector2(x, y);
    }

    //删除家园障碍点
    public static void ClearHomeObstacles()
    {
        // Emptying the list makes the next GetHomeObstacles call rebuild it from the tables.
        HomeFixedObstacles.Clear();
    }
    //删除家园障碍点 BuildID:建筑类型ID
    public static void DeleteHomeObstacles(int BuildID, System.Drawing.Point Box)
    {
        // Removes each cell of the building's operation_scope_x by operation_scope_y footprint,
        // with Box as its lowest corner, from the stored home obstacle list; cells that are not
        // present are skipped.
        CSV.building_def build_def = CSV.building_def.Get(BuildID);
        for (int i = 0; i < build_def.operation_scope_x; i++)
        {
            for (int j = 0; j < build_def.operation_scope_y; j++)
            {
                System.Drawing.Point ptemp = new System.Drawing.Point(Box.X + i, Box.Y + j);
                if (HomeFixedObstacles.Contains(ptemp))
                {
                    HomeFixedObstacles.Remove(ptemp);
                }
            }
        }
    }

    //获取家园障碍点-静态
    public static List<Point> GetHomeObstacles()
    {
        // During an invasion the stored list is dropped on every call, so the rebuild below runs
        // each time and yields barrier cells only.
        if (PlayerData.Me.GethomeInvasion().InvasionIsHappen)//入侵发生时,不返回家园障碍点.
        {
            HomeFixedObstacles.Clear();
        }

        // Outside an invasion the stored list is reused as long as it holds any cell, and is
        // refilled only when empty.
        if (HomeFixedObstacles.Count == 0)
        {
            CSV.instance_def instance = CSV.instance_def.Get(1000);
            if (instance != null)
            {
                // The pair of home_barrier_x and home_barrier_y values at each index gives one
                // barrier cell, so the y array is read at every index of the x array.
                for (int i = 0; i < instance.home_barrier_x.Length; i++)//障碍点
                {
                    Point p = new Point(instance.home_barrier_x[i], instance.home_barrier_y[i]);
                    if (!HomeFixedObstacles.Contains(p))
                    {
                        HomeFixedObstacles.Add(p);
                    }
                }
            }
            if (!(PlayerData.Me.GethomeInvasion().InvasionIsHappen))//未入侵时,增加家园设备障碍点.
            {
                // Each device covers device_position_cover_x by device_position_cover_y cells
                // starting at its device_position; a device at (10,4) covering 2 by 1 adds (10,4)
                // and (11,4).
                List<int> devicelist= new List<int>(){ 1000, 1001, 1002, 1003, 1004 , 1005 , 1006 };
                for (int i = 0; i < devicelist.Count; i++)
                {
                    CSV.device_def Device = CSV.device_def.Get(devicelist[i]);
                    for (int j = 0; j < Device.device_position_cover_x; j++)
                    {
                        for (int k = 0; k < Device.device_position_cover_y; k++)//设备
                        {
                            Point p = new Point(Device.device_position_x + j, Device.device_position_y + k);
                            if (!HomeFixedObstacles.Contains(p))
                            {
                                HomeFixedObstacles.Add(p);
                            }
                        }
                    }
                }
            }
        }
        // Returns the static list itself, so a caller that edits it also changes what later calls
        // and DeleteHomeObstacles work on.
        return HomeFixedObstacles;
    }
    //获取防御障碍静点-动态
    public static List<Point> GetDefendObstacles()
    {
        // Built fresh on each call and not stored; a building at (5,3) with a 2 by 2 scope
        // contributes (5,3), (5,4), (6,3) and (6,4).
        List<Point> obstaclepoints = new List<Point>();
        List<DefenseBuild> buildlist = PlayerData.Me.GetDefenseBuildList();
        for (int i = 0; i < buildlist.Count; i++)
        {
            if (buildlist[i].Hp > 0)
            {
                CSV.building_def build_def = CSV.building_def.Get(buildlist[i].ID);
                for (int j = 0; j < build_def.operation_scope_x; j++)
                {
                    for (int k = 0; k < build_def.operation_scope_y; k++)//障碍点
                    {
                        Point p = new Point(buildlist[i].x + j, buildlist[i].y + k);
                        if (!obstaclepoints.Contains(p))
                        {
                            obstaclepoints.Add(p);
                        }
                    }
                }
            }
        }
        return obstaclepoints;
    }
    //获取家园障碍+防御障碍点
    public static List<Point> GetObstaclesAtHome()
    {
        // Combines the same barrier and device cells as GetHomeObstacles with live building
        // footprints into a new list, without reading or changing the stored home list.
        List<Point> obstaclepoints = new List<Point>();
        //家园障碍点
        CSV.instance_def instance = CSV.instance_def.Get(1000);
        if (instance != null)
        {
            for (int i = 0; i < instance.home_barrier_x.Length; i++)//障碍点
            {
                Point p = new Point(instance.home_barrier_x[i], instance.home_barrier_y[i]);
                if (!obstaclepoints.Contains(p))
                {
                    obstaclepoints.Add(p);
                }
            }
        }
        if (!(PlayerData.Me.GethomeInvasion().InvasionIsHappen))
        {
            List<int> devicelist = new List<int>() { 1000, 1001, 1002, 1003, 1004, 1005, 1006 };
            for (int i = 0; i < devicelist.Count; i++)
            {
                CSV.device_def Device = CSV.device_def.Get(devicelist[i]);
                for (int j = 0; j < Device.device_position_cover_x; j++)
                {
                    for (int k = 0; k < Device.device_position_cover_y; k++)//设备障碍点
                    {
                        Point p = new Point(Device.device_position_x + j, Device.device_position_y + k);
                        if (!obstaclepoints.Contains(p))
                        {
                            obstaclepoints.Add(p);
                        }
                    }
                }
            }
        }
        //建筑障碍点
        List<DefenseBuild> buildlist = PlayerData.Me.GetDefenseBuildList();
        for (int i = 0; i < buildlist.Count; i++)
        {
            if (buildlist[i].Hp>0)
            {
                CSV.building_def build_def = CSV.building_def.Get(buildlist[i].ID);
                // Unlike GetDefendObstacles and GetDefendBuildobstaclePoints, this method leaves
                // out buildings whose building_type is 4.
                if (build_def.building_type != 4) //非捕兽陷阱
                {
                    for (int j = 0; j < build_def.operation_scope_x; j++)
                    {
                        for (int k = 0; k < build_def.operation_scope_y; k++)//障碍点
                        {
                            Point p = new Point(buildlist[i].x + j, buildlist[i].y + k);
                            // Duplicates are filtered with Contains, a linear search, so the work
                            // grows with the square of the number of cells.
                            if (!obstaclepoints.Contains(p))
                            {
                                obstaclepoints.Add(p);
                            }
                        }
                    }
                }
            }
        }
        return obstaclepoints;
    }
    //获取家园入侵怪物-动态
    public static List<Point> GetMonsterObstacles()
    {
        List<Point> obstaclepoints = new List<Point>();
        // Outside an invasion the result is empty; during one, each monster with Hp above zero
        // blocks the single cell at its x, y.
        if (PlayerData.Me.GethomeInvasion().InvasionIsHappen)
        {
            List<MonsterInfo> monsterlist = PlayerData.Me.GetHomeInvasionMonster();
            for (int i = 0; i < monsterlist.Count; i++)
            {
                if (monsterlist[i].Hp > 0)
                {
                    Point p = new Point(monsterlist[i].x, monsterlist[i].y);
                    if (!obstaclepoints.Contains(p))
                    {
                        obstaclepoints.Add(p);
                    }
                }
            }
        }
        return obstaclepoints;
    }
    /// <summary>
    /// Refills the static DefendobstaclePoints from scratch with the footprints of buildings whose
    /// Hp is above zero, then returns that same list.
    /// </summary>
    public static List<Point> GetDefendBuildobstaclePoints()
    {
        DefendobstaclePoints.Clear();
        List<DefenseBuild> buildlist = PlayerData.Me.GetDefenseBuildList();
        for (int i = 0; i < buildlist.Count; i++)
        {
            if (buildlist[i].Hp > 0)
            {
                CSV.building_def build_def = CSV.building_def.Get(buildlist[i].ID);
                for (int j = 0; j < build_def.operation_scope_x; j++)
                {
                    for (int k = 0; k < build_def.operation_scope_y; k++)//障碍点
                    {
                        Point p = new Point(buildlist[i].x + j, buildlist[i].y + k);
                        if (!DefendobstaclePoints.Contains(p))
                        {
                            DefendobstaclePoints.Add(p);
                        }
                    }
                }
            }
        }
        return DefendobstaclePoints;
    }
    /// <summary>
    /// Edits only the list last filled by GetDefendBuildobstaclePoints; the next call to that
    /// method rebuilds it and puts the building's cells back if its Hp is still above zero.
    /// </summary>
    public static void DeleteDefendBuildobstaclePoints(DefenseBuild build)
    {
        CSV.building_def build_def = CSV.building_def.Get(build.ID);
        for (int j = 0; j < build_def.operation_scope_x; j++)
        {
            for (int k = 0; k < build_def.operation_scope_y; k++)//障碍点
            {
                Point p = new Point(build.x + j, build.y + k);
                if (DefendobstaclePoints.Contains(p))
                {
                    DefendobstaclePoints.Remove(p);
                }
            }
        }
    }
    //转换格子为地图坐标
    public static Vector2 BoxToPosition(Vector2 box)
    {
        // Inverse of PostionToBox: the float indices are truncated to int, and an index past the
        // end of either table throws.
        return new Vector2(XArray[(int)box.x], YArray[(int)box.y]); ;
    }

    /// <summary>
    /// Returns the table array itself rather than a copy.
    /// </summary>
    public static float[] GetMapCheckX()
    {
        return XArray;
    }

    public static float[] GetMapCheckY()
    {
        return YArray;
    }
}
