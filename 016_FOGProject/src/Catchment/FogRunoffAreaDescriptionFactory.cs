/*
 * Base factory that builds runoff area descriptions of type T through one abstract CreateArea. It
 * then fills in the element name and other fields according to where the area comes from. New
 * areas get -1 as OID, and areas read from a feature take that feature's OID. The explicit
 * non-generic interface methods forward to the typed ones.
 */
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace FOG.Project.Catchment
{
    public abstract class FogRunoffAreaDescriptionFactory<T> : IFogRunoffAreaDescriptionFactory, IFogRunoffAreaDescriptionFactory<T> where T: IRunoffAreaDescription
    {
        protected abstract T CreateArea(int oid, string id, IGeometry shape);
        public T CreateNewArea(string id, IGeometry shape, IFogElement element)
        {
            // -1 is passed as the OID because no stored feature backs a new area yet.
            var newArea = CreateArea(-1, id, shape);
            newArea.ElementName = element.InternalName;
            return newArea;
        }
        /// <summary>
        /// A child area takes its element name and Selected flag from the parent and keeps a link
        /// to it.
        /// </summary>
        public T CreateNewArea(string id, IGeometry shape, IRunoffAreaDescription parent)
        {
            var newArea = CreateArea(-1, id, shape);
            newArea.ElementName = parent.ElementName;
            newArea.Selected = parent.Selected;
            newArea.ParentArea = parent;
            return newArea;
        }
        public T CreateExistingArea(IFeature feature, string id, IGeometry shape, IFogElement element)
        {
            var existingArea = CreateArea(feature.OID, id, shape);
            existingArea.ElementName = element.InternalName;
            // The feature is read as a row buffer so the area can load its extra attribute values.
            // CreateLightExistingArea skips this step.
            existingArea.GetAdditionalValuesFromRowBuffer((IRowBuffer)feature, element);
            return existingArea;
        }
        public T CreateLightExistingArea(IFeature feature, string id, IGeometry shape, IFogElement element)
        {
            var existingArea = CreateArea(feature.OID, id, shape);
            existingArea.ElementName = element.InternalName;
            return existingArea;
        }
        /// <summary>
        /// The non-generic interface members only forward to the typed methods above and return
        /// their result as the base interface.
        /// </summary>
        IRunoffAreaDescription IFogRunoffAreaDescriptionFactory.CreateNewArea(string id, IGeometry shape, IFogElement element)
        {
            return CreateNewArea(id, shape, element);
        }
        IRunoffAreaDescription IFogRunoffAreaDescriptionFactory 
            .CreateNewArea(string id, IGeometry shape, IRunoffAreaDescription parent)
        {
            return CreateNewArea(id, shape, parent);
        }
        IRunoffAreaDescription IFogRunoffAreaDescriptionFactory 
            .CreateExistingArea(IFeature feature, string id, IGeometry shape, IFogElement element)
        {
            return CreateExistingArea(feature, id, shape, element);
        }
        IRunoffAreaDescription IFogRunoffAreaDescriptionFactory 
            .CreateLightExistingArea(IFeature feature, string id, IGeometry shape, IFogElement element)
        {
            return CreateLightExistingArea(feature, id, shape, element);
        }
    }
}
