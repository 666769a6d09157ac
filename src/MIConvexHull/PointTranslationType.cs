namespace MIConvexHull
{
    /// <summary>
    /// Defines a type of translation to perform on points before computing a convex hull.
    /// </summary>
    public enum PointTranslationType
    {
        /// <summary>
        /// No translation.
        /// </summary>
        None,

        /// <summary>
        /// Stores a translated version of the points. Faster than <see cref="PointTranslationType.None">None</see> but requires 
        /// <i>O(n * dim)</i> extra memory.
        /// </summary>
        TranslateInternal
    }
}
