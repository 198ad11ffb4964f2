/*
 * Represents one row under group editing: its element, a settable object id, created, changed and
 * deleted flags, and both a current and a stored geometry. Field values come as current and stored
 * dictionaries keyed by integer field index, with the changed indices listed separately.
 * Geodatabase row buffers exchange values with the object through SetValuesTo and ResetValuesFrom.
 * The typed getters and SetValue address fields by internal name instead of by index.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGGroupEditedObject.
  /// </summary>
  public interface IFogGroupEditedObject
  {
    IFogElement Element
    {
      get;
    }

    int OID
    {
      get;
      set;
    }

    bool Created
    {
      get;
    }

    bool Changed
    {
      get;
    }


    bool Deleted { get; set; }

    bool ChangedAfterLastSaving
    {
      get;
    }

    bool ExistGeometry
    {
      get;
    }

    IGeometry Geometry
    {
      get;
      set;
    }

    IGeometry GeometryCopy
    {
      get;
    }

    IGeometry StoredGeometry
    {
      get;
      set;
    }

    IDictionary<int, object> Values
    {
      get;
      set;
    }

    IDictionary<int, object> StoredValues
    {
      get;
      set;
    }

    bool ExistStoredValues
    {
      get;
    }

    ICollection<int> ChangedFields
    {
      get;
    }

    bool IsChanged(string internalFieldName);

    bool IsChangedAny(params string[] internalFieldNames);

    IFogGroupEditedObjectParameters Parameters
    {
      get;
      set;
    }

    void SetValuesTo(IRowBuffer rowBuffer);

    void ResetValuesFrom(IRowBuffer rowBuffer);

    /// <summary>
    /// Constrained to value types and returning Nullable, so the result can be null; GetValue below
    /// is the reference-type counterpart.
    /// </summary>
    Nullable<T> GetNullableValue<T>(string internalFieldName) where T : struct;

    T GetValue<T>(string internalFieldName) where T : class;

    void SetValue(string internalFieldName, object value);
  }
}
