/*
 * Configured through settable structure, target object and target control, then asked to flash an
 * item named by group and field.
 */
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    public interface IFogObjectMapSearchProcessor
    {
        IFogStructure Structure { get; set; }
        IFogObject Target { get; set; }
        IFogObjectControl TargetControl { get; set; }

        void FlashItemInMap(string groupName, string fieldName);
    }
}
