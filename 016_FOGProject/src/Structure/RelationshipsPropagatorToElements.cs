using System;
using System.Collections.Generic;
using System.Linq;

namespace FOG.Project.Structure
{
  /// <summary>
  /// Hands each relationship to the fields it joins: the destination field gets it as its Origin
  /// (the field it refers to), the origin field gets it among its destination relationships.
  /// Relationships naming an element or field that is not among the elements are skipped.
  /// </summary>
  public class RelationshipsPropagatorToElements
  {
    public List<ElementDescription> Elements { get; set; }

    public RelationshipsCollectionDescription Relationships { get; set; }

    public void Propagate()
    {
      if (Elements == null || Relationships == null)
      {
        return;
      }

      foreach (RelationshipDescription relationship in Relationships.Where(r => r.CanBeUsedForRelationshipCreation()))
      {
        FieldDescription destinationField = FindField(relationship.DestinationElement, relationship.DestinationField);
        if (destinationField != null)
        {
          destinationField.Origin = relationship;
        }

        FieldDescription originField = FindField(relationship.OriginElement, relationship.OriginField);
        if (originField != null && !originField.DestinationRelationships.Contains(relationship))
        {
          originField.AddDestinationRelationship(relationship);
        }
      }
    }

    private FieldDescription FindField(string elementName, string fieldName)
    {
      ElementDescription element = Elements.FirstOrDefault(e => string.Equals(e.InternalName, elementName, StringComparison.InvariantCultureIgnoreCase));
      if (element == null || element.Fields == null || element.Fields.Fields == null)
      {
        return null;
      }
      return element.Fields.Fields.FirstOrDefault(f => string.Equals(f.InternalName, fieldName, StringComparison.InvariantCultureIgnoreCase));
    }
  }
}
