/*
 * Internal contract for a resizable graph area that exposes a read-only sequence of points to
 * visualize.
 */
using System.Collections.Generic;

using FOG.Interfaces;

namespace FOG.GraphControls.Interfaces
{
    internal interface ICrossSectionAreaAdvanced : IGraphArea, IResizableArea
	{
		IEnumerable<IVisualizablePoints> PointsToVisualize { get; }
	}
}
