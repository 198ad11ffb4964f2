/*
 * Builds the field collection for one data layer set and registers relationships on origin fields
 * so each origin field lists the fields that point back to it. The base constructor creates the
 * fields through CreateField. The loop then makes two passes per field: a field that has an origin
 * field announces itself to that origin, and every set in the context is scanned for fields whose
 * origin names this field. Both passes skip a link whose destination field name is already listed
 * for that destination element, so a link found by both passes is registered once.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using FOG.Interfaces;

namespace FOG.Project.Structure
{
    [DebuggerStepThrough]
    [DebuggerDisplay("Count: {m_fields.Count}")]
    internal sealed class FogFields : FogDbSetFieldsBase<IFogField>, IFogFields
    {
        public FogFields(IFogDataLayerSet element, IDatabaseStructureFieldSetDefinition fieldsDescription)
            : base(element, fieldsDescription)
        {
            // The cast assumes the definition is a FieldsDescription; any other implementation
            // throws InvalidCastException.
            FieldsDescription description = (FieldsDescription)fieldsDescription;
            FaceIDFieldName = description.FaceIdFieldInternalName;

            // Enumerates the fields the base constructor has already created from the description.
            foreach (IFogField field in this)
            {
                // The direct pass needs both an origin and a resolved origin field, while the
                // reverse pass runs for every field.
                if (field.Origin != null && field.Origin.OriginField != null) UpdateDirectRelationships(element, field);
                UpdateReverseRelationships(element, field);
            }
        }

        protected override IFogField CreateField(IDatabaseStructureFieldDefinition fieldDescription)
        {
            return new FogField(fieldDescription, this);
        }

        private static void UpdateDirectRelationships(IFogDataLayerSet element, IFogField secondaryIndexField)
        {
            IFogField primaryField = secondaryIndexField.Origin.OriginField;

            // Looks up the origin field's relationships into this set and adds a clone of this
            // field's origin only when none of them already targets this field by name.
            if (primaryField.GetRelationshipsToDestinationElement(element.InternalName).All(r => r.DestinationFieldName != secondaryIndexField.InternalName))
            {
                primaryField.NotifyRelashionshipParticipation(secondaryIndexField.Origin.Clone());
            }
        }

        private static void UpdateReverseRelationships(IFogDataLayerSet primaryElement, IFogField primaryField)
        {
            // The scan covers every set in the context, which can include this one, and matches
            // fields by origin element name and origin field name.
            foreach (IFogDataLayerSet element in primaryElement.DbContext.Elements)
            {
                foreach (IFogField destinationField in element.Fields)
                {
                    if (destinationField.Origin == null) continue;
                    if (destinationField.Origin.OriginElementName != primaryElement.InternalName) continue;
                    if (destinationField.Origin.OriginFieldName != primaryField.InternalName) continue;

                    IEnumerable<IFogRelationship> destinationRelations = primaryField.GetRelationshipsToDestinationElement(element.InternalName);
                    if (destinationRelations.All(r => r.DestinationFieldName != destinationField.InternalName))
                    {
                        // The primary field receives a clone of the destination field's origin
                        // rather than the origin object itself.
                        primaryField.NotifyRelashionshipParticipation(destinationField.Origin.Clone());
                    }
                }
            }
        }
    }
}
