/*
 * A dialog with two drop-down lists where the user picks a source and a target measurement status.
 * The constructor fills both lists from wrapper lists and preselects the first entry of each.
 * After OK, the caller reads FromStatus and ToStatus, each casting the selected wrapper's Value to
 * fogMeasurementTypes. The help button shows the network interpolation topic.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project;

namespace FOG.Extension.Network.Interpolate
{
	#region FormChangeStatus

	/// <summary>
	/// Lets the user choose the status to change from and the status to change to.
	/// </summary>
	class FormChangeStatus : StandardApplicationDialog
	{
		#region Fields and constructors

		/// <summary>
		/// Construtor for the <see cref="FormChangeStatus"/> class.
		/// </summary>
		public FormChangeStatus(IList<IObjectWrapper> fromArray, IList<IObjectWrapper> toArray)
		{
			// Must run first, because the combo boxes used by InitComboBox are created here.
			InitializeComponent();
			InitComboBox(fromArray, toArray);
			// Sets the topic that btnHelp_Click shows.
			DialogHelpCode = FogHelpCodes.NetworkInterpolation;
		}
		#endregion

		#region Properties

		public fogMeasurementTypes FromStatus
		{
			// Needs a selection: with nothing selected, SelectedItem is null and reading Value
			// throws.
			get { return (fogMeasurementTypes)((IObjectWrapper)comboBoxFrom.SelectedItem).Value; }
		}

		public fogMeasurementTypes ToStatus
		{
			get { return (fogMeasurementTypes)((IObjectWrapper)comboBoxTo.SelectedItem).Value; }
		}

		/// <summary>
		/// Override the base <see cref="OnKeyDown"/> so that when the [ESC] key is pressed
		/// it closes the form.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if(e.Handled == true) return;
			// Enter and Esc are handled here only when shown modeless; when modal, AcceptButton
			// and CancelButton handle them.
			if(Modal == true) return;
			if(e.KeyCode == Keys.Escape) this.btnCancel.PerformClick();
			else if(e.KeyCode == Keys.Return) this.btnOK.PerformClick();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Both lists get their first entry preselected. If fromArray is empty, setting
		/// SelectedIndex throws and the catch passes it on, so the dialog is not built.
		/// </summary>
		private void InitComboBox(IList<IObjectWrapper> fromArray, IList<IObjectWrapper> toArray)
		{
			try
			{
				comboBoxFrom.BeginUpdate();
				comboBoxFrom.Items.Clear();
				foreach (IObjectWrapper item in fromArray)
				{
					comboBoxFrom.Items.Add(item);
				}
				comboBoxFrom.EndUpdate();
				comboBoxFrom.SelectedIndex = 0;

				comboBoxTo.BeginUpdate();
				comboBoxTo.Items.Clear();
				// Items are enumerated as the concrete ObjectWrapper, so any other IObjectWrapper
				// in toArray fails the cast.
				foreach (ObjectWrapper item in toArray)
				{
					comboBoxTo.Items.Add(item);
				}
				comboBoxTo.EndUpdate();
				// Also throws on an empty toArray, after the From list has already been filled.
				comboBoxTo.SelectedIndex = 0;

			}
			catch(Exception e) { throw; }
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			// Set before Close so the caller sees OK.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			this.ShowHelp();
		}


		#endregion

		#region visual elements
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormChangeStatus));
			this.lblFromValue = new System.Windows.Forms.Label();
			this.lblToValue = new System.Windows.Forms.Label();
			this.comboBoxFrom = new System.Windows.Forms.ComboBox();
			this.comboBoxTo = new System.Windows.Forms.ComboBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnHelp = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblFromValue
			// 
			resources.ApplyResources(this.lblFromValue, "lblFromValue");
			this.lblFromValue.Name = "lblFromValue";
			// 
			// lblToValue
			// 
			resources.ApplyResources(this.lblToValue, "lblToValue");
			this.lblToValue.Name = "lblToValue";
			// 
			// comboBoxFrom
			// 
			this.comboBoxFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFrom.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxFrom, "comboBoxFrom");
			this.comboBoxFrom.Name = "comboBoxFrom";
			// 
			// comboBoxTo
			// 
			this.comboBoxTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTo.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxTo, "comboBoxTo");
			this.comboBoxTo.Name = "comboBoxTo";
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.CausesValidation = false;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnHelp
			// 
			resources.ApplyResources(this.btnHelp, "btnHelp");
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// FormChangeStatus
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.comboBoxTo);
			this.Controls.Add(this.comboBoxFrom);
			this.Controls.Add(this.lblToValue);
			this.Controls.Add(this.lblFromValue);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FormChangeStatus";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Fileds

		private IContainer components;
		private Label lblFromValue;
		private Label lblToValue;
		private ComboBox comboBoxFrom;
		private ComboBox comboBoxTo;
		private Button btnOK;
		private Button btnCancel;
		private Button btnHelp;

		#endregion
	}
	#endregion
}
