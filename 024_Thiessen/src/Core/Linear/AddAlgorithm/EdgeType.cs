namespace Thiessen.Core.Linear.AddAlgorithm
{
    /// <summary>
    /// Shape of a diagram edge.
    /// </summary>
    internal enum EdgeType
    {
        NullEdge,
        Line,
        StripeLine,
        Parabol
    }
}
