/*
 * Turns a selection definition into a result. The structure, target object, target group and
 * control are supplied as settable properties.
 */
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    public interface IFogObjectMapSelectionProcessor
    {
        IFogStructure Structure { get; set; }
        IFogObject Target { get; set; }
        IFogObjectGroup TargetGroup { get; set; }
        IFogObjectControl TargetControl { get; set; }

        IFogObjectMapSelectionProcessorResult ProcessMapSelection(IFogObjectMapSelectionDefinition selectionDefinition);
    }
}
