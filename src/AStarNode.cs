using System.Drawing;

/// <summary>
/// One grid cell reached by the planner: the cost so far (G), the estimate to the destination (H)
/// and the cell it was reached from, which the path is read back through.
/// </summary>
public class AStarNode
{
    private Point location;
    private AStarNode previousNode;
    private int costG;
    private int costH;

    public AStarNode(Point loc, AStarNode previous, int _costG, int _costH)
    {
        this.location = loc;
        this.previousNode = previous;
        this.costG = _costG;
        this.costH = _costH;
    }

    public Point Location
    {
        get { return location; }
    }

    public AStarNode PreviousNode
    {
        get { return previousNode; }
    }

    public int CostG
    {
        get { return costG; }
    }

    public int CostH
    {
        get { return costH; }
    }

    public int CostF
    {
        get { return costG + costH; }
    }

    /// <summary>
    /// A cheaper way into this cell was found: it now leads back through that node. H stays, as
    /// the cell has not moved.
    /// </summary>
    public void ResetPreviousNode(AStarNode previous, int _costG)
    {
        this.previousNode = previous;
        this.costG = _costG;
    }
}
