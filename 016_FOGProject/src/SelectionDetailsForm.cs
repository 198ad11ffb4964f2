using System;
using System.Windows.Forms;

using FOG.Common;

namespace FOG.Project
{
	/// <summary>
	/// Form used to view / edit details of a selection.
	/// </summary>
	public class SelectionDetailsForm : StandardApplicationDialog
	{
		/// <summary>
		/// Set to true by every change to the name text, including changes made in code. The ID
		/// change handler clears it after writing the automatic "Sel_" name, so that name keeps
		/// following the ID until a name is typed or set.
		/// </summary>
		private bool m_nameWasChanged;
		private System.ComponentModel.IContainer components;
		private TextBox m_txtName;
		private Label m_lblName;
		private Label m_lblDescription;
		private TextBox m_txtDescription;
		private Button m_btnCancel;
		private Button m_btnOK;
		private Label m_lblID;
		private FogNumericControl m_ncID;

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectionDetailsForm"/> class.
		/// </summary>
		public SelectionDetailsForm()
		{
			InitializeComponent();
			// Must come after InitializeComponent, which sets Min to int.MinValue. This limits
			// selection IDs to 1 or more.
			m_ncID.Min = 1;
		}

		/// <summary>
		/// Gets or sets the ID of the selection.
		/// </summary>
		public int SelectionID { get { return FogValuesConverter.ToInteger(m_ncID.Value, -1); } set { m_ncID.Value = value; } }
		/// <summary>
		/// Gets or sets the name of the selection.
		/// </summary>
		public string SelectionName { get { return m_txtName.Text; } set { m_txtName.Text = value; } }
		/// <summary>
		/// Gets or sets the description of the selection.
		/// </summary>
		public string SelectionDescription { get { return m_txtDescription.Text; } set { m_txtDescription.Text = value; } }

		/// <summary>
		/// Forces the form to close by pressing Return or Escape instead of waiting for a button click.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// A key already handled elsewhere is left alone, so it does not also trigger OK or
			// Cancel.
			if (e.Handled)
			{
				return;
			}
			if (e.KeyCode == Keys.Return)
			{
				e.Handled = true;
				m_btnOK.PerformClick();
				return;
			}
			if (e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				m_btnCancel.PerformClick();
				return;
			}
		}

		/// <summary>
		/// Action on clicking OK button.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event arguments.</param>
		private void m_btnOK_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Action on clicking Cancel button.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The event arguments.</param>
		private void m_btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void m_ncID_TextChanged(object sender, EventArgs e)
		{
			if (m_ncID.Value != null)
			{
				m_btnOK.Enabled = true;
				if (!m_nameWasChanged)
				{
					// For example, ID 12 gives "Sel_12". The flag is then cleared again, so
					// later ID edits rename the selection once more.
					this.SelectionName = "Sel_" + m_ncID.Value;
					m_nameWasChanged = false;
				}
			}
			else
			{
				// With no ID value, OK stays disabled, so the dialog cannot return OK without an
				// ID.
				m_btnOK.Enabled = false;
			}
		}

		private void m_txtName_TextChanged(object sender, EventArgs e)
		{
			m_nameWasChanged = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
			components = new System.ComponentModel.Container();
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectionDetailsForm));
			m_txtName = new TextBox();
			m_lblName = new Label();
			m_lblDescription = new Label();
			m_txtDescription = new TextBox();
			m_btnCancel = new Button();
			m_btnOK = new Button();
			m_lblID = new Label();
			m_ncID = new FogNumericControl(components);
			SuspendLayout();
			// 
			// m_txtName
			// 
			resources.ApplyResources(m_txtName, "m_txtName");
			m_txtName.Name = "m_txtName";
			m_txtName.TextChanged += new EventHandler(m_txtName_TextChanged);
			// 
			// m_lblName
			// 
			resources.ApplyResources(m_lblName, "m_lblName");
			m_lblName.Name = "m_lblName";
			// 
			// m_lblDescription
			// 
			resources.ApplyResources(m_lblDescription, "m_lblDescription");
			m_lblDescription.Name = "m_lblDescription";
			// 
			// m_txtDescription
			// 
			resources.ApplyResources(m_txtDescription, "m_txtDescription");
			m_txtDescription.Name = "m_txtDescription";
			// 
			// m_btnCancel
			// 
			resources.ApplyResources(m_btnCancel, "m_btnCancel");
			m_btnCancel.DialogResult = DialogResult.Cancel;
			m_btnCancel.Name = "m_btnCancel";
			m_btnCancel.UseVisualStyleBackColor = true;
			m_btnCancel.Click += new EventHandler(m_btnCancel_Click);
			// 
			// m_btnOK
			// 
			resources.ApplyResources(m_btnOK, "m_btnOK");
			m_btnOK.DialogResult = DialogResult.OK;
			m_btnOK.Name = "m_btnOK";
			m_btnOK.UseVisualStyleBackColor = true;
			m_btnOK.Click += new EventHandler(m_btnOK_Click);
			// 
			// m_lblID
			// 
			resources.ApplyResources(m_lblID, "m_lblID");
			m_lblID.Name = "m_lblID";
			// 
			// m_ncID
			// 
			m_ncID.DataType = FogNumericControl.NumericType.Integer;
			resources.ApplyResources(m_ncID, "m_ncID");
			m_ncID.Max = int.MaxValue;
			m_ncID.Min = int.MinValue;
			((Control)m_ncID).Name = "m_ncID";
			m_ncID.Value = null;
			((Control)m_ncID).TextChanged += new EventHandler(m_ncID_TextChanged);
			// 
			// SelectionDetailsForm
			// 
			AcceptButton = m_btnOK;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = m_btnCancel;
			Controls.Add(m_ncID);
			Controls.Add(m_txtDescription);
			Controls.Add(m_txtName);
			Controls.Add(m_btnOK);
			Controls.Add(m_btnCancel);
			Controls.Add(m_lblDescription);
			Controls.Add(m_lblID);
			Controls.Add(m_lblName);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "SelectionDetailsForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
