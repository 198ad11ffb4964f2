namespace CalveNia.HE7Flooding2D.Objects.Manhole
{
    partial class Manhole2DControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Manhole2DControl));
            this.panel2dFields = new System.Windows.Forms.Panel();
            this.numInflowCapacity = new FOG.Common.FogNumericControl(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.cbCoupling2DManhole = new System.Windows.Forms.CheckBox();
            this.panel2dFields.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2dFields
            // 
            resources.ApplyResources(this.panel2dFields, "panel2dFields");
            this.panel2dFields.Controls.Add(this.numInflowCapacity);
            this.panel2dFields.Controls.Add(this.label1);
            this.panel2dFields.Controls.Add(this.cbCoupling2DManhole);
            this.panel2dFields.Name = "panel2dFields";
            // 
            // numInflowCapacity
            // 
            resources.ApplyResources(this.numInflowCapacity, "numInflowCapacity");
            this.numInflowCapacity.Max = ((object)(double.MaxValue));
            this.numInflowCapacity.Min = ((object)(double.MinValue));
            this.numInflowCapacity.Name = "numInflowCapacity";
            this.numInflowCapacity.Precision = -1;
            this.numInflowCapacity.Value = null;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbCoupling2DManhole
            // 
            resources.ApplyResources(this.cbCoupling2DManhole, "cbCoupling2DManhole");
            this.cbCoupling2DManhole.Name = "cbCoupling2DManhole";
            this.cbCoupling2DManhole.UseVisualStyleBackColor = true;
            this.cbCoupling2DManhole.CheckedChanged += new System.EventHandler(this.cbCoupling2DManhole_CheckedChanged);
            // 
            // Manhole2DControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2dFields);
            this.Name = "Manhole2DControl";
            this.panel2dFields.ResumeLayout(false);
            this.panel2dFields.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel2dFields;
        private System.Windows.Forms.CheckBox cbCoupling2DManhole;
        private FOG.Common.FogNumericControl numInflowCapacity;
        private System.Windows.Forms.Label label1;



    }
}
