using System.Windows.Forms;
namespace FOG.Project
{
    partial class FOGBaseProjectSettingsControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FOGBaseProjectSettingsControl));
            this.grbNetwork = new System.Windows.Forms.GroupBox();
            this.lblPrecision = new System.Windows.Forms.Label();
            this.nmSignificantDigits = new Common.FogNumericControl(this.components);
            this.grbCatchments = new System.Windows.Forms.GroupBox();
            this.lblAutoAssignDistance = new System.Windows.Forms.Label();
            this.nmAutoAssignDistance = new Common.FogNumericControl(this.components);
            this.chbAutoAssignAfterCreating = new System.Windows.Forms.CheckBox();
            this.grbNetwork.SuspendLayout();
            this.grbCatchments.SuspendLayout();
            this.SuspendLayout();
            // 
            // grbNetwork
            // 
            resources.ApplyResources(this.grbNetwork, "grbNetwork");
            this.grbNetwork.Controls.Add(this.lblPrecision);
            this.grbNetwork.Controls.Add(this.nmSignificantDigits);
            this.grbNetwork.Name = "grbNetwork";
            this.grbNetwork.TabStop = false;
            // 
            // lblPrecision
            // 
            resources.ApplyResources(this.lblPrecision, "lblPrecision");
            this.lblPrecision.Name = "lblPrecision";
            // 
            // nmSignificantDigits
            // 
            resources.ApplyResources(this.nmSignificantDigits, "nmSignificantDigits");
            this.nmSignificantDigits.DataType = FOG.Common.FogNumericControl.NumericType.Short;
            this.nmSignificantDigits.Max = ((object)((short)32767));
            this.nmSignificantDigits.Min = ((object)((short)(-32768)));
            this.nmSignificantDigits.Name = "nmSignificantDigits";
            this.nmSignificantDigits.Precision = -1;
            this.nmSignificantDigits.Value = ((object)((short)2));
            // 
            // grbCatchments
            // 
            resources.ApplyResources(this.grbCatchments, "grbCatchments");
            this.grbCatchments.Controls.Add(this.lblAutoAssignDistance);
            this.grbCatchments.Controls.Add(this.nmAutoAssignDistance);
            this.grbCatchments.Controls.Add(this.chbAutoAssignAfterCreating);
            this.grbCatchments.Name = "grbCatchments";
            this.grbCatchments.TabStop = false;
            // 
            // lblAutoAssignDistance
            // 
            resources.ApplyResources(this.lblAutoAssignDistance, "lblAutoAssignDistance");
            this.lblAutoAssignDistance.Name = "lblAutoAssignDistance";
            // 
            // nmAutoAssignDistance
            // 
            resources.ApplyResources(this.nmAutoAssignDistance, "nmAutoAssignDistance");
            this.nmAutoAssignDistance.Max = ((object)(double.MaxValue));
            this.nmAutoAssignDistance.Min = ((object)(double.MinValue));
            this.nmAutoAssignDistance.Name = "nmAutoAssignDistance";
            this.nmAutoAssignDistance.Precision = 0;
            this.nmAutoAssignDistance.Value = ((object)(100d));
            // 
            // chbAutoAssignAfterCreating
            // 
            resources.ApplyResources(this.chbAutoAssignAfterCreating, "chbAutoAssignAfterCreating");
            this.chbAutoAssignAfterCreating.Name = "chbAutoAssignAfterCreating";
            this.chbAutoAssignAfterCreating.UseVisualStyleBackColor = true;
            this.chbAutoAssignAfterCreating.CheckedChanged += new System.EventHandler(this.chbAutoAssignAfterCreating_CheckedChanged);
            // 
            // FOGBaseProjectSettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.grbCatchments);
            this.Controls.Add(this.grbNetwork);
            this.Name = "FOGBaseProjectSettingsControl";
            this.grbNetwork.ResumeLayout(false);
            this.grbNetwork.PerformLayout();
            this.grbCatchments.ResumeLayout(false);
            this.grbCatchments.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grbNetwork;
        private System.Windows.Forms.Label lblPrecision;
        private Common.FogNumericControl nmSignificantDigits;
        private System.Windows.Forms.GroupBox grbCatchments;
        private System.Windows.Forms.CheckBox chbAutoAssignAfterCreating;
        private Label lblAutoAssignDistance;
        private Common.FogNumericControl nmAutoAssignDistance;
    }
}
