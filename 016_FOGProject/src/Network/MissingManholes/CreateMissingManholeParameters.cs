/*
 * Holds the options for creating missing manholes. The tolerance starts at
 * SNAPPING_DISTANCE_IN_METERS (0.1), and the three flags start false until a caller sets them.
 */
namespace FOG.Project.Network.MissingManholes
{
    public class CreateMissingManholeParameters
    {
        public const double SNAPPING_DISTANCE_IN_METERS = 0.1;

        public CreateMissingManholeParameters()
        {
            NewManholseTolerance = SNAPPING_DISTANCE_IN_METERS;
        }

        public double NewManholseTolerance { get; set; }
        public bool UseSelectedPipes { get; set; }
        public bool PipeSelectionExists { get; set; }
        public bool TryDeriveNewManholeNameFromReferenceInPipe { get; set; }
    }
}
