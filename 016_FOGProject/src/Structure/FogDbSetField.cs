/*
 * Describes one field of a data layer set by joining its structure definition with the matching
 * column of the set's ESRI table. The constructor copies names and the declared type from the
 * definition. It marks the field's special roles by comparing its internal name with the role
 * names the owning fields collection reports. It then looks up the column by database name and, if
 * it is found, takes its ESRI type, domain flag and default value, and may replace the declared
 * type. Qualified, layer and ESRI field lookups later go back through the collection's element.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Project.Structure
{
  [System.Diagnostics.DebuggerDisplay("Internal = {InternalName} ESRI = {ESRIName} Index = {ESRIIndex}")]
  internal class FogDbSetField : IDbSetField
  {
    private readonly IDatabaseStructureFieldDefinition m_fieldDescription;

    public FogDbSetField(IDatabaseStructureFieldDefinition fieldDescription, IDbSetFields fields)
    {
      m_fieldDescription = fieldDescription;

      StructureFieldType = m_fieldDescription.StructureFieldType;
      // -1 means the set has no ESRI table or the column was not found; in that case it stays -1,
      // and ESRIField later returns null.
      ESRIIndex = -1;

      this.InternalName = m_fieldDescription.InternalName;
      this.ESRIName = m_fieldDescription.DatabaseName;
      this.Fields = fields;

      // The comparisons are exact and case-sensitive. The OID, shape, length and area names come
      // from the ESRI table, so the internal name must be spelled exactly like that database name;
      // for example, an internal name "OBJECTID" is flagged only if the table's OID field is
      // spelled the same way.
      IsIDField = this.InternalName == fields.IDFieldName;
      IsOIDField = this.InternalName == fields.OIDFieldName;
      IsShapeField = this.InternalName == fields.ShapeFieldName;
      IsLengthField = this.InternalName == fields.LengthFieldName;
      IsAreaField = this.InternalName == fields.AreaFieldName;

      var esriTable = Fields.Element.ESRITable;
      if (esriTable != null) {
        ESRIIndex = esriTable.Fields.FindField(ESRIName);
        if (ESRIIndex >= 0) {
          var esriField = esriTable.Fields.Field[ESRIIndex];
          if (esriField != null) {
            this.SetupEsriFieldBasedParameters(esriField);
          }
        }
      }
    }

    private void SetupEsriFieldBasedParameters(IField esriField)
    {
      ESRIFieldType = esriField.Type;
      SetFieldStructureType(ESRIFieldType, m_fieldDescription.StructureFieldType);
      IsDomain = esriField.Domain == null ? false : true;
      // A DBNull default is stored as null, so callers need no DBNull check.
      DefaultValue = Convert.IsDBNull(esriField.DefaultValue) ? null : esriField.DefaultValue;
    }

    /// <summary>
    /// Maps the ESRI column type onto the structure type and overrides the declared one. Single,
    /// Geometry and any type not listed keep the declared type set in the constructor. A
    /// SmallInteger column stays Category only when it was declared Category; otherwise it becomes
    /// Text.
    /// </summary>
    private void SetFieldStructureType(esriFieldType esriFieldType, StructureFieldType declaredInternalType)
    {
      switch (esriFieldType) {
        case esriFieldType.esriFieldTypeBlob:
          StructureFieldType = StructureFieldType.Binary;
          break;
        case esriFieldType.esriFieldTypeDate:
          StructureFieldType = StructureFieldType.Date;
          break;
        case esriFieldType.esriFieldTypeDouble:
          StructureFieldType = StructureFieldType.Double;
          break;
        case esriFieldType.esriFieldTypeInteger:
          StructureFieldType = StructureFieldType.Integer;
          break;
        case esriFieldType.esriFieldTypeOID:
          StructureFieldType = StructureFieldType.Integer;
          break;
        case esriFieldType.esriFieldTypeSmallInteger:
          StructureFieldType = declaredInternalType == StructureFieldType.Category ? StructureFieldType.Category : StructureFieldType.Text;
          break;
        case esriFieldType.esriFieldTypeString:
          StructureFieldType = StructureFieldType.SpecificText;
          break;
        case esriFieldType.esriFieldTypeSingle:
        case esriFieldType.esriFieldTypeGeometry:
          break;
      }
    }

    public IDbSetFields Fields { get; private set; }

    public string ESRIName { get; private set; }

    /// <summary>
    /// Null unless the fields have an element whose workspace supports ISQLSyntax; the column is
    /// qualified with the element's database name.
    /// </summary>
    public string QualifiedESRIName
    {
      get {
        if (this.Fields != null) {
          var element = this.Fields.Element;
          if (element != null) {
            var syntax = element.DbContext.Workspace as ISQLSyntax;
            if (syntax != null) {
              return syntax.QualifyColumnName(element.DBName, this.ESRIName);
            }
          }
        }
        
        return null;
      }
    }

    public string ESRILayerFieldName
    {
      get {
        if (this.Fields == null) {
          return null;
        }

        return ((IFogLayerFieldsImpl)this.Fields).GetLayerFieldName(this.Fields.Element, this.ESRIName);
      }
    }

    public int ESRIIndex { get; private set; }

    /// <summary>
    /// Fetched from the table on every read rather than cached.
    /// </summary>
    public IField ESRIField
    {
      get
      {
        if (this.Fields.Element.ESRITable == null || this.ESRIIndex < 0) {
          return null;
        }
        return this.Fields.Element.ESRITable.Fields.get_Field(this.ESRIIndex);
      }
    }

    public IDomain ESRIDomain
    {
      get
      {
        if (ESRIField == null) {
          return null;
        }
        return ESRIField.Domain;
      }
    }

    public object DefaultValue { get; private set; }

    public esriFieldType ESRIFieldType { get; private set; }

    public string InternalName { get; private set; }

    public StructureFieldType StructureFieldType { get; private set; }

    public bool IsDomain { get; private set; }

    public bool IsIDField { get; private set; }

    public bool IsOIDField { get; private set; }

    public bool IsShapeField { get; private set; }
    public bool IsLengthField { get; private set; }
    public bool IsAreaField { get; private set; }
  }
}
