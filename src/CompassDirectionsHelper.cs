/*
 * Builds, once, a fixed list of the eight single compass directions and hands it out to callers,
 * such as code that walks every neighbour of a grid cell.
 */
using System.Collections.Generic;

public static class CompassDirectionsHelper
{
    private static IList<CompassDirections> AllCompassDirections;

    static CompassDirectionsHelper()
    {
        AllCompassDirections = new List<CompassDirections>();

        // The order is east, west, south, north, then the four diagonals; the value All is never
        // added.
        AllCompassDirections.Add(CompassDirections.East);
        AllCompassDirections.Add(CompassDirections.West);
        AllCompassDirections.Add(CompassDirections.South);
        AllCompassDirections.Add(CompassDirections.North);
        AllCompassDirections.Add(CompassDirections.SouthEast);
        AllCompassDirections.Add(CompassDirections.SouthWest);
        AllCompassDirections.Add(CompassDirections.NorthEast);
        AllCompassDirections.Add(CompassDirections.NorthWest);
    }

    /// <summary>
    /// Each call returns the same list instance, so a change one caller makes is seen by every
    /// later caller.
    /// </summary>
    public static IList<CompassDirections> GetAllCompassDirections()
    {
        return AllCompassDirections;
    }
}
