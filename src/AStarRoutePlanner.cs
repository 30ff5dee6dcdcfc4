using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// A* over the home grid: columnCount cells along X by lineCount cells along Y, eight moves a step
/// priced by the cost getter. Plan gives the cells from start to destination, both included, or
/// null when the obstacles leave no way. AIModule runs it on thread-pool threads, so an instance
/// keeps to its own state and never throws for cells off the map.
/// </summary>
public class AStarRoutePlanner
{
    private int lineCount;
    private int columnCount;
    private ICostGetter costGetter;
    // Indexed [x][y]; true is a blocked cell.
    private bool[][] obstacles;

    public AStarRoutePlanner(int _lineCount, int _columnCount, ICostGetter _costGetter)
    {
        this.lineCount = _lineCount;
        this.columnCount = _columnCount;
        this.costGetter = _costGetter;
        this.obstacles = NewGrid();
    }

    /// <summary>
    /// Replaces the blocked cells. Points off the map block nothing.
    /// </summary>
    public void Initialize(IList<Point> obstaclePoints)
    {
        this.obstacles = NewGrid();
        if (obstaclePoints == null)
        {
            return;
        }
        for (int i = 0; i < obstaclePoints.Count; i++)
        {
            Point p = obstaclePoints[i];
            if (p.X >= 0 && p.X < columnCount && p.Y >= 0 && p.Y < lineCount)
            {
                obstacles[p.X][p.Y] = true;
            }
        }
    }

    public IList<Point> Plan(Point start, Point destination)
    {
        Rectangle map = new Rectangle(0, 0, columnCount, lineCount);
        if (!map.Contains(start) || !map.Contains(destination))
        {
            return null;
        }

        RoutePlanData planData = new RoutePlanData(map, destination);
        // The start is entered by no move at all, which the cost getter prices as All.
        AStarNode startNode = new AStarNode(start, null, costGetter.GetCost(start, CompassDirections.All), GetCostH(start, destination));
        planData.OpenedList.Add(startNode);

        while (planData.OpenedList.Count > 0)
        {
            AStarNode currentNode = GetMinCostNode(planData.OpenedList);
            if (currentNode.Location == planData.Destination)
            {
                return GetRoute(currentNode);
            }
            planData.OpenedList.Remove(currentNode);
            planData.ClosedList.Add(currentNode);

            IList<CompassDirections> directions = CompassDirectionsHelper.GetAllCompassDirections();
            for (int i = 0; i < directions.Count; i++)
            {
                Point next = GeometryHelper.GetAdjacentPoint(currentNode.Location, directions[i]);
                if (!CanStep(planData.CellMap, currentNode.Location, next))
                {
                    continue;
                }
                if (FindNode(planData.ClosedList, next) != null)
                {
                    continue;
                }

                int costG = currentNode.CostG + costGetter.GetCost(currentNode.Location, directions[i]);
                AStarNode known = FindNode(planData.OpenedList, next);
                if (known == null)
                {
                    planData.OpenedList.Add(new AStarNode(next, currentNode, costG, GetCostH(next, planData.Destination)));
                }
                else if (costG < known.CostG)
                {
                    known.ResetPreviousNode(currentNode, costG);
                }
            }
        }
        return null;
    }

    private bool[][] NewGrid()
    {
        bool[][] grid = new bool[Math.Max(columnCount, 0)][];
        for (int x = 0; x < grid.Length; x++)
        {
            grid[x] = new bool[Math.Max(lineCount, 0)];
        }
        return grid;
    }

    private bool IsFree(Rectangle map, Point p)
    {
        return map.Contains(p) && !obstacles[p.X][p.Y];
    }

    /// <summary>
    /// A diagonal step may not cut the corner of a blocked cell: both cells beside it must be free,
    /// or units would slip through a wall that meets only at its corners.
    /// </summary>
    private bool CanStep(Rectangle map, Point from, Point to)
    {
        if (!IsFree(map, to))
        {
            return false;
        }
        if (from.X != to.X && from.Y != to.Y)
        {
            return IsFree(map, new Point(to.X, from.Y)) && IsFree(map, new Point(from.X, to.Y));
        }
        return true;
    }

    /// <summary>
    /// Octile distance priced by the cost getter at this cell: exact on an open grid when costs do
    /// not depend on the cell, and never above the real cost, so the first route found is the
    /// cheapest.
    /// </summary>
    private int GetCostH(Point p, Point destination)
    {
        int dx = Math.Abs(destination.X - p.X);
        int dy = Math.Abs(destination.Y - p.Y);
        int diagonalSteps = Math.Min(dx, dy);
        int straightSteps = Math.Max(dx, dy) - diagonalSteps;
        int straightCost = costGetter.GetCost(p, CompassDirections.East);
        int diagonalCost = Math.Min(costGetter.GetCost(p, CompassDirections.NorthEast), 2 * straightCost);
        return diagonalSteps * diagonalCost + straightSteps * straightCost;
    }

    /// <summary>
    /// Lowest F first; on a tie the lower H, the node nearer the destination.
    /// </summary>
    private AStarNode GetMinCostNode(IList<AStarNode> openedList)
    {
        AStarNode minNode = openedList[0];
        for (int i = 1; i < openedList.Count; i++)
        {
            AStarNode node = openedList[i];
            if (node.CostF < minNode.CostF || (node.CostF == minNode.CostF && node.CostH < minNode.CostH))
            {
                minNode = node;
            }
        }
        return minNode;
    }

    private AStarNode FindNode(IList<AStarNode> nodeList, Point location)
    {
        for (int i = 0; i < nodeList.Count; i++)
        {
            if (nodeList[i].Location == location)
            {
                return nodeList[i];
            }
        }
        return null;
    }

    private IList<Point> GetRoute(AStarNode destinationNode)
    {
        List<Point> route = new List<Point>();
        for (AStarNode node = destinationNode; node != null; node = node.PreviousNode)
        {
            route.Add(node.Location);
        }
        route.Reverse();
        return route;
    }
}
