/*
 * Typed form of the runoff area description factory: the same four creation methods return T,
 * which is constrained to IRunoffAreaDescription, so callers get the concrete description type
 * without casting.
 */
namespace FOG.Interfaces
{
    /// <summary>
    /// Generic Factory interface for creating new or editing existing RunoffAreaDescriptions
    /// </summary>
    public interface IFogRunoffAreaDescriptionFactory<T> where T: IRunoffAreaDescription
    {
        T CreateNewArea(string id, ESRI.ArcGIS.Geometry.IGeometry shape, IFogElement element);
        T CreateNewArea(string id, ESRI.ArcGIS.Geometry.IGeometry shape, IRunoffAreaDescription parent);
        /// <summary>
        /// As in the non-generic factory, existing areas take a feature plus an explicit ID and
        /// shape.
        /// </summary>
        T CreateExistingArea(ESRI.ArcGIS.Geodatabase.IFeature feature, string id, ESRI.ArcGIS.Geometry.IGeometry shape, IFogElement element);
        T CreateLightExistingArea(ESRI.ArcGIS.Geodatabase.IFeature feature, string id, ESRI.ArcGIS.Geometry.IGeometry shape, IFogElement element);
    }
}
