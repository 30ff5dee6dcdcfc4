/*
 * Holds the state of one route search on a rectangular cell grid: the map bounds, the target
 * point, and the closed and open node lists.
 */
using System.Collections.Generic;
using System.Drawing;

public class RoutePlanData
{
    private Rectangle cellMap;
    private Point destination;

    /// <summary>
    /// Both lists are created empty per instance and exposed by reference, so callers fill and
    /// drain them directly.
    /// </summary>
    private IList<AStarNode> closedList = new List<AStarNode>();
    private IList<AStarNode> openedList = new List<AStarNode>();

    public RoutePlanData(Rectangle map, Point _destination)
    {
        this.cellMap = map;
        this.destination = _destination;
    }

    public Rectangle CellMap
    {
        get { return cellMap; }
    }

    public IList<AStarNode> ClosedList
    {
        get { return closedList; }
    }

    public IList<AStarNode> OpenedList
    {
        get { return openedList; }
    }

    public Point Destination
    {
        get { return destination; }
    }
}
