using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using FOG.Interfaces;

namespace FOG.Common
{
	/// <summary>
	/// Base dialog with a shared tooltip. Closing only hides it, so the same instance can be shown
	/// again.
	/// </summary>
	public class FOGForm : LocalizableDialog
	{
		private IContainer components;

    protected ToolTip toolTip;

    protected FOGForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

    /// <summary>
    /// A function that is being called before tooltip popup
    /// </summary>
    private void ToolTipPopup(object sender, PopupEventArgs e)
    {
      // Before a tooltip pops up over a hosted button or tool, that control shows its ArcGIS
      // status string.
      if (e.AssociatedControl is IFOGButton)
      {
        ((IFOGButton)e.AssociatedControl).ShowArcGISStatusString();
      }
      else if (e.AssociatedControl is IFOGTool)
      {
        ((IFOGTool)e.AssociatedControl).ShowArcGISStatusString();
      }
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
		{
      if( disposing )
			{
				if(components != null)
        {
          components.Dispose();
        }
      }
      
      base.Dispose(disposing);
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling the close keeps the form and its controls alive for reuse.
			Visible = false;
			e.Cancel = true;

			Hide();
		}

    public void AddToolTip(Control control, string caption)
    {
      toolTip.SetToolTip(control, caption);
    }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FOGForm));
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			//FOGForm
			this.SuspendLayout();
			this.toolTip.AutoPopDelay = 10000;
			this.toolTip.InitialDelay = 500;
			this.toolTip.ReshowDelay = 100;
      this.toolTip.Popup += new System.Windows.Forms.PopupEventHandler(this.ToolTipPopup);
      
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FOGForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
      this.ResumeLayout(false);

		}
		#endregion
	}
}
