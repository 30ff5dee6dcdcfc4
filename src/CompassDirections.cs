/// <summary>
/// The eight single-cell moves on the home grid, plus All, which is no move: the cost getter
/// prices it at nothing and GeometryHelper leaves the point where it is. Nothing combines them,
/// so they are plain values, not flags.
/// </summary>
public enum CompassDirections
{
    East,
    West,
    South,
    North,
    SouthEast,
    SouthWest,
    NorthEast,
    NorthWest,
    All
}
