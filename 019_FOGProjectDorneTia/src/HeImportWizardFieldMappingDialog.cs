/*
 * Lets the user match each visible, editable, non-geometry field of a FOG element to an editable
 * non-geometry field of an external ESRI table, or give a fixed value for FOG fields that have a
 * special-field definition. On load the dialog shows a description of the external dataset and
 * builds one grid row per FOG field. The first cell of a row holds the FOG field info; the second
 * holds either a drop-down of external fields or an editor for the special value. Parsing and
 * click handlers keep edits within the allowed values. Closing with OK reads the rows back into
 * AssociatedFields, DefaultValues, MatchCount and the required-fields flag, and the close is
 * refused while a required field has no value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

using FOG.Common;
using FOG.Interfaces;
using FOG.Common.Properties;

namespace FOG.Project.DorneTia
    {
    internal partial class HeImportWizardFieldMappingDialog : StandardApplicationDialog, IDataTransferWizardFieldmappingDialog
        {
        /// <summary>
        /// Source of the FOG fields, and the table whose fields are offered. Both are cleared in
        /// OnFormClosed, after which FillDataGrid returns at once.
        /// </summary>
        private IFogElement m_fogElement;
        private ITable      m_externalTable;
        /// <summary>
        /// Special-field definitions keyed by a FOG field's internal name; may be null, in which
        /// case every row gets an external-field drop-down.
        /// </summary>
        private IDictionary< string, SpecialFieldValueBase > m_specialFields;
        /// <summary>
        /// Maps a FOG field name to an external field name, ignoring case. The update pass clears
        /// it and rebuilds it from the grid.
        /// </summary>
        private IDictionary< string, string > m_associatedFields;

        /// <summary>
        /// Value shown in the second column, used both for drop-down items and for text cells.
        /// ToString gives the text that is displayed and that CellParsing matches typed text
        /// against.
        /// </summary>
        private sealed class WizardExternalCellValue : IDisplayedValue
            {
            /// <summary>
            /// Shared "nothing chosen" item with a null Value. The class does not override Equals,
            /// so CellParsing recognises it by reference only. Its text is read from the resources
            /// when the type is first used.
            /// </summary>
            public static readonly WizardExternalCellValue Unspecified = new WizardExternalCellValue( null );

            private static string UNSPECIFIED_CELL_VALUE
                { get { return Resources.UNSPECIFIED_BRACED; } }

            /// <summary>
            /// An IDisplayedValue is unwrapped so the cell keeps its inner value and its own
            /// display text; any other object is stored as is.
            /// </summary>
            public WizardExternalCellValue( object value )
                {
                var displayedValue = value as IDisplayedValue;
                if( displayedValue != null )
                    SetProperties( displayedValue.Value, displayedValue.DisplayValue );
                else
                    SetProperties( value, null );
                }

            public object Value
                { get; private set; }

            public string DisplayValue
                { get; private set; }

            private void SetProperties( object value, string displayValue )
                {
                Value = value;
                // An explicit display text wins; otherwise the value's own text is used, e.g. 5
                // shows "5" and null shows the unspecified text.
                DisplayValue = ( displayValue == null ) ? ( ( value == null ) ? UNSPECIFIED_CELL_VALUE : value.ToString() ) : displayValue;
                }

            public override string ToString()
                {
                return DisplayValue;
                }
            }

        /// <summary>
        /// Describes a field on either side of the mapping. External fields are built with
        /// IsRequired false and no special field; FOG fields carry both.
        /// </summary>
        private sealed class WizardFieldInfo : IEquatable< WizardFieldInfo >
            {
            public readonly string FieldName;
            public readonly string FieldAlias;
            public readonly bool IsRequired;
            private static string UNSPECIFIED_FIELD_NAME
                { get { return Resources.UNSPECIFIED_BRACED; } }

            public readonly SpecialFieldValueBase SpecialField;

            public WizardFieldInfo( string fieldName, string fieldAlias, bool isRequired, SpecialFieldValueBase specialField )
                {
                FieldName    = fieldName;
                FieldAlias   = fieldAlias;
                IsRequired   = isRequired;
                SpecialField = specialField;
                }

            /// <summary>
            /// Equality compares IsRequired, name and alias and ignores SpecialField.
            /// SelectExternalItem relies on it through object.Equals to find the stored external
            /// field among the drop-down items.
            /// </summary>
            public override bool Equals( object obj )
                {
                if( obj != null )
                    {
                    if( object.ReferenceEquals( this, obj ) )
                        return true;
                    var typedObj = obj as WizardFieldInfo;
                    if( typedObj != null )
                        return Equals( typedObj );
                    }
                return false;
                }

            public bool Equals( WizardFieldInfo other )
                {
                if( other == null )
                    return false;
                return ( IsRequired == other.IsRequired ) &&
                    string.Equals( FieldName, other.FieldName, StringComparison.CurrentCultureIgnoreCase ) &&
                    string.Equals( FieldAlias, other.FieldAlias, StringComparison.CurrentCultureIgnoreCase );
                }

            public override int GetHashCode()
                {
                // Names are upper-cased before hashing so that values equal under the
                // case-insensitive Equals tend to hash alike.
                return IsRequired.GetHashCode() ^ FieldName.ToUpperInvariant().GetHashCode() ^ FieldAlias.ToUpperInvariant().GetHashCode();
                }

            public override string ToString()
                {
                // A required field gets a star prefix, e.g. alias "Road Name", name "RD_NAME" and
                // required give "*Road Name (RD_NAME)". Empty name and alias give the unspecified
                // text.
                return ( string.IsNullOrEmpty( FieldName ) && string.IsNullOrEmpty( FieldAlias ) ) ? UNSPECIFIED_FIELD_NAME : string.Format( ( IsRequired ? "*" : string.Empty ) + "{0} ({1})", FieldAlias, FieldName );
                }
            }

        /// <summary>
        /// Live dictionary: callers reading it see it cleared and refilled by each update pass and
        /// by closing.
        /// </summary>
        public IDictionary< string, string > AssociatedFields
            {
            get
                { return m_associatedFields; }
            set
                {
                // The set copies into the existing dictionary, so the case-insensitive comparer is
                // kept. A null or empty value just clears it, and duplicate keys in the source
                // throw from Add.
                m_associatedFields.Clear();
                if( ( value != null ) && ( value.Count > 0 ) )
                    {
                    foreach( var keyValuePair in value )
                        m_associatedFields.Add( keyValuePair );
                    }
                }
            }

        /// <summary>
        /// Starts as the caller's dictionary and supplies initial values for special-field cells.
        /// The update pass writes chosen special values into it, and closing first replaces it with
        /// a new empty dictionary.
        /// </summary>
        public IDictionary< string, object > DefaultValues
            { get; private set; }

        /// <summary>
        /// Raw count of filled rows after an update pass. After an OK close it is a whole
        /// percentage of the visible rows; after any other close it is 0.
        /// </summary>
        public int MatchCount
            { get; private set; }

        public bool AreRequiredFieldsAssociated
            { get; set; }

        /// <summary>
        /// Only stores its arguments and wires events. The grid is built later in OnLoad, so the
        /// stored references must stay valid until the dialog is shown.
        /// </summary>
        public HeImportWizardFieldMappingDialog( IFogElement fogElement, ITable extTable, IDictionary< string, SpecialFieldValueBase > specialFields, IDictionary< string, object > defaultValues ) : base()
            {
            InitializeComponent();

            m_fogElement        = fogElement;
            m_externalTable     = extTable;
            // Case-insensitive so that lookups by FOG field name in FillDataGrid match regardless
            // of case.
            m_associatedFields = new Dictionary< string, string >( StringComparer.CurrentCultureIgnoreCase );
            m_specialFields     = specialFields;
            DefaultValues       = defaultValues;

            dgvFieldMapping.CellParsing      += dgvFieldMapping_CellParsing;
            dgvFieldMapping.CellMouseClick += dgvFieldMapping_CellMouseClick;

            DialogHelpCode = FogHelpCodes.HE_Transfer_Field_Mapping;
            }

        /// <summary>
        /// Exposes the modal form through the wizard interface.
        /// </summary>
        DialogResult IDataTransferWizardFieldmappingDialog.ShowDialog( IWin32Window owner )
            {
            return ShowDialog( owner );
            }

        #region Form events
        /// <summary>
        /// The description is filled only when a table was given. The grid is then built and
        /// focused so keyboard input goes straight to it.
        /// </summary>
        protected override void OnLoad( EventArgs e )
            {
            base.OnLoad( e );
            if( m_externalTable != null )
                SetMappedDatasetDescription();

            FillDataGrid();
            dgvFieldMapping.Select();
            dgvFieldMapping.Focus();
            }

        private void SetMappedDatasetDescription()
            {
            // For a feature class this text is kept. The table branch below overwrites it with the
            // no-ObjectID text.
            txtFeatureClassOIDFieldName.Text = ( m_externalTable.HasOID ? m_externalTable.OIDFieldName : Resources.NO_OBJECTID_FIELD_BRACED );
            if( m_externalTable is IFeatureClass )
                {
                txtFeatureClassName.Text         = ( ( IFeatureClass )m_externalTable ).AliasName;
                txtFeatureClassShapeFieldName.Text = ( ( IFeatureClass )m_externalTable ).ShapeFieldName;
                // The enum name loses its prefix, e.g. esriGeometryPolygon becomes "Polygon".
                txtFeatureClassShapeType.Text      = ( ( IFeatureClass )m_externalTable ).ShapeType.ToString().Remove( 0, "esriGeometry".Length );
                ISpatialReference spatialReference = GdbUtils.GetSpatialReference( ( IFeatureClass )m_externalTable );
                txtSpatialReference.Text           = ( spatialReference == null ) ? Resources.NOT_AVAILABLE_BRACED : spatialReference.Name;
                }
            else
                {
                // For a table that is not a feature class only the name is real; every other box
                // gets a placeholder text.
                txtFeatureClassName.Text = ( ( IDataset )m_externalTable ).Name;
                txtFeatureClassOIDFieldName.Text = Resources.NO_OBJECTID_FIELD_BRACED;
                txtFeatureClassShapeFieldName.Text = Resources.NOT_AVAILABLE;
                txtFeatureClassShapeType.Text = Resources.NOT_AVAILABLE_BRACED;
                txtSpatialReference.Text = Resources.NOT_AVAILABLE_BRACED;
                }
            }

        /// <summary>
        /// Rebuilds the outputs from the rows as they stand. It resets the count and the
        /// associations, and assumes required fields are covered until a row shows otherwise.
        /// DefaultValues is not reset here and only gains entries.
        /// </summary>
        private void UpdateMatchCountAndRequiredFieldsAssociatedInternal()
            {
            MatchCount = 0;
            m_associatedFields.Clear();
            AreRequiredFieldsAssociated = true;

            for( int i = 0, count = dgvFieldMapping.Rows.Count; i < count; ++i )
                {
                var    row      = dgvFieldMapping.Rows[ i ];
                // Set by CreateTextCell, so the first column always holds a WizardFieldInfo.
                var fogInfo  = ( WizardFieldInfo )row.Cells[ columnFOGFields.Index ].Value;
                if ( !string.IsNullOrEmpty( fogInfo.FieldName ) )
                    {
                    var extCell  = ( WizardExternalCellValue )row.Cells[ columnExternalFields.Index ].Value;
                    // A null Value means the unspecified item or an empty special value was
                    // chosen, so nothing is recorded for the row.
                    if ( ( extCell.Value != null ) && !extCell.Value.Equals( WizardExternalCellValue.Unspecified ) )
                        {
                        // A WizardFieldInfo means an external field was picked; any other value
                        // came from a special-field editor.
                        var extInfo = extCell.Value as WizardFieldInfo;
                        if ( extInfo != null )
                            {
                            // The association is written before the name check, so an empty
                            // external name is still recorded but neither counted nor accepted for
                            // a required field.
                            m_associatedFields[ fogInfo.FieldName ] = extInfo.FieldName;
                            if ( !string.IsNullOrEmpty( extInfo.FieldName ) )
                                MatchCount++;
                            else
                            if (fogInfo.IsRequired || ((fogInfo.SpecialField != null) && (fogInfo.SpecialField.FieldOptions & SpecialFieldOptions.Required) == SpecialFieldOptions.Required))
                                AreRequiredFieldsAssociated = false;
                            }
                        else
                        if (( ( SpecialFieldValueBase )row.Cells[ columnExternalFields.Index ].Tag ).FieldType != SpecialFieldValueType.Required)
                            {
                            // Only reached for special-field cells, whose Tag FillDataGrid set to
                            // the SpecialFieldValueBase. Values of the Required type are neither
                            // stored nor counted.
                            DefaultValues[ fogInfo.FieldName ] = extCell.Value;
                            MatchCount++;
                            }
                        }
                    else 
                    if (fogInfo.IsRequired || ((fogInfo.SpecialField != null) && (fogInfo.SpecialField.FieldOptions & SpecialFieldOptions.Required) == SpecialFieldOptions.Required))
                        AreRequiredFieldsAssociated = false;
                    }
                }
            }

        /// <summary>
        /// FillDataGrid must run first because it reads the current associations and defaults to
        /// preselect cells, and the internal pass then clears and rebuilds them from the new rows.
        /// </summary>
        public void UpdateMatchCountAndRequiredFieldsAssociated()
            {
            FillDataGrid();
            UpdateMatchCountAndRequiredFieldsAssociatedInternal();
            }

        /// <summary>
        /// Outputs are always reset, so a cancelled dialog returns no associations, empty defaults
        /// and a count of 0.
        /// </summary>
        protected override void OnFormClosing( FormClosingEventArgs e )
            {
            base.OnFormClosing( e );

            MatchCount                  = 0;
            m_associatedFields.Clear();
            AreRequiredFieldsAssociated = true;
            // A fresh dictionary keeps the update pass from writing into the caller's original
            // defaults.
            DefaultValues = new Dictionary< string, object >();

            if( DialogResult == DialogResult.OK )
                {
                UpdateMatchCountAndRequiredFieldsAssociatedInternal();
                var visibleRowCount = dgvFieldMapping.Rows.GetRowCount( DataGridViewElementStates.Visible );
                // Integer percentage of visible rows, e.g. 3 matches over 8 rows give 300 / 8 =
                // 37. With no visible rows it is 0.
                MatchCount = ( visibleRowCount > 0 ) ? 100 * MatchCount / visibleRowCount : 0;

                if( !AreRequiredFieldsAssociated )
                    {
                    CommonUtils.ShowWarningMessage( this, Resources.NOT_ALL_REQUIRED_FIELDS_ARE_ASSOCIATED );
                    // Cancelling the close keeps the dialog open. The next OK recomputes
                    // everything from the grid.
                    e.Cancel = true;
                    }
                }
            }

        /// <summary>
        /// Dropping the references makes any later FillDataGrid return without touching the rows.
        /// </summary>
        protected override void OnFormClosed( FormClosedEventArgs e )
            {
            base.OnFormClosed( e );

            m_fogElement       = null;
            m_externalTable    = null;
            }
        #endregion

        #region Handle OK and Cancel button event
        /// <summary>
        /// Closing runs OnFormClosing, which may veto the close when required fields are missing.
        /// </summary>
        private void btnOK_Click( object sender, EventArgs e )
            {
            DialogResult = DialogResult.OK;
            Close();
            }

        private void btnCancel_Click( object sender, EventArgs e )
            {
            DialogResult = DialogResult.Cancel;
            Close();
            }

        private void btnHelp_Click(object sender, EventArgs e)
            {
            ShowHelp();
            }
        #endregion

        #region DataGridView events
		/// <summary>
		/// Turns text typed into the second column into a WizardExternalCellValue before the grid
		/// stores it. An invalid or empty entry for a required field is reverted to the cell's
		/// current value with a warning.
		/// </summary>
		private void dgvFieldMapping_CellParsing( object sender, DataGridViewCellParsingEventArgs e )
            {
            var strValue = e.Value as string;
            if( ( strValue != null ) && ( e.ColumnIndex == columnExternalFields.Index ) )
                {
                // The first column's Tag holds the same WizardFieldInfo as its Value.
                var       fieldInfo = ( WizardFieldInfo )dgvFieldMapping.Rows[ e.RowIndex ].Cells[ columnFOGFields.Index ].Tag;
                var currentCell = dgvFieldMapping.Rows[ e.RowIndex ].Cells[ e.ColumnIndex ];
                if( currentCell is DataGridViewComboBoxCell )
                    {
                    // Drop-down text is matched to an item by its displayed text, ignoring case.
                    // With no match e.Value stays a string.
                    foreach( WizardExternalCellValue item in ( ( DataGridViewComboBoxCell )currentCell ).Items )
                        {
                        if( string.Compare( item.ToString(), strValue, StringComparison.CurrentCultureIgnoreCase ) == 0 )
                            {
                            e.Value = item;
                            break;
                            }
                        }
                    }
                else
                    {
                    // Text cells are always special-field cells, whose Tag holds the definition
                    // used to convert and check the input.
                    var   specialField = ( SpecialFieldValueBase )currentCell.Tag;
                    object            newValue;
                    if( specialField.TryConvert( strValue, out newValue ) && specialField.ValidateValue( newValue ) )
                        e.Value = new WizardExternalCellValue( newValue );
                    else
                        {
                        CommonUtils.ShowWarningMessage( this, Resources.ERROR_INPUT_VALUE_IS_NOT_CORRECT );
                        e.Value = currentCell.Value;
                        }
                    }

                // A required row may not end up with the unspecified item or an unmatched string.
                if( fieldInfo.IsRequired || ( ( fieldInfo.SpecialField != null ) && ( fieldInfo.SpecialField.FieldOptions & SpecialFieldOptions.Required ) == SpecialFieldOptions.Required ) )
                    {
                    if( !( e.Value is WizardExternalCellValue ) || e.Value.Equals( WizardExternalCellValue.Unspecified ) )
                        {
                        CommonUtils.ShowWarningMessage( this, Resources.ALL_REQUIRED_FIELDS_MUST_BE_SPECIFIED );
                        e.Value = currentCell.Value;
                        }
                    }
                // Tells the grid to keep e.Value as given instead of applying its own parsing.
                e.ParsingApplied = true;
                }
            }

		/// <summary>
		/// Opens a drop-down on a single click. The columns hide the arrow until the cell is being
		/// edited, so editing has to start before DroppedDown can be set.
		/// </summary>
		private void dgvFieldMapping_CellMouseClick( object sender, DataGridViewCellMouseEventArgs e )
            {
            // Header clicks report index -1 and are ignored.
            if( ( e.ColumnIndex > -1 ) && ( e.RowIndex > -1 ) )
                {
                var cell = dgvFieldMapping[ e.ColumnIndex, e.RowIndex ] as DataGridViewComboBoxCell;
                if( cell != null )
                    {
                    // we need Begin editing control if active, so dropdown arrow appeared
                    if( dgvFieldMapping.BeginEdit( false ) )
                        {
                        var comboBox = dgvFieldMapping.EditingControl as ComboBox;
                        if( comboBox != null )
                            comboBox.DroppedDown = true;
                        }
                    }
                }
            }
        #endregion

        #region Private methods

        /// <summary>
        /// Rebuilds every row from the FOG fields; needs both the element and the table.
        /// </summary>
        private void FillDataGrid()
            {
            if( ( m_fogElement == null ) || ( m_externalTable == null ) )
                return;

            //fill grid
            var fogFields = GetFogFields();
            var externalFields = GetExternalFields();

            ( ( ISupportInitialize )dgvFieldMapping ).BeginInit();
            dgvFieldMapping.Rows.Clear();
            foreach( var fogFieldPair in fogFields )
                {
                var    isReadonly     = false;
                var    specialField   = fogFieldPair.Value.SpecialField;
                DataGridViewCell cell;
                // Special fields of the Hidden type are mapped like ordinary fields to an external
                // field.
                if( ( specialField != null ) && ( specialField.FieldType != SpecialFieldValueType.Hidden ) )
                    {
                    // Link fields get no row at all.
                    if( specialField.FieldType == SpecialFieldValueType.Link )
                        continue;

                    object defaultValue;
                    // A caller default is used only if present, convertible and valid; otherwise
                    // the definition's own default applies.
                    if( DefaultValues == null || !DefaultValues.TryGetValue( fogFieldPair.Value.FieldName, out defaultValue ) || !specialField.TryConvert( defaultValue, out defaultValue ) || !specialField.ValidateValue( defaultValue ) )
                        defaultValue = specialField.DefaultValue;

                    if( specialField.FieldType == SpecialFieldValueType.List )
                        {
                        var comboBoxCell = CreateComboBox( ( ( IDefaultList )specialField ).List.Cast< object >().Select( value => new WizardExternalCellValue( value ) ) );
                        // The default is cast to IDisplayedValue and the item with the same inner
                        // value is selected; without one the unspecified item is chosen.
                        SelectExternalItem( comboBoxCell, ( ( IDisplayedValue )defaultValue ).Value );
                        cell = comboBoxCell;
                        }
                    else
                        {
                        var textCell = new DataGridViewTextBoxCell();
                        textCell.Value = new WizardExternalCellValue( defaultValue );
                        // Value and Required special fields are shown but cannot be edited.
                        isReadonly = ( specialField.FieldType == SpecialFieldValueType.Value )
                                         || ( specialField.FieldType == SpecialFieldValueType.Required )
                                         ;
                        cell = textCell;
                        }
                    // The definition travels in the Tag so that CellParsing and the update pass
                    // can read it.
                    cell.Tag = specialField;
                    }
                else
                    {
                    // The items are sorted by external field name, and a previous association
                    // preselects its field when the table still has it.
                    var  externalCell = CreateComboBox( externalFields.Values.Select( fieldInfo => new WizardExternalCellValue( fieldInfo ) ) );
                    string          externalFieldName;
                    if( m_associatedFields.TryGetValue( fogFieldPair.Value.FieldName, out externalFieldName ) && !string.IsNullOrEmpty( externalFieldName ) )
                        {
                        WizardFieldInfo externalInfo;
                        if( externalFields.TryGetValue( externalFieldName, out externalInfo ) )
                            SelectExternalItem( externalCell, externalInfo );
                        }
                    cell = externalCell;
                    }

                // Cells left without a value show the unspecified item, which the update pass
                // treats as nothing chosen.
                if( cell.Value == null )
                    cell.Value = WizardExternalCellValue.Unspecified;
                var    row = new DataGridViewRow();
                // The two cells go into the FOG and external columns in that order.
                row.Cells.AddRange( CreateTextCell( fogFieldPair.Value ), cell );
                dgvFieldMapping.Rows.Add( row );
                cell.ReadOnly = isReadonly;
                }
            ( ( ISupportInitialize )dgvFieldMapping ).EndInit();
            }

        /// <summary>
        /// The cell holds the field info as both Value and Tag. Required fields, by flag or by
        /// special-field option, are drawn in red.
        /// </summary>
        private static DataGridViewTextBoxCell CreateTextCell( WizardFieldInfo fieldInfo )
            {
            var textCell = new DataGridViewTextBoxCell();
            textCell.Value = fieldInfo;
            textCell.Tag   = fieldInfo;
            if( textCell.Style != null )
                if( fieldInfo.IsRequired || ( ( fieldInfo.SpecialField != null ) && ( ( fieldInfo.SpecialField.FieldOptions & SpecialFieldOptions.Required ) == SpecialFieldOptions.Required ) ) )
                    textCell.Style.ForeColor = Color.Red;

            return textCell;
            }

        /// <summary>
        /// Builds a drop-down cell whose first item is always the unspecified entry, sized to the
        /// widest item text.
        /// </summary>
        private DataGridViewComboBoxCell CreateComboBox( IEnumerable< WizardExternalCellValue > values )
            {
            var   cell = new DataGridViewComboBoxCell();
            cell.DisplayStyleForCurrentCellOnly = true;
            cell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            cell.Items.Add( WizardExternalCellValue.Unspecified );
            cell.Items.AddRange( values.ToArray() );

            int          maxDropDownWidth = 1;
            // A new cell's style has no font of its own: it is measured in the default font, as .NET's
            // TextRenderer does for a null font (Mono's throws).
            foreach( var item in cell.Items )
                {
                maxDropDownWidth = Math.Max( TextRenderer.MeasureText( item.ToString(), cell.Style.Font ?? Control.DefaultFont ).Width, maxDropDownWidth );
                }

            const int DROP_DOWN_ITEMS_COUNT = 20;
            // The visible item count grows to at most 20, e.g. 12 items over a limit of 8 raise it
            // to 12, while 30 items raise it to 20 and add the scroll bar width.
            if( cell.Items.Count > cell.MaxDropDownItems )
                cell.MaxDropDownItems = ( cell.Items.Count > DROP_DOWN_ITEMS_COUNT ) ? DROP_DOWN_ITEMS_COUNT : cell.Items.Count;

            if( cell.Items.Count > cell.MaxDropDownItems )
                maxDropDownWidth += SystemInformation.VerticalScrollBarWidth;

            // The width only ever grows.
            if( maxDropDownWidth > cell.DropDownWidth )
                cell.DropDownWidth = maxDropDownWidth;

            return cell;
            }

        /// <summary>
        /// Picks the item whose inner value equals the given object. A null object matches the
        /// unspecified item, and with no match the cell falls back to it.
        /// </summary>
        private WizardExternalCellValue SelectExternalItem( DataGridViewComboBoxCell cell, object selectedObject )
            {
            foreach( WizardExternalCellValue item in cell.Items )
                if( object.Equals( item.Value, selectedObject ) )
                    {
                    cell.Value = item;
                    return item;
                    }
            cell.Value = WizardExternalCellValue.Unspecified;
            return WizardExternalCellValue.Unspecified;
            }

        /// <summary>
        /// Collects editable non-geometry fields keyed by name, ignoring case; duplicate names keep
        /// the last field.
        /// </summary>
        private SortedDictionary< string, WizardFieldInfo > GetExternalFields()
            {
            var externalFields = new SortedDictionary< string, WizardFieldInfo >( StringComparer.CurrentCultureIgnoreCase );
            var fields         = m_externalTable.Fields;
            for( int i = 0, count = fields.FieldCount; i < count; ++i )
                {
                var field = fields.Field[ i ];
                if( field.Editable && ( field.Type != esriFieldType.esriFieldTypeGeometry ) )
                    externalFields[ field.Name ] = new WizardFieldInfo( field.Name, field.AliasName, false, null );

                // Each COM field and the field collection are released once read.
                CommonUtils.ReleaseComObject( field );
                field = null;
                }
            CommonUtils.ReleaseComObject( fields );
            fields = null;

            return externalFields;
            }

        /// <summary>
        /// Keyed by internal name, while each WizardFieldInfo carries the ESRI field name used
        /// elsewhere as the association and default key.
        /// </summary>
        private Dictionary< string, WizardFieldInfo > GetFogFields()
            {
            var fogFields = new Dictionary< string, WizardFieldInfo >( StringComparer.CurrentCultureIgnoreCase );
            foreach( IFogField fogField in m_fogElement.Fields )
                if( !fogField.IsInvisible )
                    {
                    var field = ( ( IDbSetField )fogField ).ESRIField;
                    if( ( field != null ) && field.Editable && ( field.Type != esriFieldType.esriFieldTypeGeometry ) )
                        {
                        SpecialFieldValueBase specialField = null;
                        if( m_specialFields != null )
                            m_specialFields.TryGetValue( ( ( IDbSetField )fogField ).InternalName, out specialField );
                        fogFields[ ( ( IDbSetField )fogField ).InternalName ] = new WizardFieldInfo( field.Name, field.AliasName, fogField.IsRequired, specialField );
                        }
                    }
            return fogFields;
            }
        #endregion
        }
    }
