using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FOG.Project.DorneTia
    {
    internal partial class HeImportWizardFieldMappingDialog
        {
        private IContainer components;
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
        private TextBox txtSpatialReference;
        private Label lblSpatialReference;
        private Button btnHelp;
        private DataGridViewTextBoxColumn columnFOGFields;
        private DataGridViewComboBoxColumn columnExternalFields;

        protected override void Dispose( bool disposing )
            {
            if( disposing && ( components != null ) )
                components.Dispose();
            base.Dispose( disposing );
            }

        #region Windows Form Designer generated code
        private void InitializeComponent()
            {
            ComponentResourceManager resources = new ComponentResourceManager( typeof( HeImportWizardFieldMappingDialog ) );
            DataGridViewCellStyle alternatingRowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
            grbExternalFeatureClassInfo = new GroupBox();
            txtSpatialReference = new TextBox();
            txtFeatureClassShapeType = new TextBox();
            txtFeatureClassShapeFieldName = new TextBox();
            lblSpatialReference = new Label();
            txtFeatureClassOIDFieldName = new TextBox();
            lblShapeType = new Label();
            txtFeatureClassName = new TextBox();
            lblShapeFieldName = new Label();
            lblObjectIDFieldName = new Label();
            lblName = new Label();
            dgvFieldMapping = new DataGridView();
            btnCancel = new Button();
            btnOK = new Button();
            btnHelp = new Button();
            columnFOGFields = new DataGridViewTextBoxColumn();
            columnExternalFields = new DataGridViewComboBoxColumn();
            grbExternalFeatureClassInfo.SuspendLayout();
            ( ( ISupportInitialize )dgvFieldMapping ).BeginInit();
            SuspendLayout();
            // 
            // grbExternalFeatureClassInfo
            // 
            resources.ApplyResources( grbExternalFeatureClassInfo, "grbExternalFeatureClassInfo" );
            grbExternalFeatureClassInfo.Controls.Add( txtSpatialReference );
            grbExternalFeatureClassInfo.Controls.Add( txtFeatureClassShapeType );
            grbExternalFeatureClassInfo.Controls.Add( txtFeatureClassShapeFieldName );
            grbExternalFeatureClassInfo.Controls.Add( lblSpatialReference );
            grbExternalFeatureClassInfo.Controls.Add( txtFeatureClassOIDFieldName );
            grbExternalFeatureClassInfo.Controls.Add( lblShapeType );
            grbExternalFeatureClassInfo.Controls.Add( txtFeatureClassName );
            grbExternalFeatureClassInfo.Controls.Add( lblShapeFieldName );
            grbExternalFeatureClassInfo.Controls.Add( lblObjectIDFieldName );
            grbExternalFeatureClassInfo.Controls.Add( lblName );
            grbExternalFeatureClassInfo.Name = "grbExternalFeatureClassInfo";
            grbExternalFeatureClassInfo.TabStop = false;
            // 
            // txtSpatialReference
            // 
            resources.ApplyResources( txtSpatialReference, "txtSpatialReference" );
            txtSpatialReference.Name = "txtSpatialReference";
            txtSpatialReference.ReadOnly = true;
            // 
            // txtFeatureClassShapeType
            // 
            resources.ApplyResources( txtFeatureClassShapeType, "txtFeatureClassShapeType" );
            txtFeatureClassShapeType.Name = "txtFeatureClassShapeType";
            txtFeatureClassShapeType.ReadOnly = true;
            // 
            // txtFeatureClassShapeFieldName
            // 
            resources.ApplyResources( txtFeatureClassShapeFieldName, "txtFeatureClassShapeFieldName" );
            txtFeatureClassShapeFieldName.Name = "txtFeatureClassShapeFieldName";
            txtFeatureClassShapeFieldName.ReadOnly = true;
            // 
            // lblSpatialReference
            // 
            resources.ApplyResources( lblSpatialReference, "lblSpatialReference" );
            lblSpatialReference.Name = "lblSpatialReference";
            // 
            // txtFeatureClassOIDFieldName
            // 
            resources.ApplyResources( txtFeatureClassOIDFieldName, "txtFeatureClassOIDFieldName" );
            txtFeatureClassOIDFieldName.Name = "txtFeatureClassOIDFieldName";
            txtFeatureClassOIDFieldName.ReadOnly = true;
            // 
            // lblShapeType
            // 
            resources.ApplyResources( lblShapeType, "lblShapeType" );
            lblShapeType.Name = "lblShapeType";
            // 
            // txtFeatureClassName
            // 
            resources.ApplyResources( txtFeatureClassName, "txtFeatureClassName" );
            txtFeatureClassName.Name = "txtFeatureClassName";
            txtFeatureClassName.ReadOnly = true;
            // 
            // lblShapeFieldName
            // 
            resources.ApplyResources( lblShapeFieldName, "lblShapeFieldName" );
            lblShapeFieldName.Name = "lblShapeFieldName";
            // 
            // lblObjectIDFieldName
            // 
            resources.ApplyResources( lblObjectIDFieldName, "lblObjectIDFieldName" );
            lblObjectIDFieldName.Name = "lblObjectIDFieldName";
            // 
            // lblName
            // 
            resources.ApplyResources( lblName, "lblName" );
            lblName.Name = "lblName";
            // 
            // dgvFieldMapping
            // 
            dgvFieldMapping.AllowUserToAddRows = false;
            dgvFieldMapping.AllowUserToDeleteRows = false;
            dgvFieldMapping.AllowUserToResizeRows = false;
            alternatingRowsStyle.BackColor = Color.Linen;
            dgvFieldMapping.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
            resources.ApplyResources( dgvFieldMapping, "dgvFieldMapping" );
            dgvFieldMapping.BorderStyle = BorderStyle.None;
            columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeadersStyle.BackColor = SystemColors.Control;
            columnHeadersStyle.Font = new Font( "Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ( byte )204 );
            columnHeadersStyle.ForeColor = SystemColors.WindowText;
            columnHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = DataGridViewTriState.True;
            dgvFieldMapping.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            dgvFieldMapping.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvFieldMapping.Columns.AddRange( new DataGridViewColumn[] { columnFOGFields, columnExternalFields } );
            dgvFieldMapping.MultiSelect = false;
            dgvFieldMapping.Name = "dgvFieldMapping";
            dgvFieldMapping.RowHeadersVisible = false;
            dgvFieldMapping.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            dgvFieldMapping.SelectionMode = DataGridViewSelectionMode.CellSelect;
            // 
            // btnCancel
            // 
            resources.ApplyResources( btnCancel, "btnCancel" );
            btnCancel.CausesValidation = false;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // btnOK
            // 
            resources.ApplyResources( btnOK, "btnOK" );
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Name = "btnOK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += btnOK_Click;
            // 
            // btnHelp
            // 
            resources.ApplyResources( btnHelp, "btnHelp" );
            btnHelp.Name = "btnHelp";
            btnHelp.UseVisualStyleBackColor = true;
            btnHelp.Click += btnHelp_Click;
            // 
            // columnFOGFields
            // 
            columnFOGFields.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources( columnFOGFields, "columnFOGFields" );
            columnFOGFields.Name = "columnFOGFields";
            columnFOGFields.ReadOnly = true;
            columnFOGFields.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // columnExternalFields
            // 
            columnExternalFields.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            columnExternalFields.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            columnExternalFields.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources( columnExternalFields, "columnExternalFields" );
            columnExternalFields.MaxDropDownItems = 16;
            columnExternalFields.Name = "columnExternalFields";
            // 
            // HeImportWizardFieldMappingDialog
            // 
            AcceptButton = btnOK;
            AutoScaleMode = AutoScaleMode.Inherit;
            CancelButton = btnCancel;
            resources.ApplyResources( this, "$this" );
            Controls.Add( btnHelp );
            Controls.Add( dgvFieldMapping );
            Controls.Add( btnOK );
            Controls.Add( btnCancel );
            Controls.Add( grbExternalFeatureClassInfo );
            Name = "FOGHEImportWizardFieldMappingDialog";
            SizeGripStyle = SizeGripStyle.Show;
            grbExternalFeatureClassInfo.ResumeLayout( false );
            grbExternalFeatureClassInfo.PerformLayout();
            ( ( ISupportInitialize )dgvFieldMapping ).EndInit();
            ResumeLayout( false );
            }
        #endregion
        }
    }
