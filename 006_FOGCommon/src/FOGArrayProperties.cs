/*
 * Keeps a list of FOGArrayProperty items behind the IFOGArrayProperties interface, with lookup and
 * removal by name. Most operations swallow exceptions and return false or null instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using FOG.Interfaces;

namespace FOG.Common
{
  public sealed class FOGArrayProperties : IFOGArrayProperties
  {
    public FOGArrayProperties()
    {
      Properties = new List<FOGArrayProperty>();
    }

    [XmlIgnore]
    public int Count
    {
      get
      {
        return Properties.Count;
      }
    }

    /// <summary>
    /// Names are compared with ordinal string equality. Any exception during the scan, such as one
    /// from a null element, yields false.
    /// </summary>
    public bool Contains(string Name)
    {
      try
      {
        return Properties.Any(property => property.Name == Name);
      }
      catch (Exception)
      {
      }
      return false;
    }

    /// <summary>
    /// Only the concrete FOGArrayProperty type is stored. A null or any other IFOGArrayProperty
    /// implementation returns false.
    /// </summary>
    public bool AddProperty(IFOGArrayProperty prop)
    {
      try
      {
        FOGArrayProperty fogProp = prop as FOGArrayProperty;
        if (fogProp != null)
        {
          Properties.Add(fogProp);
          return true;
        }
      }
      catch (Exception)
      {
      }
      return false;
    }

    /// <summary>
    /// An index outside 0..Count-1 returns null instead of throwing.
    /// </summary>
    public IFOGArrayProperty GetProperty(int index)
    {
      try
      {
        return Properties[index];
      }
      catch (Exception)
      {
      }
      return null;
    }

    public void Clear()
    {
      Properties.Clear();
    }

    /// <summary>
    /// Removes every entry with that name, not just the first.
    /// </summary>
    public bool RemoveProperty(string propName)
    {
      try
      {
        int removedCount = Properties.RemoveAll(fogArrayProperty => fogArrayProperty != null && fogArrayProperty.Name == propName);
        return removedCount > 0;
      }
      catch (Exception)
      {
      }
      return false;
    }

    /// <summary>
    /// The query is deferred, so it reads the list when it is enumerated, not when it is called.
    /// </summary>
    public IEnumerable<IFOGArrayProperty> GetPropertyByName(string name)
    {
      return Properties.Where(arrayProp => arrayProp != null && arrayProp.Name == name).Select(arrayProp => arrayProp);
    }

    #region IFOGArrayProperties Members


    [XmlIgnore]
    public List<FOGArrayProperty> Properties { get; set; }
    #endregion
  }
}
