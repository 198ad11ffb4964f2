/*
 * Resizing strategy for a single time-series view port that applies no constraint and returns the
 * given extent itself.
 */
using FOG.GraphControls.WorkArea.Common;
using FOG.Interfaces;

namespace FOG.GraphControls.WorkArea.TimeSeries
{
    class SingleTimeSerieResizingStrategy : SingleViewPortResizingStrategy
    {
        public override IDomain2D GetPhysicalPortWithConstrains(IDomain2D physicalPortExtent)
        {
            return physicalPortExtent;
        }
    }
}
