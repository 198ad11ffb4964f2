/*
 * Dialog that lets the user choose a from and a to measurement type from two lists of wrapped
 * values. The constructor builds the controls, fills both drop-down lists and selects their first
 * entries. FromStatus and ToStatus then cast the selected wrapper's value to fogMeasurementTypes.
 * OK and Cancel set DialogResult and close the form, and Help calls ShowHelp after the constructor
 * has set the help code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.Project;


namespace Fog.Extension.Network.Interpolate
{
	internal class FormChangeStatus : StandardApplicationDialog
	{
		#region Class Members
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblFromValue;
		private System.Windows.Forms.Label lblToValue;
		private System.Windows.Forms.ComboBox comboBoxFrom;
		private System.Windows.Forms.ComboBox comboBoxTo;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnHelp;
		#endregion

		#region Methods
    public FormChangeStatus(IList<IObjectWrapper> fromArray, IList<IObjectWrapper> toArray)
		{
			InitializeComponent();
			InitComboBox(fromArray, toArray);

			this.DialogHelpCode = FogHelpCodes.InterpolateValues;
		}

    public fogMeasurementTypes FromStatus
		{
			get
			{
        // Depends on InitComboBox having selected an item; with no selection the cast gives null
        // and reading Value throws.
        var selectedItem = (IObjectWrapper)comboBoxFrom.SelectedItem;
 			  return (fogMeasurementTypes)selectedItem.Value;
			}
		}

    public fogMeasurementTypes ToStatus
		{
			get
			{
        var selectedItem = (IObjectWrapper)comboBoxTo.SelectedItem;
        return (fogMeasurementTypes)selectedItem.Value;
			}
		}

		/// <summary>
		/// Escape and Enter are mapped to Cancel and OK only for non-modal use, since a modal
		/// dialog already handles them through AcceptButton and CancelButton.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			// do nothing if it was handled, or if the dialog is modal.
			if (e.Handled || this.Modal)
				return;

			if (e.KeyCode == Keys.Escape)
			{// Equal to pressing the Cancel button
				this.btnCancel.PerformClick();
			}
			else if (e.KeyCode == Keys.Enter)
			{// Equal to pressing the OK button
				this.btnOK.PerformClick();
			}
		}

    private void InitComboBox(IList<IObjectWrapper> fromArray, IList<IObjectWrapper> toArray)
		{
			// An empty list makes SelectedIndex = 0 throw. The catch passes it on, so the dialog is
			// not built and the command reports the error.
			try
			{
				// Copy the "from" values, each in its own item
				this.comboBoxFrom.BeginUpdate();
				this.comboBoxFrom.Items.Clear();
        foreach (var element in fromArray)
        {
          this.comboBoxFrom.Items.Add(element);
        }
				this.comboBoxFrom.EndUpdate();

				// Selecting the first combobox item
				this.comboBoxFrom.SelectedIndex = 0;

				// Copy the "to" values, each in its own item
				this.comboBoxTo.BeginUpdate();
				this.comboBoxTo.Items.Clear();
				// Each element is cast to ObjectWrapper here, so the to list must hold that
				// concrete type, unlike the from list.
				foreach (ObjectWrapper item in toArray)
				{
					this.comboBoxTo.Items.Add(item);
				}
				this.comboBoxTo.EndUpdate();

				// Selecting the first combobox item
				this.comboBoxTo.SelectedIndex = 0;
			}
			catch(Exception)
			{
				throw;
			}
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			// Close is needed as well as the result, because setting DialogResult alone does not
			// close a form that was shown without ShowDialog.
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
			ShowHelp();
		}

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
	}
}
