/*
 * Pipe group editing hook. After the base save logic runs, each edited pipe carrying a
 * ConvertToLinearStructureType request has its TYPE field value overwritten with that type's
 * integer value, so the requested conversion is saved together with the edit.
 */
using System.Linq;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet.Objects.Pipe
{
    internal class EpanetPipeGroupEditing : EpanetPipeAssociatedGroupEditing
    {
        public EpanetPipeGroupEditing()
        {
            GroupName = StructureConstants.Pipes.ELEMENT_NAME;
        }

        public override void OnSaving(IFogElementGroupEditing groupDescription)
        {
            base.OnSaving(groupDescription);
            UpdatePipeTypeAccordingToConversionRequest(groupDescription);
        }

        private static void UpdatePipeTypeAccordingToConversionRequest(IFogElementGroupEditing groupDescription)
        {
            // Cast throws InvalidCastException if any edited object does not implement
            // IEpanetGroupEditedObject.
            var editedObjectsWithConversionRequest = groupDescription.Objects.Cast<IEpanetGroupEditedObject>().Where(o => o.Parameters.ConvertToLinearStructureType != null);
            var typeFieldIndex = groupDescription.Element.Fields.FindESRIIndex(StructureConstants.Pipes.TYPE);

            foreach (var editedObject in editedObjectsWithConversionRequest)
            {
                if (editedObject.Parameters.ConvertToLinearStructureType == null) { throw new System.Exception(); }

                editedObject.Values[typeFieldIndex] = (int)editedObject.Parameters.ConvertToLinearStructureType.Value;
            }
        }
    }
}
