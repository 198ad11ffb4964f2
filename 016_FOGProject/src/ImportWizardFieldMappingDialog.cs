/*
 * Shows a grid that maps each visible, editable, non-geometry field of a FOG element to an
 * editable, non-geometry field of an external table, with one drop-down per row. OnLoad fills the
 * dataset description and then calls FillDataGrid, which builds the rows and preselects the
 * external fields already named in AssociatedFields, so that property should be set before the
 * dialog loads. CellParsing turns typed text back into WizardFieldInfo items and will not let a
 * required row go unspecified. When the dialog closes with OK, AssociatedFields and MatchCount are
 * rebuilt from the grid, and closing is cancelled while any required field has no match.
 */
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace FOG.Project
{
  public class ImportWizardFieldMappingDialog : StandardApplicationDialog, IDataTransferWizardFieldmappingDialog
  {
    #region NESTED CLASS WizardFieldInfo

    private class WizardFieldInfo : IEquatable<WizardFieldInfo>
    {
      #region CONSTANTS AND FIELDS

      /// <summary>
      /// Name and alias are null and IsRequired is true. Because equality compares values, any
      /// instance built with the same three values also counts as Unspecified.
      /// </summary>
      public static readonly WizardFieldInfo Unspecified = new WizardFieldInfo(null, null, true);

      public readonly string FieldName;
      public readonly string FieldAlias;
      public readonly bool IsRequired;

      #endregion

      #region CONSTRUCTION

      public WizardFieldInfo(string fieldName, string fieldAlias, bool isRequired)
      {
        FieldName = fieldName;
        FieldAlias = fieldAlias;
        IsRequired = isRequired;
      }

      #endregion

      #region PRIVATE AND PROTECTED PROPERTIES

      private static string UNSPECIFIED_FIELD_NAME
      {
        get { return Resources.UNSPECIFIED_BRACED; }
      }

      #endregion

      #region PUBLIC METHODS

      public override int GetHashCode()
      {
        return base.GetHashCode();
      }

      public override bool Equals(object obj)
      {
        if (obj != null)
        {
          if (object.ReferenceEquals(this, obj)) { return true; }
          if (obj is WizardFieldInfo)
          {
            var other = (WizardFieldInfo) obj;
            return Equals(other);
          }
        }
      
        return false;
      }

      /// <summary>
      /// IsRequired must match exactly, while name and alias are compared ignoring case under the
      /// current culture. Two null strings compare equal here.
      /// </summary>
      public bool Equals(WizardFieldInfo other)
      {
        if (other == null) { return false; }

        return IsRequired == other.IsRequired &&
               string.Equals(FieldName, other.FieldName, StringComparison.CurrentCultureIgnoreCase) &&
               string.Equals(FieldAlias, other.FieldAlias, StringComparison.CurrentCultureIgnoreCase);
      }

      /// <summary>
      /// CellParsing matches typed text against this result, so items in one drop-down need
      /// distinct display texts. For example, a required field with alias Street and name STR shows
      /// as "*Street (STR)". External items are never required, so they carry no asterisk.
      /// </summary>
      public override string ToString()
      {
        return Equals(WizardFieldInfo.Unspecified)
                 ? UNSPECIFIED_FIELD_NAME
                 : string.Format((IsRequired ? "*" : string.Empty) + "{0} ({1})", FieldAlias, FieldName);
      }

      #endregion
    }

    #endregion

    #region CONSTANTS AND FIELDS

    private IFogElement m_fogElement;
    private ITable m_externalTable;
    /// <summary>
    /// Keys are FOG field names and values are external field names, compared case-insensitively
    /// under the current culture. A value is null when its row is left unspecified.
    /// </summary>
    private IDictionary<string, string> m_associatedFields;
    private System.ComponentModel.IContainer components;

    #endregion

    #region CONSTRUCTION

    public ImportWizardFieldMappingDialog(IFogElement fogElement, ITable externalTable)
      : base() 
    {
      InitializeComponent();

      m_fogElement = fogElement;
      m_externalTable = externalTable;
      m_associatedFields = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
      dgvFieldMapping.CellParsing += dgvFieldMapping_CellParsing;
      dgvFieldMapping.CellMouseClick += dgvFieldMapping_CellMouseClick;
      DialogHelpCode = FogHelpCodes.ImportWizardFieldMappingDialog;
    }

    #endregion

    #region PUBLIC PROPERTIES

    public IDictionary<string, string> AssociatedFields
    {
      get { return m_associatedFields; }
      // Pairs are copied into the existing dictionary so that its case-insensitive comparer is
      // kept. Null or empty input only clears it. Two keys that differ only in case make Add
      // throw.
      set
      {
        m_associatedFields.Clear();
        if (value == null || value.Count == 0) { return; }
        foreach (var pair in value)
        {
          m_associatedFields.Add(pair);
        }
      }
    }

    public IDictionary<string, object> DefaultValues { get; private set; }

    /// <summary>
    /// Holds a whole percentage of visible rows that have an external field, not a raw count.
    /// </summary>
    public int MatchCount { get; private set; }

    public bool AreRequiredFieldsAssociated { get; private set; }

    #endregion

    #region EVENT PROCESSING

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      if (m_externalTable != null) { SetMappedDatasetDescription(); }

      FillDataGrid();
      dgvFieldMapping.Select();
      dgvFieldMapping.Focus();
    }

    private void SetMappedDatasetDescription()
    {
      // Feature classes show their shape and spatial reference details. Any other table must
      // implement IDataset, or this cast throws.
      if (m_externalTable is IFeatureClass)
      {
        txtFeatureClassName.Text = ((IFeatureClass)m_externalTable).AliasName;
        txtFeatureClassOIDFieldName.Text = ((IFeatureClass)m_externalTable).HasOID ? m_externalTable.OIDFieldName : Resources.NO_OBJECTID_FIELD_BRACED;
        txtFeatureClassShapeFieldName.Text = ((IFeatureClass)m_externalTable).ShapeFieldName;
        // Strips the enum prefix, so esriGeometryPolygon is shown as Polygon.
        txtFeatureClassShapeType.Text = ((IFeatureClass)m_externalTable).ShapeType.ToString().Remove(0, "esriGeometry".Length);

        var spatialReference = GdbUtils.GetSpatialReference((IFeatureClass) m_externalTable);
        txtSpatialReference.Text = spatialReference != null ? spatialReference.Name : Resources.NOT_AVAILABLE_BRACED;
      }
      else
      {
        txtFeatureClassName.Text = ((IDataset) m_externalTable).Name;
        txtFeatureClassOIDFieldName.Text = Resources.NO_OBJECTID_FIELD_BRACED;
        txtFeatureClassShapeFieldName.Text = Resources.NOT_AVAILABLE;
        txtFeatureClassShapeType.Text = Resources.NOT_AVAILABLE_BRACED;
        txtSpatialReference.Text = Resources.NOT_AVAILABLE_BRACED;
      }
    }

    /// <summary>
    /// Rebuilds all three results from the grid's cell values. Every row with a FOG field name gets
    /// an entry, even when its external side is Unspecified.
    /// </summary>
    private void UpdateMatchCountAndRequiredFieldsAssociatedInternal()
    {
      MatchCount = 0;
      m_associatedFields.Clear();
      AreRequiredFieldsAssociated = true;

      WizardFieldInfo fogField;
      WizardFieldInfo externalField;
      foreach (DataGridViewRow dgvRow in dgvFieldMapping.Rows)
      {
        fogField = (WizardFieldInfo)dgvRow.Cells[columnFOGFields.Index].Value;
        externalField = (WizardFieldInfo)dgvRow.Cells[columnExternalFields.Index].Value;
        if (!string.IsNullOrEmpty(fogField.FieldName))
        {
          m_associatedFields[fogField.FieldName] = externalField.FieldName;
          if (!string.IsNullOrEmpty(externalField.FieldName)) 
          {
            ++MatchCount;
          }
          else if (fogField.IsRequired)
          {
            AreRequiredFieldsAssociated = false;
          }
        }
      }

      int visibleRowCount = dgvFieldMapping.Rows.GetRowCount(DataGridViewElementStates.Visible);
      // Integer division truncates the result. For example, 2 matches over 3 visible rows gives
      // 200 / 3 = 66.
      MatchCount = visibleRowCount > 0 ? 100 * MatchCount / visibleRowCount : 0;
    }

    /// <summary>
    /// The grid is refilled from the current AssociatedFields before counting. If the element or
    /// table reference has already been cleared, FillDataGrid returns early and the existing rows
    /// are counted.
    /// </summary>
    public void UpdateMatchCountAndRequiredFieldsAssociated()
    {
        FillDataGrid();
        UpdateMatchCountAndRequiredFieldsAssociatedInternal();
    }

   /// <summary>
   /// Results are reset first, so a Cancel close leaves zero matches and no associations. Only an
   /// OK close recomputes them, and setting e.Cancel keeps the dialog open so the user can finish
   /// the mapping.
   /// </summary>
   protected override void OnFormClosing(FormClosingEventArgs e)
    {
      base.OnFormClosing(e);
      
      MatchCount = 0;
      m_associatedFields.Clear();
      AreRequiredFieldsAssociated = true;
      if (DialogResult == DialogResult.OK)
      {
        UpdateMatchCountAndRequiredFieldsAssociatedInternal();
        if (!AreRequiredFieldsAssociated)
        {
          Common.CommonUtils.ShowWarningMessage(this, Resources.NOT_ALL_REQUIRED_FIELDS_ARE_ASSOCIATED);
          e.Cancel = true;
        }
      }
    }
    protected override void OnFormClosed(FormClosedEventArgs e)
    {
      base.OnFormClosed(e);

      // Dropping these references after the close makes any later FillDataGrid call return at
      // once.
      m_fogElement = null;
      m_externalTable = null;
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
    }

    private void btnHelp_Click(object sender, EventArgs e)
    {
      ShowHelp();
    }

    /// <summary>
    /// Combo items are WizardFieldInfo objects, but the edited value arrives as display text. This
    /// handler finds the item whose ToString matches the text; text with no match becomes
    /// Unspecified. ParsingApplied stops the grid from running its own conversion.
    /// </summary>
    private void dgvFieldMapping_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
    {
      string strValue = e.Value as string;
      if (strValue != null && e.ColumnIndex == columnExternalFields.Index)
      {
        var cellFogFields = dgvFieldMapping.Rows[e.RowIndex].Cells[columnFOGFields.Index];
        // FillDataGrid stores the same WizardFieldInfo in Tag as in Value, and IsRequired is read
        // from it here.
        var fogFieldInfo = (WizardFieldInfo)cellFogFields.Tag;
        var externalFields = (DataGridViewComboBoxCell)dgvFieldMapping.Rows[e.RowIndex].Cells[e.ColumnIndex];

        var matchedExternalField = WizardFieldInfo.Unspecified;
        foreach (WizardFieldInfo dgvFieldInfo in externalFields.Items)
        {
          // NOTE: Since items in combobox are not of string type, we have to convert them first
          if (string.Equals(dgvFieldInfo.ToString(), strValue, StringComparison.CurrentCultureIgnoreCase))
          {
            matchedExternalField = dgvFieldInfo;
            break;
          }
        }

        e.Value = matchedExternalField;
        if (fogFieldInfo.IsRequired && (!(e.Value is WizardFieldInfo) || e.Value.Equals(WizardFieldInfo.Unspecified)))
        {
          CommonUtils.ShowWarningMessage(this, Resources.ALL_REQUIRED_FIELDS_MUST_BE_SPECIFIED);
          // Putting back the cell's current value undoes the attempt to clear a required row.
          e.Value = externalFields.Value;
        }

        e.ParsingApplied = true;
      }
    }

    /// <summary>
    /// Header cells have index -1 and are ignored. For combo cells, a single click enters edit mode
    /// and opens the list.
    /// </summary>
    void dgvFieldMapping_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      if (e.ColumnIndex > -1 && e.RowIndex > -1)
      {
        var comboBoxCell = dgvFieldMapping[e.ColumnIndex, e.RowIndex] as DataGridViewComboBoxCell;
        if (comboBoxCell != null && dgvFieldMapping.BeginEdit(false))
        {
          var comboBox = dgvFieldMapping.EditingControl as ComboBox;
          if (comboBox != null) { comboBox.DroppedDown = true; }
        }
      }
    }

    #endregion

    #region PRIVATE AND PROTECTED METHODS

    /// <summary>
    /// Nothing is built unless both the element and the table are set. FOG fields are keyed by
    /// name, so a later field with the same name replaces an earlier one. External fields go into a
    /// SortedDictionary, which lists the drop-down alphabetically by name, ignoring case.
    /// </summary>
    private void FillDataGrid()
    {
      if (m_fogElement == null || m_externalTable == null) { return; }

      var originalFieldsInfo = new Dictionary<string, WizardFieldInfo>(StringComparer.CurrentCultureIgnoreCase);
      IField field;
      foreach (IFogField fogField in m_fogElement.Fields)
      {
        if (fogField.IsInvisible) { continue; } // do not show admin-fields that are invisible for end-users
        // Every visible FOG field must implement IDbSetField for this cast to succeed.
        field = ((IDbSetField)fogField).ESRIField;
        if (field != null && field.Editable && field.Type != esriFieldType.esriFieldTypeGeometry)
        { // NOTE: We do not allow geometries to be transfered via DataTransferWizard
          originalFieldsInfo[field.Name] = new WizardFieldInfo(field.Name, field.AliasName, fogField.IsRequired);
        }
      }

      var externalFieldsInfo = new SortedDictionary<string, WizardFieldInfo>(StringComparer.CurrentCultureIgnoreCase);
      var fields = m_externalTable.Fields;
      IField fld;
      for (int i = 0, count = fields.FieldCount; i < count; i++)
      {
        fld = fields.get_Field(i);
        if (fld.Editable && fld.Type != esriFieldType.esriFieldTypeGeometry) // NOTE: We do not allow geometries to be transfered via DataTransferWizard
        {
          externalFieldsInfo[fld.Name] = new WizardFieldInfo(fld.Name, fld.AliasName, false);
        }
        // Each COM field object is released right after it is read, and the Fields collection is
        // released after the loop.
        CommonUtils.ReleaseComObject(fld);
        fld = null;
      }
      CommonUtils.ReleaseComObject(fields);
      fields = null;

      ((System.ComponentModel.ISupportInitialize)dgvFieldMapping).BeginInit();
      // Old rows are cleared so that a refill does not add the same rows twice.
      dgvFieldMapping.Rows.Clear();

      foreach (var pair in originalFieldsInfo)
      {
        var newRow = new DataGridViewRow();
        var cellText = new DataGridViewTextBoxCell();  // HINT: We cannot put it outside cycle or else we get always null for value
        cellText.Value = pair.Value;
        cellText.Tag = pair.Value;
        if (pair.Value.IsRequired && cellText.Style != null)
        {
          // Required rows are shown in red, and their text also carries the asterisk from
          // ToString.
          cellText.Style.ForeColor = Color.Red;
        }

        var cellDropDown = new DataGridViewComboBoxCell();  // HINT: We cannot put it outside cycle or else we get always null for value
        // The drop-down is widened to fit the widest external field text. The vertical scroll bar
        // width is added when the external fields outnumber MaxDropDownItems; for example, 10
        // fields against a limit of 8 adds it. The Unspecified item is not measured.
        int itemWidth = -1;
        cellDropDown.Items.Add(WizardFieldInfo.Unspecified);
        foreach (var externalPair in externalFieldsInfo)
        {
          var itemSize = TextRenderer.MeasureText(externalPair.Value.ToString(), cellDropDown.Style.Font);
          itemWidth = Math.Max(itemSize.Width + (externalFieldsInfo.Count > cellDropDown.MaxDropDownItems ? SystemInformation.VerticalScrollBarWidth : 0), itemWidth);
          cellDropDown.Items.Add(externalPair.Value);
        }
        if (itemWidth > 0) { cellDropDown.DropDownWidth = itemWidth; }
        string externalFieldName;
        WizardFieldInfo fieldInfo;
        if (m_associatedFields != null
            && m_associatedFields.TryGetValue(pair.Value.FieldName, out externalFieldName)
            && !string.IsNullOrEmpty(externalFieldName)
            && externalFieldsInfo.TryGetValue(externalFieldName, out fieldInfo))
        {
          cellDropDown.Value = fieldInfo;
        }
        if (cellDropDown.Value == null)
        {
          cellDropDown.Value = WizardFieldInfo.Unspecified;
        }

        newRow.Cells.AddRange(cellText, cellDropDown);
        dgvFieldMapping.Rows.Add(newRow);
      }

      ((System.ComponentModel.ISupportInitialize)dgvFieldMapping).EndInit();
    }

    /// <summary>
    /// Disposes the designer container, then lets the base form dispose its controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null)) { components.Dispose(); }

      base.Dispose(disposing);
    }

    #endregion

    #region VISUAL STRUCTURE

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportWizardFieldMappingDialog));
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
        this.grbExternalFeatureClassInfo = new System.Windows.Forms.GroupBox();
        this.txtSpatialReference = new System.Windows.Forms.TextBox();
        this.txtFeatureClassShapeType = new System.Windows.Forms.TextBox();
        this.txtFeatureClassShapeFieldName = new System.Windows.Forms.TextBox();
        this.lblSpatialReference = new System.Windows.Forms.Label();
        this.txtFeatureClassOIDFieldName = new System.Windows.Forms.TextBox();
        this.lblShapeType = new System.Windows.Forms.Label();
        this.txtFeatureClassName = new System.Windows.Forms.TextBox();
        this.lblShapeFieldName = new System.Windows.Forms.Label();
        this.lblObjectIDFieldName = new System.Windows.Forms.Label();
        this.lblName = new System.Windows.Forms.Label();
        this.dgvFieldMapping = new System.Windows.Forms.DataGridView();
        this.columnFOGFields = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.columnExternalFields = new System.Windows.Forms.DataGridViewComboBoxColumn();
        this.btnCancel = new System.Windows.Forms.Button();
        this.btnOK = new System.Windows.Forms.Button();
        this.btnHelp = new System.Windows.Forms.Button();
        this.grbExternalFeatureClassInfo.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.dgvFieldMapping)).BeginInit();
        this.SuspendLayout();
        // 
        // grbExternalFeatureClassInfo
        // 
        resources.ApplyResources(this.grbExternalFeatureClassInfo, "grbExternalFeatureClassInfo");
        this.grbExternalFeatureClassInfo.Controls.Add(this.txtSpatialReference);
        this.grbExternalFeatureClassInfo.Controls.Add(this.txtFeatureClassShapeType);
        this.grbExternalFeatureClassInfo.Controls.Add(this.txtFeatureClassShapeFieldName);
        this.grbExternalFeatureClassInfo.Controls.Add(this.lblSpatialReference);
        this.grbExternalFeatureClassInfo.Controls.Add(this.txtFeatureClassOIDFieldName);
        this.grbExternalFeatureClassInfo.Controls.Add(this.lblShapeType);
        this.grbExternalFeatureClassInfo.Controls.Add(this.txtFeatureClassName);
        this.grbExternalFeatureClassInfo.Controls.Add(this.lblShapeFieldName);
        this.grbExternalFeatureClassInfo.Controls.Add(this.lblObjectIDFieldName);
        this.grbExternalFeatureClassInfo.Controls.Add(this.lblName);
        this.grbExternalFeatureClassInfo.Name = "grbExternalFeatureClassInfo";
        this.grbExternalFeatureClassInfo.TabStop = false;
        // 
        // txtSpatialReference
        // 
        resources.ApplyResources(this.txtSpatialReference, "txtSpatialReference");
        this.txtSpatialReference.Name = "txtSpatialReference";
        this.txtSpatialReference.ReadOnly = true;
        // 
        // txtFeatureClassShapeType
        // 
        resources.ApplyResources(this.txtFeatureClassShapeType, "txtFeatureClassShapeType");
        this.txtFeatureClassShapeType.Name = "txtFeatureClassShapeType";
        this.txtFeatureClassShapeType.ReadOnly = true;
        // 
        // txtFeatureClassShapeFieldName
        // 
        resources.ApplyResources(this.txtFeatureClassShapeFieldName, "txtFeatureClassShapeFieldName");
        this.txtFeatureClassShapeFieldName.Name = "txtFeatureClassShapeFieldName";
        this.txtFeatureClassShapeFieldName.ReadOnly = true;
        // 
        // lblSpatialReference
        // 
        resources.ApplyResources(this.lblSpatialReference, "lblSpatialReference");
        this.lblSpatialReference.Name = "lblSpatialReference";
        // 
        // txtFeatureClassOIDFieldName
        // 
        resources.ApplyResources(this.txtFeatureClassOIDFieldName, "txtFeatureClassOIDFieldName");
        this.txtFeatureClassOIDFieldName.Name = "txtFeatureClassOIDFieldName";
        this.txtFeatureClassOIDFieldName.ReadOnly = true;
        // 
        // lblShapeType
        // 
        resources.ApplyResources(this.lblShapeType, "lblShapeType");
        this.lblShapeType.Name = "lblShapeType";
        // 
        // txtFeatureClassName
        // 
        resources.ApplyResources(this.txtFeatureClassName, "txtFeatureClassName");
        this.txtFeatureClassName.Name = "txtFeatureClassName";
        this.txtFeatureClassName.ReadOnly = true;
        // 
        // lblShapeFieldName
        // 
        resources.ApplyResources(this.lblShapeFieldName, "lblShapeFieldName");
        this.lblShapeFieldName.Name = "lblShapeFieldName";
        // 
        // lblObjectIDFieldName
        // 
        resources.ApplyResources(this.lblObjectIDFieldName, "lblObjectIDFieldName");
        this.lblObjectIDFieldName.Name = "lblObjectIDFieldName";
        // 
        // lblName
        // 
        resources.ApplyResources(this.lblName, "lblName");
        this.lblName.Name = "lblName";
        // 
        // dgvFieldMapping
        // 
        this.dgvFieldMapping.AllowUserToAddRows = false;
        this.dgvFieldMapping.AllowUserToDeleteRows = false;
        this.dgvFieldMapping.AllowUserToResizeRows = false;
        dataGridViewCellStyle1.BackColor = System.Drawing.Color.Linen;
        this.dgvFieldMapping.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
        resources.ApplyResources(this.dgvFieldMapping, "dgvFieldMapping");
        this.dgvFieldMapping.BorderStyle = System.Windows.Forms.BorderStyle.None;
        dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.dgvFieldMapping.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
        this.dgvFieldMapping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.dgvFieldMapping.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnFOGFields,
            this.columnExternalFields});
        this.dgvFieldMapping.MultiSelect = false;
        this.dgvFieldMapping.Name = "dgvFieldMapping";
        this.dgvFieldMapping.RowHeadersVisible = false;
        this.dgvFieldMapping.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
        this.dgvFieldMapping.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
        // 
        // columnFOGFields
        // 
        this.columnFOGFields.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        resources.ApplyResources(this.columnFOGFields, "columnFOGFields");
        this.columnFOGFields.Name = "columnFOGFields";
        this.columnFOGFields.ReadOnly = true;
        this.columnFOGFields.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
        // 
        // columnExternalFields
        // 
        this.columnExternalFields.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        resources.ApplyResources(this.columnExternalFields, "columnExternalFields");
        this.columnExternalFields.Name = "columnExternalFields";
        // 
        // btnCancel
        // 
        resources.ApplyResources(this.btnCancel, "btnCancel");
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        // 
        // btnOK
        // 
        resources.ApplyResources(this.btnOK, "btnOK");
        this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btnOK.Name = "btnOK";
        this.btnOK.UseVisualStyleBackColor = true;
        this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
        // 
        // btnHelp
        // 
        resources.ApplyResources(this.btnHelp, "btnHelp");
        this.btnHelp.Name = "btnHelp";
        this.btnHelp.UseVisualStyleBackColor = true;
        this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
        // 
        // FOGImportWizardFieldMappingDialog
        // 
        this.AcceptButton = this.btnOK;
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btnCancel;
        this.Controls.Add(this.btnHelp);
        this.Controls.Add(this.dgvFieldMapping);
        this.Controls.Add(this.btnOK);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.grbExternalFeatureClassInfo);
        this.Name = "FOGImportWizardFieldMappingDialog";
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
        this.grbExternalFeatureClassInfo.ResumeLayout(false);
        this.grbExternalFeatureClassInfo.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.dgvFieldMapping)).EndInit();
        this.ResumeLayout(false);

    }

    /// <summary>
    /// Explicit interface implementation, so callers that hold the interface open the dialog
    /// modally through the base form's ShowDialog.
    /// </summary>
    DialogResult IDataTransferWizardFieldmappingDialog.ShowDialog(IWin32Window owner) 
    {
      return base.ShowDialog(owner);
    }

    private GroupBox grbExternalFeatureClassInfo;
    private TextBox txtFeatureClassShapeType;
    private TextBox txtFeatureClassShapeFieldName;
    private TextBox txtFeatureClassOIDFieldName;
    private Label lblShapeType;
    private TextBox txtFeatureClassName;
    private Label lblShapeFieldName;
    private Label lblObjectIDFieldName;
    private Label lblName;
    private Button btnCancel;
    private Button btnOK;
    private DataGridView dgvFieldMapping;
    private DataGridViewTextBoxColumn columnFOGFields;
    private DataGridViewComboBoxColumn columnExternalFields;
    private TextBox txtSpatialReference;
    private Label lblSpatialReference;
    private Button btnHelp;
    #endregion
  }
}
