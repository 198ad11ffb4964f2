/*
 * Holds an in-memory copy of one row's field values, keyed by ESRI field index, so an element's
 * object can be edited before it is written back. A second copy, taken at load or save time, is
 * the baseline for change detection. Writing to a row buffer refreshes that baseline. Field names
 * are turned into indexes through the element's field list.
 */
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Objects.GroupEditing
{
  public class FogGroupEditedObject : IFogGroupEditedObject
  {
    public FogGroupEditedObject(IRowBuffer rowBuffer, IFogElement element)
    {
      OID = -1; // По умолчанию объект создан и не сохранен
      UsedFields = new HashSet<int>();
      Values = new Dictionary<int, object>();
      Parameters = new FogGroupEditedObjectParameters();
      StoredValues = new Dictionary<int, object>();
      // A plain buffer, or a row without an OID, keeps OID -1, which Created reports as a new
      // unsaved object.
      IRow row = rowBuffer as IRow;
      if (row != null && row.HasOID)
      {
        OID = row.OID;
      }
      Element = element;
      ExistStoredValues = true;
      ExistGeometry = false;
      // InitFields must run before ResetValuesFrom, because the copy reads only the indexes
      // collected in UsedFields.
      InitFields();
      ResetValuesFrom(rowBuffer);
    }

    private void InitFields()
    {
      foreach (var field in Element.Fields)
      {
        UsedFields.Add(field.ESRIIndex);
      }
    }

    public IFogElement Element { get; private set; }
    public int OID { get; set; }
    public bool Created { get { return OID == -1; } }
    public virtual bool Changed { get { return ChangedFields.Count > 0; } }
    public bool ChangedAfterLastSaving { get; private set; }
    public bool Deleted { get; set; }
    public bool ExistGeometry { get; private set; }
    public IGeometry Geometry { get; set; }
    public IGeometry GeometryCopy
    {
      get { return GeometryUtils.CreateCopy(Geometry); }
    }

    public IGeometry StoredGeometry { get; set; }
    public IDictionary<int, object> Values { get; set; }

    public T? GetNullableValue<T>(string internalFieldName) where T : struct
    {
      // A name whose index is not among the loaded fields makes the dictionary lookup throw.
      return Values[Element.Fields.FindESRIIndex(internalFieldName)].ToNullableType<T>();
    }

    public T GetValue<T>(string internalFieldName) where T : class
    {
      return Values[Element.Fields.FindESRIIndex(internalFieldName)].ToType<T>();
    }

    public void SetValue(string internalFieldName, object value)
    {
      Values[Element.Fields.FindESRIIndex(internalFieldName)] = value;
    }

    public bool ExistStoredValues { get; private set; }
    public IDictionary<int, object> StoredValues { get; set; }
    private ICollection<int> UsedFields { get; set; }

    public ICollection<int> ChangedFields
    {
      get
      {
        // Example: Values {3: "a", 5: 2} against StoredValues {3: "a", 5: 1} gives {5}. A key
        // missing from the baseline also counts as changed, and without a baseline every loaded
        // key does.
        if (ExistStoredValues)
        {
          var result = new HashSet<int>();
          object storedValue;
          foreach (var valuePair in Values)
          {
            if (StoredValues.TryGetValue(valuePair.Key, out storedValue))
            {
              if (!CommonUtils.AreObjectsEqual(valuePair.Value, storedValue))
              {
                result.Add(valuePair.Key);
              }
            }
            else
            {
              result.Add(valuePair.Key);
            }
          }
          return result;
        }
        return new HashSet<int>(Values.Keys);
      }
    }

    public bool IsChanged(string internalFieldName)
    {
      if (!ExistStoredValues)
      {
        return true;
      }
      var esriIndex = Element.Fields.FindESRIIndex(internalFieldName);
      object newValue;
      // A field that was never loaded counts as unchanged. A field missing only from the baseline
      // counts as changed.
      if (!Values.TryGetValue(esriIndex, out newValue))
      {
        return false;
      }
      object oldValue;
      if (!StoredValues.TryGetValue(esriIndex, out oldValue))
      {
        return true;
      }
      return !CommonUtils.AreObjectsEqual(newValue, oldValue);
    }

    public bool IsChangedAny(params string[] internalFieldNames)
    {
      return internalFieldNames.Any(IsChanged);
    }

    public IFogGroupEditedObjectParameters Parameters { get; set; }

    public void SetValuesTo(IRowBuffer rowBuffer)
    {
      // This is captured before the baseline is replaced below. After that, Changed reads false
      // until the values are edited again.
      ChangedAfterLastSaving = Changed;
      var fields = UsedFields;
      foreach (var fieldIndex in fields)
      {
        // Every loaded field is written, changed or not, except indexes of 0 or less.
        if (fieldIndex > 0)
        {
          rowBuffer.SetRowValue(fieldIndex, Values[fieldIndex]);
        }
      }
      if (ExistGeometry)
      {
        ((IFeatureBuffer) rowBuffer).Shape = GeometryCopy;
      }
      if (ExistStoredValues)
      {
        StoredValues = new Dictionary<int, object>(Values);
        if (ExistGeometry)
        {
          StoredGeometry = GeometryUtils.CreateCopy(Geometry);
        }
      }
    }

    /// <summary>
    /// Discards all edits by reloading every used field from the buffer. With the baseline enabled,
    /// it also makes the baseline equal to the fresh values.
    /// </summary>
    public void ResetValuesFrom(IRowBuffer rowBuffer)
    {
      var fields = UsedFields;
      Values.Clear();
      foreach (var fieldIndex in fields)
      {
        Values[fieldIndex] = rowBuffer.GetRowValue(fieldIndex);
      }
      if (ExistGeometry)
      {
        Geometry = GeometryUtils.CreateCopy(((IFeatureBuffer) rowBuffer).Shape);
      }
      if (ExistStoredValues)
      {
        StoredValues = new Dictionary<int, object>(Values);
        if (ExistGeometry)
        {
          StoredGeometry = GeometryUtils.CreateCopy(Geometry);
        }
      }
    }
  }
}
