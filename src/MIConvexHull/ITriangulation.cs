using System.Collections.Generic;

namespace MIConvexHull
{
    /// <summary>
    /// Defines an interface for a triangulation.
    /// </summary>
    /// <typeparam name="TVertex">The vertex type.</typeparam>
    /// <typeparam name="TCell">The cell type.</typeparam>
    public interface ITriangulation<TVertex, out TCell>
        where TVertex : IVertex
        where TCell : TriangulationCell<TVertex, TCell>, new()
    {
        /// <summary>
        /// Gets the cells of the triangulation.
        /// </summary>
        IEnumerable<TCell> Cells { get; }
    }
}
