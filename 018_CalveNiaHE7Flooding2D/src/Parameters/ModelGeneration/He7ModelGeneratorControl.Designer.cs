namespace CalveNia.HE7Flooding2D.Parameters.ModelGeneration
{
    internal partial class He7ModelGeneratorControl
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(He7ModelGeneratorControl));
            this.lbItems = new System.Windows.Forms.ListBox();
            this.pnlListToolbar = new System.Windows.Forms.Panel();
            this.btnCopy = new System.Windows.Forms.Button();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.btnRename = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.numInterpolationSpacing = new FOG.Common.FogNumericControl(this.components);
            this.numGeneralizationDistanceCurbs = new FOG.Common.FogNumericControl(this.components);
            this.numGeneralizationDistance = new FOG.Common.FogNumericControl(this.components);
            this.numSuperbinSpacing = new FOG.Common.FogNumericControl(this.components);
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.labelResolution = new System.Windows.Forms.Label();
            this.numTargetTriangleArea = new FOG.Common.FogNumericControl(this.components);
            this.label14 = new System.Windows.Forms.Label();
            this.numSinkSmoothDepth = new FOG.Common.FogNumericControl(this.components);
            this.numDeletePeaksValue = new FOG.Common.FogNumericControl(this.components);
            this.numCurbUncertainty = new FOG.Common.FogNumericControl(this.components);
            this.numSmoothingStretch = new FOG.Common.FogNumericControl(this.components);
            this.numSmoothingLength = new FOG.Common.FogNumericControl(this.components);
            this.labelSinkSmoothDepth = new System.Windows.Forms.Label();
            this.labelDeletePeaksValue = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.buttonGenerateModel = new System.Windows.Forms.Button();
            this.groupBoxGeneral = new System.Windows.Forms.GroupBox();
            this.cmbModelDefinition = new CalveNia.HE7Flooding2D.CommonControls.Fog2DItemSelectionContol();
            this.btnBrowseElevation = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.textBoxElevationDataDirectory = new System.Windows.Forms.TextBox();
            this.textBoxName = new FOG.Common.FOGTextControl(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxModelOutputName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPreprocessing = new System.Windows.Forms.TabPage();
            this.tabTriangulation = new System.Windows.Forms.TabPage();
            this.tabPostprocessing = new System.Windows.Forms.TabPage();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnlListToolbar.SuspendLayout();
            this.groupBoxGeneral.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPreprocessing.SuspendLayout();
            this.tabTriangulation.SuspendLayout();
            this.tabPostprocessing.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbItems
            // 
            resources.ApplyResources(this.lbItems, "lbItems");
            this.lbItems.FormattingEnabled = true;
            this.lbItems.Name = "lbItems";
            this.lbItems.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbItems.Sorted = true;
            // 
            // pnlListToolbar
            // 
            resources.ApplyResources(this.pnlListToolbar, "pnlListToolbar");
            this.pnlListToolbar.Controls.Add(this.btnCopy);
            this.pnlListToolbar.Controls.Add(this.btnRename);
            this.pnlListToolbar.Controls.Add(this.btnDelete);
            this.pnlListToolbar.Controls.Add(this.btnAdd);
            this.pnlListToolbar.Name = "pnlListToolbar";
            // 
            // btnCopy
            // 
            resources.ApplyResources(this.btnCopy, "btnCopy");
            this.btnCopy.ImageList = this.imageList;
            this.btnCopy.Name = "btnCopy";
            this.toolTip.SetToolTip(this.btnCopy, resources.GetString("btnCopy.ToolTip"));
            this.btnCopy.UseVisualStyleBackColor = true;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.FromArgb(212, 208, 200);
            this.imageList.Images.SetKeyName(0, "add.bmp");
            this.imageList.Images.SetKeyName(1, "delete.bmp");
            this.imageList.Images.SetKeyName(2, "movedown.bmp");
            this.imageList.Images.SetKeyName(3, "moveup.bmp");
            this.imageList.Images.SetKeyName(4, "select.bmp");
            this.imageList.Images.SetKeyName(5, "unselect.bmp");
            this.imageList.Images.SetKeyName(6, "Rename.bmp");
            this.imageList.Images.SetKeyName(7, "FindOnMap.bmp");
            this.imageList.Images.SetKeyName(8, "SelectOnMap.bmp");
            this.imageList.Images.SetKeyName(9, "copy.png");
            // 
            // btnRename
            // 
            resources.ApplyResources(this.btnRename, "btnRename");
            this.btnRename.ImageList = this.imageList;
            this.btnRename.Name = "btnRename";
            this.toolTip.SetToolTip(this.btnRename, resources.GetString("btnRename.ToolTip"));
            this.btnRename.UseVisualStyleBackColor = true;
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.ImageList = this.imageList;
            this.btnDelete.Name = "btnDelete";
            this.toolTip.SetToolTip(this.btnDelete, resources.GetString("btnDelete.ToolTip"));
            this.btnDelete.UseVisualStyleBackColor = true;
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.ImageList = this.imageList;
            this.btnAdd.Name = "btnAdd";
            this.toolTip.SetToolTip(this.btnAdd, resources.GetString("btnAdd.ToolTip"));
            this.btnAdd.UseVisualStyleBackColor = true;
            // 
            // numInterpolationSpacing
            // 
            resources.ApplyResources(this.numInterpolationSpacing, "numInterpolationSpacing");
            this.numInterpolationSpacing.Max = double.MaxValue;
            this.numInterpolationSpacing.Min = double.MinValue;
            this.numInterpolationSpacing.Name = "numInterpolationSpacing";
            this.numInterpolationSpacing.Precision = -1;
            this.numInterpolationSpacing.Value = null;
            // 
            // numGeneralizationDistanceCurbs
            // 
            resources.ApplyResources(this.numGeneralizationDistanceCurbs, "numGeneralizationDistanceCurbs");
            this.numGeneralizationDistanceCurbs.Max = double.MaxValue;
            this.numGeneralizationDistanceCurbs.Min = double.MinValue;
            this.numGeneralizationDistanceCurbs.Name = "numGeneralizationDistanceCurbs";
            this.numGeneralizationDistanceCurbs.Precision = -1;
            this.numGeneralizationDistanceCurbs.Value = null;
            // 
            // numGeneralizationDistance
            // 
            resources.ApplyResources(this.numGeneralizationDistance, "numGeneralizationDistance");
            this.numGeneralizationDistance.Max = double.MaxValue;
            this.numGeneralizationDistance.Min = double.MinValue;
            this.numGeneralizationDistance.Name = "numGeneralizationDistance";
            this.numGeneralizationDistance.Precision = -1;
            this.numGeneralizationDistance.Value = null;
            // 
            // numSuperbinSpacing
            // 
            resources.ApplyResources(this.numSuperbinSpacing, "numSuperbinSpacing");
            this.numSuperbinSpacing.Max = double.MaxValue;
            this.numSuperbinSpacing.Min = double.MinValue;
            this.numSuperbinSpacing.Name = "numSuperbinSpacing";
            this.numSuperbinSpacing.Precision = -1;
            this.numSuperbinSpacing.Value = null;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // labelResolution
            // 
            resources.ApplyResources(this.labelResolution, "labelResolution");
            this.labelResolution.Name = "labelResolution";
            // 
            // numTargetTriangleArea
            // 
            resources.ApplyResources(this.numTargetTriangleArea, "numTargetTriangleArea");
            this.numTargetTriangleArea.Max = double.MaxValue;
            this.numTargetTriangleArea.Min = double.MinValue;
            this.numTargetTriangleArea.Name = "numTargetTriangleArea";
            this.numTargetTriangleArea.Precision = -1;
            this.numTargetTriangleArea.Value = null;
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // numSinkSmoothDepth
            // 
            resources.ApplyResources(this.numSinkSmoothDepth, "numSinkSmoothDepth");
            this.numSinkSmoothDepth.Max = double.MaxValue;
            this.numSinkSmoothDepth.Min = double.MinValue;
            this.numSinkSmoothDepth.Name = "numSinkSmoothDepth";
            this.numSinkSmoothDepth.Precision = -1;
            this.numSinkSmoothDepth.Value = null;
            // 
            // numDeletePeaksValue
            // 
            resources.ApplyResources(this.numDeletePeaksValue, "numDeletePeaksValue");
            this.numDeletePeaksValue.Max = double.MaxValue;
            this.numDeletePeaksValue.Min = double.MinValue;
            this.numDeletePeaksValue.Name = "numDeletePeaksValue";
            this.numDeletePeaksValue.Precision = -1;
            this.numDeletePeaksValue.Value = null;
            // 
            // numCurbUncertainty
            // 
            resources.ApplyResources(this.numCurbUncertainty, "numCurbUncertainty");
            this.numCurbUncertainty.Max = double.MaxValue;
            this.numCurbUncertainty.Min = double.MinValue;
            this.numCurbUncertainty.Name = "numCurbUncertainty";
            this.numCurbUncertainty.Precision = -1;
            this.numCurbUncertainty.Value = null;
            // 
            // numSmoothingStretch
            // 
            resources.ApplyResources(this.numSmoothingStretch, "numSmoothingStretch");
            this.numSmoothingStretch.Max = double.MaxValue;
            this.numSmoothingStretch.Min = double.MinValue;
            this.numSmoothingStretch.Name = "numSmoothingStretch";
            this.numSmoothingStretch.Precision = -1;
            this.numSmoothingStretch.Value = null;
            // 
            // numSmoothingLength
            // 
            resources.ApplyResources(this.numSmoothingLength, "numSmoothingLength");
            this.numSmoothingLength.Max = double.MaxValue;
            this.numSmoothingLength.Min = double.MinValue;
            this.numSmoothingLength.Name = "numSmoothingLength";
            this.numSmoothingLength.Precision = -1;
            this.numSmoothingLength.Value = null;
            // 
            // labelSinkSmoothDepth
            // 
            resources.ApplyResources(this.labelSinkSmoothDepth, "labelSinkSmoothDepth");
            this.labelSinkSmoothDepth.Name = "labelSinkSmoothDepth";
            // 
            // labelDeletePeaksValue
            // 
            resources.ApplyResources(this.labelDeletePeaksValue, "labelDeletePeaksValue");
            this.labelDeletePeaksValue.Name = "labelDeletePeaksValue";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // buttonGenerateModel
            // 
            resources.ApplyResources(this.buttonGenerateModel, "buttonGenerateModel");
            this.buttonGenerateModel.Name = "buttonGenerateModel";
            this.buttonGenerateModel.UseVisualStyleBackColor = true;
            this.buttonGenerateModel.Click += new System.EventHandler(this.buttonGenerateModel_Click);
            // 
            // groupBoxGeneral
            // 
            resources.ApplyResources(this.groupBoxGeneral, "groupBoxGeneral");
            this.groupBoxGeneral.Controls.Add(this.cmbModelDefinition);
            this.groupBoxGeneral.Controls.Add(this.btnBrowseElevation);
            this.groupBoxGeneral.Controls.Add(this.label15);
            this.groupBoxGeneral.Controls.Add(this.textBoxElevationDataDirectory);
            this.groupBoxGeneral.Controls.Add(this.textBoxName);
            this.groupBoxGeneral.Controls.Add(this.label4);
            this.groupBoxGeneral.Controls.Add(this.buttonGenerateModel);
            this.groupBoxGeneral.Controls.Add(this.textBoxModelOutputName);
            this.groupBoxGeneral.Controls.Add(this.label3);
            this.groupBoxGeneral.Controls.Add(this.label2);
            this.groupBoxGeneral.Name = "groupBoxGeneral";
            this.groupBoxGeneral.TabStop = false;
            // 
            // cmbModelDefinition
            // 
            this.cmbModelDefinition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbModelDefinition.FormattingEnabled = true;
            this.cmbModelDefinition.Ids = null;
            resources.ApplyResources(this.cmbModelDefinition, "cmbModelDefinition");
            this.cmbModelDefinition.Name = "cmbModelDefinition";
            this.cmbModelDefinition.NullValue = "<null>";
            this.cmbModelDefinition.Type = CalveNia.HE7Flooding2D.CommonControls.ItemType.ModelDefinitionItem;
            // 
            // btnBrowseElevation
            // 
            resources.ApplyResources(this.btnBrowseElevation, "btnBrowseElevation");
            this.btnBrowseElevation.Name = "btnBrowseElevation";
            this.btnBrowseElevation.UseVisualStyleBackColor = true;
            this.btnBrowseElevation.Click += new System.EventHandler(this.btnBrowseElevation_Click);
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // textBoxElevationDataDirectory
            // 
            resources.ApplyResources(this.textBoxElevationDataDirectory, "textBoxElevationDataDirectory");
            this.textBoxElevationDataDirectory.Name = "textBoxElevationDataDirectory";
            // 
            // textBoxName
            // 
            this.textBoxName.Editable = false;
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.ReadOnly = true;
            this.textBoxName.Value = "";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // textBoxModelOutputName
            // 
            resources.ApplyResources(this.textBoxModelOutputName, "textBoxModelOutputName");
            this.textBoxModelOutputName.Name = "textBoxModelOutputName";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.tabPreprocessing);
            this.tabControl.Controls.Add(this.tabTriangulation);
            this.tabControl.Controls.Add(this.tabPostprocessing);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // tabPreprocessing
            // 
            this.tabPreprocessing.Controls.Add(this.numInterpolationSpacing);
            this.tabPreprocessing.Controls.Add(this.labelResolution);
            this.tabPreprocessing.Controls.Add(this.numGeneralizationDistanceCurbs);
            this.tabPreprocessing.Controls.Add(this.label5);
            this.tabPreprocessing.Controls.Add(this.numGeneralizationDistance);
            this.tabPreprocessing.Controls.Add(this.label6);
            this.tabPreprocessing.Controls.Add(this.numSuperbinSpacing);
            this.tabPreprocessing.Controls.Add(this.label7);
            resources.ApplyResources(this.tabPreprocessing, "tabPreprocessing");
            this.tabPreprocessing.Name = "tabPreprocessing";
            this.tabPreprocessing.UseVisualStyleBackColor = true;
            // 
            // tabTriangulation
            // 
            this.tabTriangulation.Controls.Add(this.numTargetTriangleArea);
            this.tabTriangulation.Controls.Add(this.label14);
            resources.ApplyResources(this.tabTriangulation, "tabTriangulation");
            this.tabTriangulation.Name = "tabTriangulation";
            this.tabTriangulation.UseVisualStyleBackColor = true;
            // 
            // tabPostprocessing
            // 
            this.tabPostprocessing.Controls.Add(this.numSinkSmoothDepth);
            this.tabPostprocessing.Controls.Add(this.label9);
            this.tabPostprocessing.Controls.Add(this.numDeletePeaksValue);
            this.tabPostprocessing.Controls.Add(this.label10);
            this.tabPostprocessing.Controls.Add(this.numCurbUncertainty);
            this.tabPostprocessing.Controls.Add(this.label11);
            this.tabPostprocessing.Controls.Add(this.numSmoothingStretch);
            this.tabPostprocessing.Controls.Add(this.labelDeletePeaksValue);
            this.tabPostprocessing.Controls.Add(this.numSmoothingLength);
            this.tabPostprocessing.Controls.Add(this.labelSinkSmoothDepth);
            resources.ApplyResources(this.tabPostprocessing, "tabPostprocessing");
            this.tabPostprocessing.Name = "tabPostprocessing";
            this.tabPostprocessing.UseVisualStyleBackColor = true;
            // 
            // He7ModelGeneratorControl
            // 
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.groupBoxGeneral);
            this.Controls.Add(this.pnlListToolbar);
            this.Controls.Add(this.lbItems);
            this.Name = "He7ModelGeneratorControl";
            resources.ApplyResources(this, "$this");
            this.pnlListToolbar.ResumeLayout(false);
            this.groupBoxGeneral.ResumeLayout(false);
            this.groupBoxGeneral.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabPreprocessing.ResumeLayout(false);
            this.tabPreprocessing.PerformLayout();
            this.tabTriangulation.ResumeLayout(false);
            this.tabTriangulation.PerformLayout();
            this.tabPostprocessing.ResumeLayout(false);
            this.tabPostprocessing.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListBox lbItems;
        private System.Windows.Forms.Panel pnlListToolbar;
        private System.Windows.Forms.Button btnRename;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button buttonGenerateModel;
        private System.Windows.Forms.GroupBox groupBoxGeneral;
        private System.Windows.Forms.TextBox textBoxModelOutputName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labelResolution;
        private System.Windows.Forms.Label labelSinkSmoothDepth;
        private System.Windows.Forms.Label labelDeletePeaksValue;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label14;
        private FOG.Common.FogNumericControl numInterpolationSpacing;
        private FOG.Common.FogNumericControl numGeneralizationDistanceCurbs;
        private FOG.Common.FogNumericControl numGeneralizationDistance;
        private FOG.Common.FogNumericControl numSuperbinSpacing;
        private FOG.Common.FogNumericControl numTargetTriangleArea;
        private FOG.Common.FogNumericControl numCurbUncertainty;
        private FOG.Common.FogNumericControl numSmoothingStretch;
        private FOG.Common.FogNumericControl numSmoothingLength;
        private FOG.Common.FogNumericControl numSinkSmoothDepth;
        private FOG.Common.FogNumericControl numDeletePeaksValue;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private FOG.Common.FOGTextControl textBoxName;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPreprocessing;
        private System.Windows.Forms.TabPage tabTriangulation;
        private System.Windows.Forms.TabPage tabPostprocessing;
        private System.Windows.Forms.Button btnBrowseElevation;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox textBoxElevationDataDirectory;
        private System.Windows.Forms.ToolTip toolTip;
        private CalveNia.HE7Flooding2D.CommonControls.Fog2DItemSelectionContol cmbModelDefinition;
        private System.Windows.Forms.Button btnCopy;
    }
}
