/*
 * Builds Epanet edited objects for group editing. Each new object gets its own empty Epanet
 * parameters, so conversion requests are stored per object.
 */
namespace FOG.Project.FOG4Epanet.Objects
{
    using ESRI.ArcGIS.Geodatabase;
    using FOG.Interfaces;
    using FOG.Project.Objects.GroupEditing;

    /// <content>
    /// Implements an EpanetGroupEditedObjectFactory
    /// </content>
    internal class EpanetGroupEditedObjectFactory : FogGroupEditedObjectFactory
    {
        /// <inheritdoc />
        protected override IFogGroupEditedObject InstantiateEditedObject(IRow row, IFogElement element)
        {
            IFogGroupEditedObject editedObject = new EpanetGroupEditedObject(row, element);
            // The Epanet Parameters property reads the base value with "as", so assigning this
            // type is what gives Changed and the conversion queries a parameters object with the
            // conversion fields.
            editedObject.Parameters = new EpanetGroupEditedObjectParameters();
            return editedObject;
        }
    }
}
