/*
 * Indexes the fields of one data layer set by internal name and by ESRI column index, and answers
 * name and column queries about them. The base class creates one field per definition through the
 * abstract CreateField, then registers the fields in a case-insensitive name map and an index map.
 * The ID name comes from the definition, while the OID, shape, length and area names are read from
 * the set's ESRI table or feature class on each access. Layer and qualified names are resolved
 * against the feature layer and the workspace's SQL syntax.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Project.Structure
{
  [System.Diagnostics.DebuggerDisplay("Count: {m_fields.Count}")]
  [System.Diagnostics.DebuggerStepThrough]
  internal abstract class FogDbSetFieldsBase<T> : IDbSetFields<T>, IFogLayerFieldsImpl where T : class, IDbSetField
  {
    private readonly IDatabaseStructureFieldSetDefinition m_fieldsDescription;

    public IFogDataLayerSet Element
    {
      get;
      private set;
    }

    protected FogDbSetFieldsBase(IFogDataLayerSet element, IDatabaseStructureFieldSetDefinition fieldsDescription)
    {
      // Element and IDFieldName must be set before any field is created, because each
      // FogDbSetField constructor reads Element.ESRITable and the collection's role names.
      // CreateField runs inside this base constructor, before any derived constructor body.
      this.Element = element;
      this.m_fieldsDescription = fieldsDescription;

      // The face ID starts out equal to the ID field; derived classes may point it elsewhere
      // through the protected setter.
      this.FaceIDFieldName = this.IDFieldName = this.m_fieldsDescription.IdFieldInternalName;

      foreach (var fielddesc in m_fieldsDescription.Fields) {
        this.m_fields.Add(this.CreateField(fielddesc));
      }

      // Registration runs only after all fields exist, so the list keeps every field in definition
      // order even when names or indexes clash.
      foreach (var item in this.m_fields) {
        RegisterFieldInRegistries(item);
      }
    }

    private readonly List<T> m_fields = new List<T>();
    private readonly Dictionary<string, T> m_fieldsByName = new Dictionary<string, T>(StringComparer.InvariantCultureIgnoreCase);
    private readonly Dictionary<int, T> m_fieldsByIndex = new Dictionary<int, T>();

    /// <summary>
    /// On duplicates the first entry wins. Fields missing from the table all have index -1, so only
    /// the first of them can be reached through this[int]: with missing fields A then B, this[-1]
    /// returns A.
    /// </summary>
    private void RegisterFieldInRegistries(T field)
    {
      if (!m_fieldsByName.ContainsKey(field.InternalName)) {
        m_fieldsByName.Add(field.InternalName, field);
      }
      if (!m_fieldsByIndex.ContainsKey(field.ESRIIndex)) {
        m_fieldsByIndex.Add(field.ESRIIndex, field);
      }
    }

    protected abstract T CreateField(IDatabaseStructureFieldDefinition fieldDescription);

    /// <summary>
    /// Returns null for a null or empty name and for an unregistered name; matching ignores case.
    /// </summary>
    public T this[string fogName]
    {
      get
      {
        T item = default(T);
        if (!string.IsNullOrEmpty(fogName)) {
          m_fieldsByName.TryGetValue(fogName, out item);
        }
        return item;
      }
    }

    IDbSetField IDbSetFields.this[int esriIndex]
    {
      get { return this[esriIndex]; }
    }

    IDbSetField IDbSetFields.this[string fogName]
    {
      get { return this[fogName]; }
    }

    public T this[int esriIndex]
    {
      get
      {
        T item;
        m_fieldsByIndex.TryGetValue(esriIndex, out item);
        return item;
      }
    }

    public bool IsExist(string fogName)
    {
      return !string.IsNullOrEmpty(fogName) && m_fieldsByName.ContainsKey(fogName);
    }

    /// <summary>
    /// Returns -1 both for an unknown name and for a known field that is absent from the ESRI
    /// table.
    /// </summary>
    public int FindESRIIndex(string fogName)
    {
      var item = this[fogName];
      if (item == null) {
        return -1;
      }
      return item.ESRIIndex;
    }

    public string FindESRIName(string fogName)
    {
      var item = this[fogName];
      if (item == null) {
        return null;
      }
      return item.ESRIName;
    }

    public string GetQualifiedESRIName(string fogName)
    {
      var item = this[fogName];
      if (item == null) {
        return null;
      }
      return item.QualifiedESRIName;
    }

    public string GetQualifiedESRIName(int esriIndex)
    {
      var item = this[esriIndex];
      if (item == null) {
        return null;
      }
      return item.QualifiedESRIName;
    }

    public string FindESRILayerFieldName(string fogName)
    {
      var item = this[fogName];
      if (item == null) {
        return null;
      }
      return item.ESRILayerFieldName;
    }

    public string FindESRILayerFieldName(int esriIndex)
    {
      var item = this[esriIndex];
      if (item == null) {
        return null;
      }
      return item.ESRILayerFieldName;
    }

    public IField FindESRIField(string fogName)
    {
      var item = this[fogName];
      if (item == null) {
        return null;
      }
      return item.ESRIField;
    }

    public string IDFieldName
    {
      get; private set;
    }

    public string FaceIDFieldName
    {
      get; protected set;
    }

    public T FaceIDField
    {
      get { return this[this.FaceIDFieldName]; }
    }

    /// <summary>
    /// Read from the ESRI table on each access; null when the set has no table.
    /// </summary>
    public string OIDFieldName
    {
      get
      {
        var esriTable = Element.ESRITable;
        if (esriTable == null) {
          return null;
        }

        return esriTable.OIDFieldName;
      }
    }

    public string QualifiedOIDFieldName
    {
      get
      {
        return GetQualifiedDatabaseFieldName(this.Element, OIDFieldName);
      }
    }

    public string LayerOIDFieldName
    {
      get
      {
        return ((IFogLayerFieldsImpl)this).GetLayerFieldName(this.Element, OIDFieldName);
      }
    }

    /// <summary>
    /// Null for sets that are not feature classes; IsFeatureClass is checked before
    /// ESRIFeatureClass is touched.
    /// </summary>
    public string ShapeFieldName
    {
      get
      {
        if (this.Element.IsFeatureClass == false) {
          return null;
        }

        return Element.ESRIFeatureClass.ShapeFieldName;
      }
    }

    public string QualifiedShapeFieldName
    {
      get
      {
        return GetQualifiedDatabaseFieldName(this.Element, ShapeFieldName);
      }
    }

    public string LayerShapeFieldName
    {
      get
      {
        return ((IFogLayerFieldsImpl)this).GetLayerFieldName(this.Element, ShapeFieldName);
      }
    }

    public string LengthFieldName
    {
      get
      {
        if (this.Element.IsFeatureClass) {
          var @field = Element.ESRIFeatureClass.LengthField;
          if (@field == null) {
            return null;
          }
          return @field.Name;
        }
        return null;
      }
    }

    public string AreaFieldName
    {
      get
      {
        if (this.Element.IsFeatureClass) {
          var @field = Element.ESRIFeatureClass.AreaField;
          if (@field == null) {
            return null;
          }
          return @field.Name;
        }
        return null;
      }
    }

    public T IDField
    {
      get {
        return this[IDFieldName];
      }
    }

    /// <summary>
    /// Enumerates the list rather than the maps, so duplicate names and fields missing from the
    /// table are included.
    /// </summary>
    public IEnumerator<IDbSetField> GetEnumerator()
    {
      return m_fields.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return m_fields.GetEnumerator();
    }

    string IFogLayerFieldsImpl.GetLayerFieldName(IFogDataLayerSet element, string fieldName)
    {
      return GetLayerFieldName(element, fieldName);
    }

    /// <summary>
    /// Finds the name under which a field appears in the set's feature layer, or returns null. When
    /// the layer's display feature class differs from its own feature class, the name is qualified
    /// with the set's database name, for example NAME in PIPES becomes PIPES.NAME, and is looked up
    /// in the display class. Otherwise the plain name is looked up in the layer's own class. The
    /// name is returned only if that class has the field.
    /// </summary>
    private static string GetLayerFieldName(IFogDataLayerSet element, string fieldName)
    {
      if (element == null) {
        return null;
      }
      if (fieldName == null) {
        return null;
      }
      if (element.IsFeatureLayer == false) {
        return null;
      }

      var featureLayer = element.ESRIFeatureLayer;
      if (featureLayer == null) {
        return null;
      }

      var geoFeatureLayer = featureLayer as IGeoFeatureLayer;

      IFeatureClass featureClass = null;
      string dsFeatureClassFieldName = fieldName;
      if (geoFeatureLayer != null && featureLayer.FeatureClass != geoFeatureLayer.DisplayFeatureClass) {
        // An invalid layer, or a workspace without ISQLSyntax, leaves featureClass null, so null
        // is returned.
        if (geoFeatureLayer.Valid) {
          var syntax = element.DbContext.Workspace as ISQLSyntax;
          if (syntax != null) {
            dsFeatureClassFieldName = syntax.QualifyColumnName(element.DBName, fieldName);
            featureClass = geoFeatureLayer.DisplayFeatureClass;
          }
        }
      }
      else if (featureLayer.Valid) {
        featureClass = featureLayer.FeatureClass;
      }

      if (featureClass != null) {
        int layerESRIIndex = featureClass.Fields.FindField(dsFeatureClassFieldName);
        if (layerESRIIndex > -1) {
          return dsFeatureClassFieldName;
        }
      }

      return null;
    }

    /// <summary>
    /// Null when there is no element, the workspace lacks ISQLSyntax, or the field name is null.
    /// </summary>
    private static string GetQualifiedDatabaseFieldName(IFogDataLayerSet element, string fieldName)
    {

      if (element != null) {
        var syntax = element.DbContext.Workspace as ISQLSyntax;
        if (syntax != null) {
          if (fieldName == null) {
            return null;
          }
          return syntax.QualifyColumnName(element.DBName, fieldName);
        }
      }

      return null;
    }
  }

  internal class FogDbSetFields : FogDbSetFieldsBase<IDbSetField>
  {
    public FogDbSetFields(IFogDataLayerSet element, IDatabaseStructureFieldSetDefinition fieldsDescription)
      : base(element, fieldsDescription)
    {

    }
    protected override IDbSetField CreateField(IDatabaseStructureFieldDefinition fieldDescription)
    {
      return new FogDbSetField(fieldDescription, this);
    }
  }
}
