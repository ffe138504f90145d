/// <summary>
/// Names single axes, axis pairs and all three axes, numbered 0 to 6.
/// </summary>
public enum Direction
{
    X = 0,
    Y = 1,
    Z = 2,
    XY = 3,
    YZ = 4,
    XZ = 5,
    XYZ = 6
}
