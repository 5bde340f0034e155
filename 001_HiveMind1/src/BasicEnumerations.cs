namespace HiveMind1
{
using HiveMind1;

    // <summary>
    // Enumeration of all the simple shapes allowed on Game Entities
    // </summary>
    public enum GeometricalShapesTypes : int
    {
        RAY,
        SEGMENT,
        CIRCLE,
        RECTANGLE,
        POLYGON
    }

    public enum DrawingTypes : int
    {
        FIXED_RECTANGLE,
        CLOSEUP_RECTANGLE,
        ROTATED_RECTANGLE
    }

    /// <summary>
    /// Names a pairing of two shapes, one collision case for each combination listed.
    /// </summary>
    public enum BinaryGeometryTypes : int
    {
        CIRCLE_CIRCLE,
        CIRCLE_SEGMENT
    }

    /// <summary>
    /// Same steps as the process life cycle: created, queued, active in a slot, then destroyed.
    /// </summary>
    internal enum EntityLifeCycleStates : int
    {
        CREATED,
        ADDED,
        ACTIVE,
        DESTROYED
    }
}
