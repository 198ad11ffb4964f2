/*
 * Collects the settings for creating a pipe link along a network path and, when closed with OK,
 * writes them back into the Parameters object. The constructor ties each group's Enabled state to
 * its checkbox or radio button and sets the numeric precision. OnLoad fills the controls from
 * Parameters, which must be assigned before the form is shown, and locks any levels the path
 * already defines. The start-level, end-level and slope handlers recompute one another from
 * m_length, guarded by m_spySlope. OnFormClosed copies back only the sections whose checkbox is
 * ticked.
 */
namespace FOG.Project.FOG4Epanet
{
    using FOG.Common;
    using FOG.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    #region Classes
    internal class FOGEpanetCreateNetworkPipeDialog : StandardApplicationDialog
    {
        #region Fields
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Pipe length used by the slope formulas; it stays 1.0 until OnLoad replaces it with
        /// Parameters.TotalLength.
        /// </summary>
        private double m_length = 1.0d;
        /// <summary>
        /// Re-entrancy guard: while one level handler writes into another numeric control, this is
        /// false, so the handlers do not recompute one another in a loop.
        /// </summary>
        private bool m_spySlope = true;
        #endregion Fields
        #region Constructors
        public FOGEpanetCreateNetworkPipeDialog(ICalveNia project)
        {
            this.InitializeComponent();
            this.Structure = project.Structure;
            // Each binding keeps a control's Enabled state equal to the Checked state of its
            // checkbox or radio button, so unticked sections cannot be edited.
            grpCatchmentID.DataBindings.Add("Enabled", chcCatchmentID, "Checked");
            grpLevels.DataBindings.Add("Enabled", chcLevels, "Checked");
            this.grpOther.DataBindings.Add("Enabled", this.chcOther, "Checked");
            this.nmStartLevel.DataBindings.Add("Enabled", this.rdStartEndLevel, "Checked");
            this.nmEndLevel.DataBindings.Add("Enabled", this.rdStartEndLevel, "Checked");
            this.nmSlope.DataBindings.Add("Enabled", this.rdStartEndLevel, "Checked");
            this.nmBelowTerrain.DataBindings.Add("Enabled", this.rdBelowLevel, "Checked");
            // All level-related fields share the project's network level precision.
            this.nmBelowTerrain.Precision = this.nmEndLevel.Precision = this.nmLength.Precision = this.nmSlope.Precision = this.nmStartLevel.Precision = project.ConfigurationManager.Extension.Options.ProjectSettings.NetworkLevelPrecision;
            // OnFormClosed stores SelectedIndex + 1, so this first item becomes Type 1.
            this.cmbLinkType.SelectedIndex = 0;
            this.nmStartLevel.Value = 0.0d;
            this.nmEndLevel.Value = 0.0d;
            this.nmBelowTerrain.Value = 0.0d;
            this.nmInnerDiameter.Value = 0.0d;
            this.nmRoughnessCoefficient.Value = 0.0d;
        }
        #endregion Constructors
        #region Properties
        public INewEpanetNetworkPathParameters Parameters { get; set; }
        private IFogStructure Structure { get; set; }
        #endregion Properties
        #region Methods
        protected override void OnLoad(EventArgs e)
        {
            this.SetDefaultDemandZone();
            // m_length must be set before SetAvailableInterpolationOptions writes levels, because
            // those writes may reach the slope handlers, which divide by a root of m_length.
            this.m_length = this.Parameters.TotalLength;
            this.nmLength.Value = this.m_length;
            this.nmInnerDiameter.Value = this.Parameters.InnerDiameter;
            this.nmRoughnessCoefficient.Value = this.Parameters.RoughnessCoefficient;
            this.SetAvailableInterpolationOptions();
            base.OnLoad(e);
        }
        /// <summary>
        /// Locks the levels that the path's manholes already define, then chooses between the two
        /// level modes. switches counts the changes between consecutive defined elevations,
        /// skipping undefined ones. For example, 2, 2, 3 gives 2, and 4, 4 gives 1.
        /// </summary>
        private void SetAvailableInterpolationOptions()
        {
            IList<IManholeLevels> levels = this.Parameters.ManholeLevelsCollection;
            int switches = 0;
            // Starting at NaN makes the first defined elevation always count as a switch, because
            // NaN compares unequal to every value.
            double val = double.NaN;
            foreach (IEpanetManholeLevels level in levels)
            {
                if (level.IsElevationDefinedIgnoreStatus())
                {
                    if ((double)level.Elevation != val)
                    {
                        val = (double)level.Elevation;
                        switches++;
                    }
                }
            }

            // Only the first and last manholes decide the start and end levels; inner manholes
            // affect only the switch count.
            if (levels.Count > 0)
            {
                var start = (IEpanetManholeLevels)levels[0];
                var end = (IEpanetManholeLevels)levels[levels.Count - 1];
                if (start.IsElevationDefinedIgnoreStatus())
                {
                    this.nmStartLevel.Value = start.Elevation;
                    this.nmStartLevel.ReadOnly = true;
                }
                if (end.IsElevationDefinedIgnoreStatus())
                {
                    this.nmEndLevel.Value = end.Elevation;
                    this.nmEndLevel.ReadOnly = true;
                    // Slope is also locked, so nmSlope_TextChanged cannot overwrite a fixed end
                    // level.
                    nmSlope.ReadOnly = true;
                }
            }
            // Falls back to the stored parameters only when the level was not fixed by the path
            // and the parameter is not NaN.
            if (!this.nmStartLevel.ReadOnly && !double.IsNaN(Parameters.StartLevel))
            {
                this.nmStartLevel.Value = Parameters.StartLevel;
            }
            if (!nmEndLevel.ReadOnly && !double.IsNaN(Parameters.EndLevel))
            {
                nmEndLevel.Value = Parameters.EndLevel;
            }
            // A single constant elevation along the path becomes a locked below-terrain value.
            // Varying elevations disable that mode. With no defined elevation, it stays editable.
            if (switches == 1)
            {
                this.nmBelowTerrain.Value = val;
                this.nmBelowTerrain.ReadOnly = true;
            }
            else if (switches > 1)
            {
                this.rdBelowLevel.Enabled = false;
            }
        }
        /// <summary>
        /// Binds the catchment combo to the catchments table, using the ID field as value and the
        /// FaceID field as ID. It preselects the stored CatchmentId, or the fixed default when that
        /// is null or empty.
        /// </summary>
        private void SetDefaultDemandZone()
        {
            var elementZone = Structure[StructureConstants.Catchments.ELEMENT_NAME];
            cmbCatchmentID.ValueFieldIndex = elementZone.Fields.IDField.ESRIIndex;
            cmbCatchmentID.IDFieldIndex = elementZone.Fields.FaceIDField.ESRIIndex;
            cmbCatchmentID.Table = elementZone.ESRITable;
            if (!String.IsNullOrEmpty(Parameters.CatchmentId))
            {
                cmbCatchmentID.SelectedValue = Parameters.CatchmentId;
            }
            else
            {
                cmbCatchmentID.SelectedValue = "MainD";
            }
        }
        #endregion Methods

