/*
 * Two plain settable property bags: LineProperties holds three flags about a line, and
 * LineRelationship records whether two lines overlap or cross.
 */
namespace Thiessen.Definition
{
    public class LineProperties : ILineProperties
    {
        public bool IsSingleLineSegment { get; set; }
        public bool ContainsLinesOnly { get; set; }
        public bool IsWithinCalculationScope { get; set; }
    }

    public class LineRelationship : ILineRelationship
    {
        public bool Overlap { get; set; }
        public bool Cross { get; set; }
    }
}
