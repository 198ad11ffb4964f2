/*
 * Builds IRunoffAreaDescription objects from an ID and a geometry. New areas are attached either
 * to an element or to a parent description; existing areas are built from a geodatabase feature.
 */
namespace FOG.Interfaces
{
    /// <summary>
    /// Generic Factory interface for creating new or editing existing RunoffAreaDescriptions
    /// </summary>
    public interface IFogRunoffAreaDescriptionFactory
    {
        /// <summary>
        /// The two CreateNewArea overloads differ only in what the area hangs on: an element here,
        /// a parent description in the next.
        /// </summary>
        IRunoffAreaDescription CreateNewArea(string id, ESRI.ArcGIS.Geometry.IGeometry shape, IFogElement element);
        IRunoffAreaDescription CreateNewArea(string id, ESRI.ArcGIS.Geometry.IGeometry shape, IRunoffAreaDescription parent);
        /// <summary>
        /// Both existing-area methods receive the source feature together with an explicit ID and
        /// shape, so these need not be read from the feature.
        /// </summary>
        IRunoffAreaDescription CreateExistingArea(ESRI.ArcGIS.Geodatabase.IFeature feature, string id, ESRI.ArcGIS.Geometry.IGeometry shape, IFogElement element);
        IRunoffAreaDescription CreateLightExistingArea(ESRI.ArcGIS.Geodatabase.IFeature feature, string id, ESRI.ArcGIS.Geometry.IGeometry shape, IFogElement element);
    }
}