        #region Event Handlers
        /// <summary>
        /// Writes back only on OK with Parameters present. Cancel or a null Parameters leaves it
        /// untouched.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (DialogResult != DialogResult.OK || Parameters == null)
            {
                return;
            }
            Parameters.Type = (short)(cmbLinkType.SelectedIndex + 1);
            if (chcCatchmentID.Checked)
            {
                // With the box ticked but nothing selected, the previous CatchmentId is kept
                // rather than cleared.
                if (cmbCatchmentID.SelectedValue != null && ((string)cmbCatchmentID.SelectedValue).Length > 0)
                {
                    Parameters.CatchmentId = cmbCatchmentID.SelectedValue as string;
                }
            }
            else
            {
                Parameters.CatchmentId = null;
            }
            // Only the active level mode is written. The other mode's value in Parameters keeps
            // what it had.
            if (chcLevels.Checked)
            {
                if (rdStartEndLevel.Checked)
                {
                    Parameters.StartLevel = nmStartLevel.DoubleValue;
                    Parameters.EndLevel = nmEndLevel.DoubleValue;
                }
                else if (rdBelowLevel.Checked)
                {
                    Parameters.BelowTerrain = nmBelowTerrain.DoubleValue;
                }
            }
            if (chcOther.Checked)
            {
                Parameters.InnerDiameter = nmInnerDiameter.DoubleValue;
                Parameters.RoughnessCoefficient = nmRoughnessCoefficient.DoubleValue;
            }
        }
        private void bttCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void bttCreate_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Treats m_length as the sloped pipe length: drop a = start − end, horizontal run √(L² −
        /// a²), slope in percent = 100·a/run. For example, L=5, start 10, end 7: a=3, run=4,
        /// slope=75. When |a| ≥ L the result is NaN or infinite and is shown as 0.
        /// </summary>
        private void nmStartLevel_TextChanged(object sender, EventArgs e)
        {
            if (m_spySlope)
            {
                m_spySlope = false;
                double a = nmStartLevel.DoubleValue - nmEndLevel.DoubleValue;
                double slope = (100.0 * a) / Math.Sqrt(m_length * m_length - a * a);
                nmSlope.Value = (double.IsNaN(slope) || double.IsInfinity(slope)) ? 0 : slope;
                m_spySlope = true;
            }
        }

        /// <summary>
        /// Same calculation as the start-level handler, so editing either end updates the slope.
        /// </summary>
        private void nmEndLevel_TextChanged(object sender, EventArgs e)
        {
            if (m_spySlope)
            {
                m_spySlope = false;
                double a = nmStartLevel.DoubleValue - nmEndLevel.DoubleValue;
                double slope = (100.0 * a) / Math.Sqrt(m_length * m_length - a * a);
                nmSlope.Value = (double.IsNaN(slope) || double.IsInfinity(slope)) ? 0 : slope;
                m_spySlope = true;
            }
        }

        /// <summary>
        /// Inverse of the level handlers: with i = slope/100, end = start − i·L/√(i²+1). For
        /// example, slope 75 and L=5: i=0.75, √1.5625=1.25, drop=3, so start 10 gives end 7.
        /// </summary>
        private void nmSlope_TextChanged(object sender, EventArgs e)
        {
            if (m_spySlope)
            {
                m_spySlope = false;
                double i = nmSlope.DoubleValue / 100.0;
                nmEndLevel.Value = nmStartLevel.DoubleValue - (i * m_length) / Math.Sqrt((i * i) + 1);
                m_spySlope = true;
            }
        }
        #endregion Event Handlers

        #region Windows Form
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chcLevels;
        private System.Windows.Forms.GroupBox grpLevels;
        private System.Windows.Forms.Label lbllength;
        private System.Windows.Forms.Label lblEndLevel;
        private System.Windows.Forms.Label lblStartLevel;
        private System.Windows.Forms.Label lblSlope;
        private System.Windows.Forms.Button bttCancel;
        private System.Windows.Forms.Button bttCreate;
        private RadioButton rdStartEndLevel;
        private Label label2;
        private RadioButton rdBelowLevel;
        private GroupBox grpOther;
        private Label label4;
        private Label label3;
        private FogNumericControl nmRoughnessCoefficient;
        private FogNumericControl nmInnerDiameter;
        private FogNumericControl nmStartLevel;
        private FogNumericControl nmEndLevel;
        private FogNumericControl nmSlope;
        private FogNumericControl nmBelowTerrain;
        private ComboBox cmbLinkType;
        private FogNumericControl nmLength;
        private CheckBox chcOther;
        private FOGTableFieldControl cmbCatchmentID;
        private CheckBox chcCatchmentID;
        private GroupBox grpCatchmentID;

        /// <summary>
        /// components owns the numeric and table-field controls created with it, so disposing it
        /// releases them too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Builds the layout from resources. Levels and Other start ticked, Catchment unticked, and
        /// start/end mode selected. Only the three level TextChanged handlers and the Create click
        /// are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FOGEpanetCreateNetworkPipeDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.chcLevels = new System.Windows.Forms.CheckBox();
            this.grpLevels = new System.Windows.Forms.GroupBox();
            this.nmLength = new FOG.Common.FogNumericControl(this.components);
            this.nmStartLevel = new FOG.Common.FogNumericControl(this.components);
            this.nmEndLevel = new FOG.Common.FogNumericControl(this.components);
            this.nmSlope = new FOG.Common.FogNumericControl(this.components);
            this.nmBelowTerrain = new FOG.Common.FogNumericControl(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.rdBelowLevel = new System.Windows.Forms.RadioButton();
            this.rdStartEndLevel = new System.Windows.Forms.RadioButton();
            this.lbllength = new System.Windows.Forms.Label();
            this.lblEndLevel = new System.Windows.Forms.Label();
            this.lblStartLevel = new System.Windows.Forms.Label();
            this.lblSlope = new System.Windows.Forms.Label();
            this.bttCancel = new System.Windows.Forms.Button();
            this.bttCreate = new System.Windows.Forms.Button();
            this.grpOther = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.nmRoughnessCoefficient = new FOG.Common.FogNumericControl(this.components);
            this.nmInnerDiameter = new FOG.Common.FogNumericControl(this.components);
            this.chcOther = new System.Windows.Forms.CheckBox();
            this.cmbLinkType = new System.Windows.Forms.ComboBox();
            this.cmbCatchmentID = new FOG.Common.FOGTableFieldControl(this.components);
            this.chcCatchmentID = new System.Windows.Forms.CheckBox();
            this.grpCatchmentID = new System.Windows.Forms.GroupBox();
            this.grpLevels.SuspendLayout();
            this.grpOther.SuspendLayout();
            this.grpCatchmentID.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // chcLevels
            // 
            resources.ApplyResources(this.chcLevels, "chcLevels");
            this.chcLevels.Checked = true;
            this.chcLevels.CheckState = CheckState.Checked;
            this.chcLevels.Name = "chcLevels";
            this.chcLevels.UseVisualStyleBackColor = true;
            // 
            // grpLevels
            // 
            this.grpLevels.Controls.Add(this.nmLength);
            this.grpLevels.Controls.Add(this.nmStartLevel);
            this.grpLevels.Controls.Add(this.nmEndLevel);
            this.grpLevels.Controls.Add(this.nmSlope);
            this.grpLevels.Controls.Add(this.nmBelowTerrain);
            this.grpLevels.Controls.Add(this.label2);
            this.grpLevels.Controls.Add(this.rdBelowLevel);
            this.grpLevels.Controls.Add(this.rdStartEndLevel);
            this.grpLevels.Controls.Add(this.lbllength);
            this.grpLevels.Controls.Add(this.lblEndLevel);
            this.grpLevels.Controls.Add(this.lblStartLevel);
            this.grpLevels.Controls.Add(this.lblSlope);
            resources.ApplyResources(this.grpLevels, "grpLevels");
            this.grpLevels.Name = "grpLevels";
            this.grpLevels.TabStop = false;
            // 
            // nmLength
            // 
            resources.ApplyResources(this.nmLength, "nmLength");
            this.nmLength.Max = double.MaxValue;
            this.nmLength.Min = double.MinValue;
            this.nmLength.Name = "nmLength";
            this.nmLength.ReadOnly = true;
            this.nmLength.Value = null;
            // 
            // nmStartLevel
            // 
            resources.ApplyResources(this.nmStartLevel, "nmStartLevel");
            this.nmStartLevel.Max = double.MaxValue;
            this.nmStartLevel.Min = double.MinValue;
            this.nmStartLevel.Name = "nmStartLevel";
            this.nmStartLevel.Value = null;
            this.nmStartLevel.TextChanged += new System.EventHandler(this.nmStartLevel_TextChanged);
            // 
            // nmEndLevel
            // 
            resources.ApplyResources(this.nmEndLevel, "nmEndLevel");
            this.nmEndLevel.Max = double.MaxValue;
            this.nmEndLevel.Min = double.MinValue;
            this.nmEndLevel.Name = "nmEndLevel";
            this.nmEndLevel.Value = null;
            this.nmEndLevel.TextChanged += new System.EventHandler(this.nmEndLevel_TextChanged);
            // 
            // nmSlope
            // 
            resources.ApplyResources(this.nmSlope, "nmSlope");
            this.nmSlope.Max = double.MaxValue;
            this.nmSlope.Min = double.MinValue;
            this.nmSlope.Name = "nmSlope";
            this.nmSlope.Value = null;
            this.nmSlope.TextChanged += new System.EventHandler(this.nmSlope_TextChanged);
            // 
            // nmBelowTerrain
            // 
            resources.ApplyResources(this.nmBelowTerrain, "nmBelowTerrain");
            this.nmBelowTerrain.Max = double.MaxValue;
            this.nmBelowTerrain.Min = double.MinValue;
            this.nmBelowTerrain.Name = "nmBelowTerrain";
            this.nmBelowTerrain.Value = null;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // rdBelowLevel
            // 
            resources.ApplyResources(this.rdBelowLevel, "rdBelowLevel");
            this.rdBelowLevel.Name = "rdBelowLevel";
            this.rdBelowLevel.UseVisualStyleBackColor = true;
            // 
            // rdStartEndLevel
            // 
            resources.ApplyResources(this.rdStartEndLevel, "rdStartEndLevel");
            this.rdStartEndLevel.Checked = true;
            this.rdStartEndLevel.Name = "rdStartEndLevel";
            this.rdStartEndLevel.TabStop = true;
            this.rdStartEndLevel.UseVisualStyleBackColor = true;
            // 
            // lbllength
            // 
            resources.ApplyResources(this.lbllength, "lbllength");
            this.lbllength.Name = "lbllength";
            // 
            // lblEndLevel
            // 
            resources.ApplyResources(this.lblEndLevel, "lblEndLevel");
            this.lblEndLevel.Name = "lblEndLevel";
            // 
            // lblStartLevel
            // 
            resources.ApplyResources(this.lblStartLevel, "lblStartLevel");
            this.lblStartLevel.Name = "lblStartLevel";
            // 
            // lblSlope
            // 
            resources.ApplyResources(this.lblSlope, "lblSlope");
            this.lblSlope.Name = "lblSlope";
            // 
            // bttCancel
            // 
            this.bttCancel.CausesValidation = false;
            this.bttCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.bttCancel, "bttCancel");
            this.bttCancel.Name = "bttCancel";
            this.bttCancel.UseVisualStyleBackColor = true;
            // 
            // bttCreate
            // 
            this.bttCreate.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.bttCreate, "bttCreate");
            this.bttCreate.Name = "bttCreate";
            this.bttCreate.UseVisualStyleBackColor = true;
            this.bttCreate.Click += new System.EventHandler(this.bttCreate_Click);
            // 
            // grpOther
            // 
            this.grpOther.Controls.Add(this.label4);
            this.grpOther.Controls.Add(this.label3);
            this.grpOther.Controls.Add(this.nmRoughnessCoefficient);
            this.grpOther.Controls.Add(this.nmInnerDiameter);
            resources.ApplyResources(this.grpOther, "grpOther");
            this.grpOther.Name = "grpOther";
            this.grpOther.TabStop = false;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // nmRoughnessCoefficient
            // 
            resources.ApplyResources(this.nmRoughnessCoefficient, "nmRoughnessCoefficient");
            this.nmRoughnessCoefficient.Max = double.MaxValue;
            this.nmRoughnessCoefficient.Min = double.MinValue;
            this.nmRoughnessCoefficient.Name = "nmRoughnessCoefficient";
            this.nmRoughnessCoefficient.Value = null;
            // 
            // nmInnerDiameter
            // 
            resources.ApplyResources(this.nmInnerDiameter, "nmInnerDiameter");
            this.nmInnerDiameter.Max = double.MaxValue;
            this.nmInnerDiameter.Min = double.MinValue;
            this.nmInnerDiameter.Name = "nmInnerDiameter";
            this.nmInnerDiameter.Value = null;
            // 
            // chcOther
            // 
            resources.ApplyResources(this.chcOther, "chcOther");
            this.chcOther.Checked = true;
            this.chcOther.CheckState = CheckState.Checked;
            this.chcOther.Name = "chcOther";
            this.chcOther.UseVisualStyleBackColor = true;
            // 
            // cmbLinkType
            // 
            this.cmbLinkType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbLinkType.FormattingEnabled = true;
            this.cmbLinkType.Items.AddRange(new object[] {
            resources.GetString("cmbLinkType.Items"),
            resources.GetString("cmbLinkType.Items1"),
            resources.GetString("cmbLinkType.Items2")});
            resources.ApplyResources(this.cmbLinkType, "cmbLinkType");
            this.cmbLinkType.Name = "cmbLinkType";
            // 
            // cmbCatchmentID
            // 
            this.cmbCatchmentID.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbCatchmentID.FormattingEnabled = true;
            resources.ApplyResources(this.cmbCatchmentID, "cmbCatchmentID");
            this.cmbCatchmentID.Name = "cmbCatchmentID";
            // 
            // chcCatchmentID
            // 
            resources.ApplyResources(this.chcCatchmentID, "chcCatchmentID");
            this.chcCatchmentID.Name = "chcCatchmentID";
            this.chcCatchmentID.UseVisualStyleBackColor = true;
            // 
            // grpCatchmentID
            // 
            this.grpCatchmentID.Controls.Add(this.cmbCatchmentID);
            resources.ApplyResources(this.grpCatchmentID, "grpCatchmentID");
            this.grpCatchmentID.Name = "grpCatchmentID";
            this.grpCatchmentID.TabStop = false;
            // 
            // FOGEpanetCreateNetworkPipeDialog
            // 
            this.AcceptButton = this.bttCreate;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.bttCancel;
            this.Controls.Add(this.chcCatchmentID);
            this.Controls.Add(this.grpCatchmentID);
            this.Controls.Add(this.chcOther);
            this.Controls.Add(this.cmbLinkType);
            this.Controls.Add(this.grpOther);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chcLevels);
            this.Controls.Add(this.grpLevels);
            this.Controls.Add(this.bttCancel);
            this.Controls.Add(this.bttCreate);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "FOGEpanetCreateNetworkPipeDialog";
            this.grpLevels.ResumeLayout(false);
            this.grpLevels.PerformLayout();
            this.grpOther.ResumeLayout(false);
            this.grpOther.PerformLayout();
            this.grpCatchmentID.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Windows Form
    }
    
    #endregion Classes
}
