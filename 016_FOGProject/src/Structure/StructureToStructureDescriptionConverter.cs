/*
 * Turns a live IFogDbContext back into a StructureDescription that can be serialized. Each element
 * becomes an ElementDescription that carries its names, flags, prefix and geometry type. Its
 * fields become FieldDescriptions, each with its origin relationship and every destination
 * relationship. Relationships become RelationshipDescriptions, with the filtering value flattened
 * into a list. Elements are kept in the order the context enumerates them.
 */
using System.Collections;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Structure
{
    public class StructureToStructureDescriptionConverter
    {
        public StructureDescription ToDescription(IFogDbContext structure)
        {
            StructureDescription result = new StructureDescription();
            // The typed foreach casts each element to IFogElement, so an element that does not
            // implement it throws InvalidCastException.
            foreach (IFogElement element in structure.Elements)
            {
                result.Elements.Add(ToDescription(element));
            }
            return result;
        }

        private ElementDescription ToDescription(IFogElement element)
        {
            ElementDescription result = new ElementDescription
                                            {
                                                ClassType = element.ClassType,
                                                DatabaseName = element.DBName,
                                                InternalName = element.InternalName,
                                                IsAllowGroupEditing = element.IsAllowGroupEditing,
                                                IsExternal = element.IsExternal,
                                                LayerName = element.LayerName,
                                                Prefix = element.Prefix,
                                                GeometryType = element.GeometryType
                                            };
            // Copies the face-id and id field names and then every field into the description's
            // own fields object.
            TransferDescription(element.Fields, result.Fields);
            return result;
        }

        private void TransferDescription(IFogFields fields, FieldsDescription fieldsDesc)
        {
            fieldsDesc.FaceIdFieldInternalName = fields.FaceIDFieldName;
            fieldsDesc.IdFieldInternalName = fields.IDFieldName;
            foreach (IFogField field in fields)
            {
                fieldsDesc.Fields.Add(ToDescription(field));
            }
        }

        private FieldDescription ToDescription(IFogField field)
        {
            FieldDescription result = new FieldDescription
                                          {
                                              InternalName = field.InternalName,
                                              DatabaseName = field.ESRIName,
                                              IsInvisible = field.IsInvisible,
                                              IsRequired = field.IsRequired,
                                              StructureFieldType = field.StructureFieldType,
                                              Origin = ToDescription(field.Origin)
                                          };
            // A field has at most one origin, which may be null, but it can have any number of
            // destination relationships, and each one is added.
            foreach (IFogRelationship fogRelationship in field.DestinationRelationships)
            {
                result.AddDestinationRelationship((ToDescription(fogRelationship)));
            }
            return result;
        }

        private RelationshipDescription ToDescription(IFogRelationship relationship)
        {
            // A null relationship maps to null, so a field with no origin gets Origin set to null.
            if (relationship == null)
            {
                return null;
            }

            RelationshipDescription result = new RelationshipDescription()
                                                     {
                                                         DestinationElement = relationship.DestinationElementName,
                                                         DestinationField = relationship.DestinationFieldName,
                                                         OriginElement = relationship.OriginElementName,
                                                         OriginField = relationship.OriginFieldName,
                                                         OriginFilteringField = relationship.OriginFilteringFieldName,
                                                     };
            // A filtering value can be a single object or an enumerable. Both are stored as a
            // list, e.g. {1,2} gives two entries and 5 gives one. A string is kept whole as a
            // single entry.
            if (relationship.OriginFilteringValue != null)
            {
                result.OriginFilteringValues = new System.Collections.Generic.List<object>();
                if(relationship.OriginFilteringValue is IEnumerable && !(relationship.OriginFilteringValue is string))
                {
                    // ReSharper disable PossibleNullReferenceException
                    foreach (object value in (IEnumerable) relationship.OriginFilteringValue)
                    // ReSharper restore PossibleNullReferenceException
                    {
                        result.OriginFilteringValues.Add(value);
                    }
                }
                else
                {
                    result.OriginFilteringValues.Add(relationship.OriginFilteringValue);
                }

            }
            return result;
        }
    }
}
