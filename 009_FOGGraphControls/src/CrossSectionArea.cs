/*
 * Cross-section graph area with one viewport and tabular data, whose default extent spans -50 to
 * 50 on both axes.
 */
using FOG.GraphControls.Interfaces;
using FOG.Interfaces;

namespace FOG.GraphControls
{
    internal class CrossSectionArea : SingleViewPortTabularDataArea, ICrossSectionArea
    {
        protected override IDomain2D DefaultExtent
        {
            get { return new CoordinatePrimitive.Domain2D(-50, -50, 100, 100); }
        }
    }
}
