/*
 * Asks for the distance at which to place a new manhole, whether to draw a pipe to it and whether
 * to copy manhole attributes. Each of these is a property that reads and writes its control
 * directly. The distance field accepts the full double range, so the only check happens when
 * closing with OK, where an empty or non-positive value keeps the dialog open and reselects the
 * field.
 */
using System;
using System.Windows.Forms;
using FOG.Common;
using FOG.Project;

namespace FOG.Extension.Network.Design
{
	internal class NewManholeAtDistanceDialog : StandardApplicationDialog
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.CheckBox chkDrawPipe;

		private FOG.Common.FogNumericControl txtDistance;

		private System.Windows.Forms.Button btnOk;

		private System.Windows.Forms.Button btnCancel;

		private System.Windows.Forms.CheckBox chkCopyManholeAttributes;

		public double Distance
		{
			get
			{
				return this.txtDistance.DoubleValue;
			}
			set
			{
				this.txtDistance.Value = value;
			}
		}

		public bool DrawPipe
		{
			get
			{
				return this.chkDrawPipe.Checked;
			}
			set
			{
				this.chkDrawPipe.Checked = value;
			}
		}

		public bool CopyManholeAttributes
		{
			get
			{
				return this.chkCopyManholeAttributes.Checked;
			}
			set
			{
				this.chkCopyManholeAttributes.Checked = value;
			}
		}

		public NewManholeAtDistanceDialog()
		{
			this.InitializeComponent();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			// OK is refused for an empty field or a distance of zero or less, and Cancel closes
			// with no check at all.
			if (base.DialogResult == DialogResult.OK && (this.txtDistance.IsNull || this.txtDistance.DoubleValue <= 0.0))
			{
				CommonUtils.ShowErrorMessage(this, FOG.Common.Properties.Resources.DISTANCE_MUST_BE_SPECIFIED);
				e.Cancel = true;
				this.txtDistance.Select();
				this.txtDistance.Focus();
				this.txtDistance.SelectAll();
			}
		}

		/// <summary>
		/// Escape and Return are mapped to the buttons here only for a modeless dialog whose key
		/// event was not already handled; a modal one relies on CancelButton and AcceptButton.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled || base.Modal)
			{
				return;
			}
			if (e.KeyCode == Keys.Escape)
			{
				this.btnCancel.PerformClick();
				return;
			}
			if (e.KeyCode == Keys.Return)
			{
				this.btnOk.PerformClick();
			}
		}

		/// <summary>
		/// Setting DialogResult before Close lets OnFormClosing see OK and apply the distance
		/// check.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.OK;
			base.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			base.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewManholeAtDistanceDialog));
			this.chkDrawPipe = new System.Windows.Forms.CheckBox();
			this.txtDistance = new FOG.Common.FogNumericControl(this.components);
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.chkCopyManholeAttributes = new System.Windows.Forms.CheckBox();
			base.SuspendLayout();
			resources.ApplyResources(this.chkDrawPipe, "chkDrawPipe");
			this.chkDrawPipe.Name = "chkDrawPipe";
			this.chkDrawPipe.UseVisualStyleBackColor = true;
			resources.ApplyResources(this.txtDistance, "txtDistance");
			this.txtDistance.Max = double.MaxValue;
			this.txtDistance.Min = double.MinValue;
			this.txtDistance.Name = "txtDistance";
			this.txtDistance.Value = null;
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.Name = "btnOk";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.CausesValidation = false;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			resources.ApplyResources(this.chkCopyManholeAttributes, "chkCopyManholeAttributes");
			this.chkCopyManholeAttributes.Name = "chkCopyManholeAttributes";
			this.chkCopyManholeAttributes.UseVisualStyleBackColor = true;
			base.AcceptButton = this.btnOk;
			base.AutoScaleMode = AutoScaleMode.Inherit;
			base.CancelButton = this.btnCancel;
			resources.ApplyResources(this, "$this");
			base.Controls.Add(this.chkCopyManholeAttributes);
			base.Controls.Add(this.btnCancel);
			base.Controls.Add(this.btnOk);
			base.Controls.Add(this.txtDistance);
			base.Controls.Add(this.chkDrawPipe);
			base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			base.Name = "NewManholeAtDistanceDialog";
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
