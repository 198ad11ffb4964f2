using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;

namespace FOG.Project.Structure
{
  /// <summary>
  /// A field of a project element: the database field plus the structure's relationships. Origin
  /// is the relationship this field refers through (it then holds a secondary key); the
  /// destination relationships are those of other fields that refer to this one.
  /// </summary>
  [System.Diagnostics.DebuggerDisplay("Internal = {InternalName} ESRI = {ESRIName} Index = {ESRIIndex}")]
  internal sealed class FogField : FogDbSetField, IFogField
  {
    private readonly List<IFogRelationship> m_destinationRelationships = new List<IFogRelationship>();

    public FogField(IDatabaseStructureFieldDefinition fieldDescription, IDbSetFields fields)
      : base(fieldDescription, fields)
    {
      var description = fieldDescription as FieldDescription;
      if (description == null)
      {
        return;
      }

      IsRequired = description.IsRequired;
      IsInvisible = description.IsInvisible;

      IFogDbContext structure = fields.Element.DbContext;
      if (description.Origin != null && description.Origin.CanBeUsedForRelationshipCreation())
      {
        Origin = new FogRelationship(structure, description.Origin);
      }
      if (description.DestinationRelationships != null)
      {
        foreach (RelationshipDescription relationship in description.DestinationRelationships.Where(r => r.CanBeUsedForRelationshipCreation()))
        {
          m_destinationRelationships.Add(new FogRelationship(structure, relationship));
        }
      }
    }

    public IFogRelationship Origin { get; private set; }

    public bool IsRequired { get; private set; }

    public bool IsInvisible { get; private set; }

    /// <summary>
    /// Read when asked, because the field set sets its face id name after creating the fields.
    /// </summary>
    public bool IsFaceIDField
    {
      get { return InternalName == Fields.FaceIDFieldName; }
    }

    public IEnumerable<string> DestinationElementNames
    {
      get { return m_destinationRelationships.Select(r => r.DestinationElementName).Distinct(); }
    }

    public IEnumerable<IFogRelationship> GetRelationshipsToDestinationElement(string destinationElementName)
    {
      return m_destinationRelationships.Where(r => r.DestinationElementName == destinationElementName);
    }

    /// <summary>
    /// A field that refers to another element's field holds a secondary key.
    /// </summary>
    public bool IsSecondaryIndexField
    {
      get { return Origin != null; }
    }

    public IEnumerable<IFogRelationship> DestinationRelationships
    {
      get { return m_destinationRelationships; }
    }

    public void NotifyRelashionshipParticipation(IFogRelationship relationship)
    {
      m_destinationRelationships.Add(relationship);
    }
  }
}
