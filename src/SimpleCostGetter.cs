/*
 * Gives the cost of one grid move: 10 for a straight step, 14 for a diagonal, and 0 for All.
 */
using System.Drawing;

public class SimpleCostGetter : ICostGetter
{
    #region ICostGetter implementation

    public SimpleCostGetter()
    {
    }

    public int GetCost(Point currentNodeLoaction, CompassDirections moveDirection)
    {
        // The current location is never read, so a move costs the same anywhere on the map.
        if (moveDirection == CompassDirections.All)
        {
            return 0;
        }
        else if (moveDirection == CompassDirections.East ||
                 moveDirection == CompassDirections.West ||
                 moveDirection == CompassDirections.South ||
                 moveDirection == CompassDirections.North)
        {
            return 10;
        }
        else
        {
            // Here 14 is close to 10 times the square root of two, about 14.14, which is the
            // length of a diagonal step.
            return 14;
        }
    }

    #endregion
}
