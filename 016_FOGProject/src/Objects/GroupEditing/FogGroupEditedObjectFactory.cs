/*
 * Creates group-edited objects from rows and marks whether each one came from the selection;
 * IsUsed is always set to the same value as IsFromSelection. Subclasses can change the created
 * type by overriding InstantiateEditedObject.
 */
namespace FOG.Project.Objects.GroupEditing
{
    using ESRI.ArcGIS.Geodatabase;
    using FOG.Interfaces;

    public class FogGroupEditedObjectFactory : IFogGroupEditedObjectFactory
    {
        public IFogGroupEditedObject CreateSelectedObject(IRow row, IFogElement element)
        {
            var created = InstantiateEditedObject(row, element);
            var parameters = created.Parameters;
            parameters.IsFromSelection = true;
            parameters.IsUsed = true; //For backward compatibility
            return created;
        }

        public IFogGroupEditedObject CreateOrdinaryObject(IRow row, IFogElement element)
        {
            var created = InstantiateEditedObject(row, element);
            var parameters = created.Parameters;
            parameters.IsFromSelection = false;
            parameters.IsUsed = false; //For backward compatibility
            return created;
        }

        /// <summary>
        /// Both create methods go through this, so an override applies to selected and ordinary
        /// objects alike.
        /// </summary>
        protected virtual IFogGroupEditedObject InstantiateEditedObject(IRow row, IFogElement element)
        {
            return new FogGroupEditedObject(row, element);
        }
    }
}
