/*
 * Standalone structure record carrying only a type, id and OID. It is built either from another
 * structure object, or from an id, OID and an element whose InternalName becomes the type. It has
 * no elevation data, so GetElementVerticalExtent returns null unless overridden.
 */
using System;

using FOG.Interfaces;

namespace FOG.GraphControls
{
  /// <summary>
  /// Represents a lightweight copy of a network structure,
  /// holding only its type and identifiers.
  /// </summary>
  public class NetworkStructure : IStructureObject, IFogNetworkPathStructure, INetworkIdentifiable
  {
    public NetworkStructure(IStructureObject networkStructure)
    {
      Type = networkStructure.Type;
      ID = networkStructure.ID;
      OID = networkStructure.OID;
    }

    public NetworkStructure(int oid, string id, IFogElement structureElement)
    {
      Type = structureElement.InternalName;
      ID = id;
      OID = oid;
    }

    #region IStructureObject Members

    public string Type { get; set; }

    public string ID { get; set; }

    public int OID { get; set; }

    public virtual IDomain1D GetElementVerticalExtent()
    {
      return null;
    }
    #endregion
  }
}
