/*
 * WinForms user control for editing three precision values and the catchment auto-assign option.
 * Each property reads or writes its child control directly and keeps no copy, so reads always show
 * what is on screen. The designer code gives each numeric control the full short range. The
 * constructor then runs after InitializeComponent and narrows all three to 0..15.
 */
using System.ComponentModel;
using System.Windows.Forms;
using FOG.Common;

namespace FOG.Project.FOG4Epanet
{
    internal class FOGEpanetProjectSettingsControl : UserControl
    {
        private IContainer components;
        private Label lblZoneDemandPrecision;
        private Label lblNodeDemandPrecision;
        private FogNumericControl numNodeDemandsPrecision;
        private FogNumericControl numZoneDemandsPrecision;
        private GroupBox grbPrecision;
        private Label lblNetworkLevelPrecision;
        private FogNumericControl numNetworkLevelPrecision;
        private GroupBox grbCatchments;
        private CheckBox chbAutoAssignAfterCreating;

        public FOGEpanetProjectSettingsControl()
        {
            InitializeComponent();

            // Fills the panel it is placed into.
            this.Dock = DockStyle.Fill;

            // This must come after InitializeComponent, which sets Min and Max to short.MinValue
            // and short.MaxValue; in the other order the range would stay unrestricted.
            this.numNetworkLevelPrecision.Min = (short) 0;
            this.numZoneDemandsPrecision.Min = (short)0;
            this.numNodeDemandsPrecision.Min = (short)0;

            this.numNetworkLevelPrecision.Max = (short)15;
            this.numZoneDemandsPrecision.Max = (short)15;
            this.numNodeDemandsPrecision.Max = (short)15;
        }


        public short NetworkLevelPrecision
        {
            get
            {
                return this.numNetworkLevelPrecision.ShortValue;
            }
            set
            {
                this.numNetworkLevelPrecision.Value = value;
            }
        }

        public short ZoneDemandPrecision
        {
            get
            {
                return this.numZoneDemandsPrecision.ShortValue;
            }
            set
            {
                this.numZoneDemandsPrecision.Value = value;
            }
        }

        public short NodeDemandPrecision
        {
            get
            {
                return this.numNodeDemandsPrecision.ShortValue;
            }
            set
            {
                this.numNodeDemandsPrecision.Value = value;
            }
        }

        public bool AutoAssign
        {
            get
            {
                return this.chbAutoAssignAfterCreating.Checked;
            }

            set
            {
                this.chbAutoAssignAfterCreating.Checked = value;
            }
        }

        /// <summary>
        /// Disposes the components container that InitializeComponent created and passed to the
        /// three numeric controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Texts and layout come from the resource file through ApplyResources. The initial values
        /// set here (node 4, zone 2, network level 2) are overwritten when
        /// EpanetProjectSettings.CreateControl fills the properties.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FOGEpanetProjectSettingsControl));
            this.lblZoneDemandPrecision = new Label();
            this.lblNodeDemandPrecision = new Label();
            this.numNodeDemandsPrecision = new FogNumericControl(this.components);
            this.numZoneDemandsPrecision = new FogNumericControl(this.components);
            this.grbPrecision = new GroupBox();
            this.lblNetworkLevelPrecision = new Label();
            this.numNetworkLevelPrecision = new FogNumericControl(this.components);
            this.grbCatchments = new GroupBox();
            this.chbAutoAssignAfterCreating = new CheckBox();
            this.grbPrecision.SuspendLayout();
            this.grbCatchments.SuspendLayout();
            this.SuspendLayout();
            //
            // lblZoneDemandPrecision
            //
            resources.ApplyResources(this.lblZoneDemandPrecision, "lblZoneDemandPrecision");
            this.lblZoneDemandPrecision.Name = "lblZoneDemandPrecision";
            //
            // lblNodeDemandPrecision
            //
            resources.ApplyResources(this.lblNodeDemandPrecision, "lblNodeDemandPrecision");
            this.lblNodeDemandPrecision.Name = "lblNodeDemandPrecision";
            //
            // numNodeDemandsPrecision
            //
            resources.ApplyResources(this.numNodeDemandsPrecision, "numNodeDemandsPrecision");
            this.numNodeDemandsPrecision.DataType = FogNumericControl.NumericType.Short;
            this.numNodeDemandsPrecision.Max = short.MaxValue;
            this.numNodeDemandsPrecision.Min = short.MinValue;
            ((Control)this.numNodeDemandsPrecision).Name = "numNodeDemandsPrecision";
            this.numNodeDemandsPrecision.Value = (short)4;
            //
            // numZoneDemandsPrecision
            //
            resources.ApplyResources(this.numZoneDemandsPrecision, "numZoneDemandsPrecision");
            this.numZoneDemandsPrecision.DataType = FogNumericControl.NumericType.Short;
            this.numZoneDemandsPrecision.Max = short.MaxValue;
            this.numZoneDemandsPrecision.Min = short.MinValue;
            ((Control)this.numZoneDemandsPrecision).Name = "numZoneDemandsPrecision";
            this.numZoneDemandsPrecision.Value = (short)2;
            //
            // grbPrecision
            //
            resources.ApplyResources(this.grbPrecision, "grbPrecision");
            this.grbPrecision.Controls.Add(this.lblNetworkLevelPrecision);
            this.grbPrecision.Controls.Add(this.lblZoneDemandPrecision);
            this.grbPrecision.Controls.Add(this.numNetworkLevelPrecision);
            this.grbPrecision.Controls.Add(this.numZoneDemandsPrecision);
            this.grbPrecision.Controls.Add(this.lblNodeDemandPrecision);
            this.grbPrecision.Controls.Add(this.numNodeDemandsPrecision);
            this.grbPrecision.Name = "grbPrecision";
            this.grbPrecision.TabStop = false;
            //
            // lblNetworkLevelPrecision
            //
            resources.ApplyResources(this.lblNetworkLevelPrecision, "lblNetworkLevelPrecision");
            this.lblNetworkLevelPrecision.Name = "lblNetworkLevelPrecision";
            //
            // numNetworkLevelPrecision
            //
            resources.ApplyResources(this.numNetworkLevelPrecision, "numNetworkLevelPrecision");
            this.numNetworkLevelPrecision.DataType = FogNumericControl.NumericType.Short;
            this.numNetworkLevelPrecision.Max = short.MaxValue;
            this.numNetworkLevelPrecision.Min = short.MinValue;
            ((Control)this.numNetworkLevelPrecision).Name = "numNetworkLevelPrecision";
            this.numNetworkLevelPrecision.Value = (short)2;
            //
            // grbCatchments
            //
            resources.ApplyResources(this.grbCatchments, "grbCatchments");
            this.grbCatchments.Controls.Add(this.chbAutoAssignAfterCreating);
            this.grbCatchments.Name = "grbCatchments";
            this.grbCatchments.TabStop = false;
            //
            // chbAutoAssignAfterCreating
            //
            resources.ApplyResources(this.chbAutoAssignAfterCreating, "chbAutoAssignAfterCreating");
            this.chbAutoAssignAfterCreating.Name = "chbAutoAssignAfterCreating";
            this.chbAutoAssignAfterCreating.UseVisualStyleBackColor = true;
            //
            // FOGEpanetProjectSettingsControl
            //
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.grbCatchments);
            this.Controls.Add(this.grbPrecision);
            this.Name = "FOGEpanetProjectSettingsControl";
            resources.ApplyResources(this, "$this");
            this.grbPrecision.ResumeLayout(false);
            this.grbPrecision.PerformLayout();
            this.grbCatchments.ResumeLayout(false);
            this.grbCatchments.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
