using System.Collections.Generic;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFogField.
  /// </summary>
  public interface IFogField : IDbSetField
  {
    /// <summary>
    /// Returns the incoming relationship for field. Equeals to <code>null</code>
    /// if field has not incoming relationship
    /// </summary>
    IFogRelationship Origin { get; }

    /// <summary>
    /// Determines whether the value can be <code>null</code>
    /// </summary>
    bool IsRequired { get; }


    /// <summary>
    /// Invisible fields are kept in the data but not shown.
    /// </summary>
    bool IsInvisible { get; }

    /// <summary>
    /// Marks the field that holds a face ID.
    /// </summary>
    bool IsFaceIDField { get; }
    IEnumerable<string> DestinationElementNames { get; }
    /// <summary>
    /// Relationships from this field to the named destination element; a field may have several.
    /// </summary>
    IEnumerable<IFogRelationship> GetRelationshipsToDestinationElement(string destinationElementName);
    bool IsSecondaryIndexField { get; }
    IEnumerable<IFogRelationship> DestinationRelationships { get; }
    /// <summary>
    /// Called by relationships to register this field as taking part in them.
    /// </summary>
    void NotifyRelashionshipParticipation(IFogRelationship relationship);
  }
}
