namespace Evdania.Viewer.Core
{
	partial class FrmProjEinstellungenLoad
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Disposing resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmProjEinstellungenLoad));
			this.SuspendLayout();
			// 
			// FrmProjEinstellungenLoad
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "FrmProjEinstellungenLoad";
			this.Load += new System.EventHandler(this.FrmProjEinstellungenLoad_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
