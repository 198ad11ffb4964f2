/*
 * Pairs a replaceable visual special object with a replaceable table layout for its data, and
 * exposes a visual representation as a sequence of visualizable points.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IFogVisualizableSpecialObject 
    {
        IFogVisualSpecialObject VisualizableObject { get; set; }
        IEnumerable<IVisualizablePoints> VisualRepresentation { get; }
        IFogSpecialObjectTableLayout DataFormat { get; set; }
    }
}
