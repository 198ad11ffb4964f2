/*
 * Reads field values of the object behind a profile element. The element name picks an object
 * group from the structure's group factory, the owner's OID picks the object within it, and each
 * field is read from that dynamic object. A missing structure, factory, group or object ends in an
 * empty array or null.
 */
using FOG.Interfaces;

namespace FOG.Project
{
  public class LongitudinalProfileValuesProvider : ILongitudinalProfileValuesProvider
  {
    private IFogStructure m_fogStructure;

    public LongitudinalProfileValuesProvider(IFogStructure fogStructure)
    {
      m_fogStructure = fogStructure;
    }

    private IFogObject GetFOGObject(string groupName, int oid)
    {
      if (m_fogStructure != null && m_fogStructure.ObjectGroupFactory != null)
      {
        IFogObjectGroup objGroup = m_fogStructure.ObjectGroupFactory.GetGroup(groupName);
        if (objGroup != null)
        {
          return objGroup.GetObject(oid);
        }
      }
      return null;
    }

    /// <summary>
    /// Override point for derived providers. The base version ignores the row name and the owner
    /// and reads the field directly.
    /// </summary>
    protected virtual object GetValueInternal
      (string paramKey, IConstructObject ownerObject, IFogObject fogObject, string fogFieldName)
    {
      return ((IFOGDynamicObject) fogObject).GetValue(fogFieldName);
    }

    /// <summary>
    /// The owner must implement INetworkIdentifiableEx to supply its OID. No field names, or no
    /// matching object, give an empty array.
    /// </summary>
    public object[] GetValues(IConstructObject ownerObject, string tableRowName, string elementName, string[] fieldNames)
    {
      if (fieldNames != null && fieldNames.Length > 0)
      {
        var fogObjectInternal = GetFOGObject(elementName, ((INetworkIdentifiableEx)ownerObject).OID);
        if (fogObjectInternal != null)
        {
          var result = new object[fieldNames.Length];
          for (int i = 0; i < fieldNames.Length; i++)
          {
            result[i] = GetValueInternal(tableRowName, ownerObject, fogObjectInternal, fieldNames[i]);
          }
          return result;
        }
      }
      return new object[0];
    }

    /// <summary>
    /// Reads one field directly and bypasses GetValueInternal, so overrides of that method have no
    /// effect here. Returns null when no object is found.
    /// </summary>
    public object GetUnformattedValues(IConstructObject ownerObject, string tableRowName, string elementName, string fieldName)
    {
      var fogObjectInternal = GetFOGObject(elementName, ((INetworkIdentifiableEx) ownerObject).OID);
      if (fogObjectInternal != null)
      {
        return ((IFOGDynamicObject) fogObjectInternal).GetValue(fieldName);
      }
      return null;
    }
  }
}
