/*
 * Construct object for a pipe crossing, with its height, crossing levels at top, bottom and
 * centre, a measurement status and a binding to a manhole by id and index.
 */
namespace FOG.Interfaces
{
    public interface ICrossingPipeObject : IConstructObject, INetworkIdentifiable
    {
        double FixUpX { get; set; }
        double Height { get; set; }
        double CrossLevel { get; set; }

        bool IsBoundToManhole { get; set; }

        string BoundId { get; set;}
        int BoundIndex { get; set;}

        double PipeIntersectingPoint { get; set; }

        fogMeasurementTypes CrossLevelStatus { get; set; }

        string Type { get; set; }

        PipeLevelLocationType AssignmentType { get; set; }

        /// <summary>
        /// DeltaTop and DeltaBottom have no setters in this contract, unlike the crossing levels.
        /// </summary>
        double DeltaTop { get; }
        double DeltaBottom { get; }

        double CrossLevelTop { get; set; }
        double CrossLevelBottom { get; set; }
        double CrossLevelCenter { get; set; }
    }
}
