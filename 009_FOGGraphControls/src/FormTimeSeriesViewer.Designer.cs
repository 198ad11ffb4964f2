using System;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using FOG.GraphControls;

namespace FOG.GraphControls
{
    partial class FormTimeSeriesViewer 
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resManager = new System.ComponentModel.ComponentResourceManager(typeof(FormTimeSeriesViewer));
            this.SuspendLayout();
            // 
            // FormTimeSeriesViewer
            // 
            resManager.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FormTimeSeriesViewer";
            this.Resize += new System.EventHandler(this.FormTimeSeriesViewer_Resize);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
