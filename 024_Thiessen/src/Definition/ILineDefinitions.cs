namespace Thiessen.Definition
{
    /// <summary>
    /// What a new input line is made of and whether it takes part in the calculation.
    /// </summary>
    public interface ILineProperties
    {
        bool IsSingleLineSegment { get; set; }

        bool ContainsLinesOnly { get; set; }

        bool IsWithinCalculationScope { get; set; }
    }

    /// <summary>
    /// How a new line lies against an existing one.
    /// </summary>
    public interface ILineRelationship
    {
        bool Overlap { get; set; }

        bool Cross { get; set; }
    }
}
