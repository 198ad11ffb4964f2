/*
 * Internal contract for a resizable graph area that holds a settable two-dimensional tabular
 * dataset.
 */
using FOG.Interfaces;

namespace FOG.GraphControls.Interfaces
{
    internal interface ICrossSectionArea:IGraphArea, IResizableArea
    {
        IFOGSetOfTabData2D TabularDataSet { get; set; }
    }
}
