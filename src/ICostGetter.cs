using System.Drawing;

/// <summary>
/// 实现该接口的类用来获取Point从一个方向到另外一个方向的变化量。
/// 实现该接口可控制寻路的A*运 算权重，比如在一个2.5D空间，低空到高空的花销。
/// </summary>
public interface ICostGetter
{
    /// <summary>
    /// 返回增加当前点的变化量 基于currentNodeLoaction moveDirection 参考Point.CompassDirections。
    /// </summary>
    /// <param name="currentNodeLoaction">
    /// 当前坐标.
    /// </param>
    /// <param name="moveDirection">
    /// 移动方向.
    /// </param>
    /// <returns>
    /// 返回基于点和方向变化量。
    /// </returns>
    int GetCost(Point currentNodeLoaction, CompassDirections moveDirection);
}
