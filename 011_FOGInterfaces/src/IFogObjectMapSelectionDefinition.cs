/*
 * Describes a map selection by geometry, group name and target field. Validate returns nothing.
 */
using ESRI.ArcGIS.Geometry;

namespace FOG.Interfaces
{
    public interface IFogObjectMapSelectionDefinition
    {
        IGeometry Selection { get; set; }
        string GroupName { get; set; }
        string TargetFieldName { get; set; }
        void Validate();
    }
}
