/*
 * Maps a grid point and a compass direction to the neighbouring grid point, one step away on each
 * axis the direction involves.
 */
using System.Drawing;

public static class GeometryHelper
{
    public static Point GetAdjacentPoint(Point current, CompassDirections direction)
    {
        Point adjacent;

        // Y grows to the north and X grows to the east, so North adds one to Y and West subtracts
        // one from X.
        switch (direction)
        {
            case CompassDirections.North:
                adjacent = new Point(current.X, current.Y + 1);
                break;
            case CompassDirections.South:
                adjacent = new Point(current.X, current.Y - 1);
                break;
            case CompassDirections.East:
                adjacent = new Point(current.X + 1, current.Y);
                break;
            case CompassDirections.West:
                adjacent = new Point(current.X - 1, current.Y);
                break;
            // Diagonals change both coordinates at once; for example (3,5) with NorthEast gives
            // (4,6), and with SouthWest gives (2,4).
            case CompassDirections.NorthEast:
                adjacent = new Point(current.X + 1, current.Y + 1);
                break;
            case CompassDirections.NorthWest:
                adjacent = new Point(current.X - 1, current.Y + 1);
                break;
            case CompassDirections.SouthEast:
                adjacent = new Point(current.X + 1, current.Y - 1);
                break;
            case CompassDirections.SouthWest:
                adjacent = new Point(current.X - 1, current.Y - 1);
                break;
            // Any other value, such as All, returns the input point unchanged.
            default:
                adjacent = current;
                break;
        }

        return adjacent;
    }
}
