/*
 * Holds the end-pipe selection settings with EPANET defaults: both ignore limits are on, the
 * length threshold is 50.0 and the diameter threshold is 149.0, and the dialog edits them.
 */
using FOG.Project.Network;

namespace FOG.Project.FOG4Epanet.Network
{
    internal sealed class EpanetSelectEndPipesParameters : SelectEndPipesParameters
    {
        public EpanetSelectEndPipesParameters()
        {
            this.PipeLengthThreshold = 50.0;
            this.PipeDiameterThreshold = 149.0;

            this.IgnoreTooLongPipes = true;
            this.IgnorePipesWithTooBigDiameter = true;
        }

        public bool IgnoreTooLongPipes { get; set; }
        public bool IgnorePipesWithTooBigDiameter { get; set; }

        public double PipeLengthThreshold { get; set; }
        public double PipeDiameterThreshold { get; set; }
    }
}
