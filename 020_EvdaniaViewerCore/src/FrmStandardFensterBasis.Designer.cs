namespace Evdania.Viewer.Core
{
	partial class FrmStandardFensterBasis
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmStandardFensterBasis));
			this.SuspendLayout();
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "FrmStandardFensterBasis";
			this.Load += new System.EventHandler(this.FrmFensterBasis_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmFensterBasis_FormClosing);
			this.ResumeLayout(false);
		}
	}
}
