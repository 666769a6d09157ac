namespace MIConvexHull
{
    /// <summary>
    /// An interface for a point type.
    /// </summary>
    public interface IVertex
    {
        /// <summary>
        /// The position of the point.
        /// </summary>
        double[] Position { get; }
    }
}
