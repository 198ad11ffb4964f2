/*
 * Lets the user tick which network statistics items to compute. Each item becomes a grid row whose
 * Tag holds the item, with the check box starting unticked. When the dialog closes with OK, each
 * item's Result is set from its tick. For ticked items that carry a Message, the user is asked
 * whether they need recalculating.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Network.Statistics
{
	public class FOGNetworkStatisticsOptions : StandardApplicationDialog
	{
		public FOGNetworkStatisticsOptions(IList<INetworkStatisticsItem> lstItems) : base()
		{
			InitializeComponent();
			foreach (INetworkStatisticsItem item in lstItems)
			{
				// Rows start as false so the casts to bool on the check cell never see null.
				int iIndex = m_dataGrid.Rows.Add(new object[] { false, item.Title });
				DataGridViewRow row = m_dataGrid.Rows[iIndex];
				row.Tag = item;
			}
			this.DialogHelpCode = FogHelpCodes.NetworkAnalysisOptionsDialog;
		}
		
		/// <summary>
		/// Results are written only on OK, so Cancel leaves every item's Result and NeedRecalculate
		/// as they were.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			if (this.DialogResult == DialogResult.OK)
			{
				INetworkStatisticsItem item;
				foreach (DataGridViewRow row in m_dataGrid.Rows)
				{
					item = (INetworkStatisticsItem)row.Tag;
					if ((bool)row.Cells["IsChecked"].Value)
					{
						item.Result = 1;
						if (item.Message != null)
						{
							// Yes sets NeedRecalculate to true and any other answer sets it to
							// false. DoEvents lets the form repaint between successive message
							// boxes.
							item.NeedRecalculate = CommonUtils.ShowMessage(this, item.Message, item.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
							Application.DoEvents();
						}
					}
					else
					{
						item.Result = 0;
					}
				}
			}
		}

		#region Event Handlers
		/// <summary>
		/// The main face of the split button ticks every row; its drop-down menu offers deselect
		/// all and invert.
		/// </summary>
		private void m_SelectioManager_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < m_dataGrid.Rows.Count; i++)
			{
				m_dataGrid.Rows[i].Cells["IsChecked"].Value = true;
			}
		}
		
		private void InvertSelectionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < m_dataGrid.Rows.Count; i++)
			{
				DataGridViewRow materialRow = m_dataGrid.Rows[i];
				materialRow.Cells["IsChecked"].Value = !(bool)materialRow.Cells["IsChecked"].Value;
			}
		}
		
		private void DeselectAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < m_dataGrid.Rows.Count; i++)
			{
				m_dataGrid.Rows[i].Cells["IsChecked"].Value = false;
			}
		}
		
		/// <summary>
		/// Double-clicking any cell of a row flips that row's tick.
		/// </summary>
		private void m_dataGrid_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			DataGridViewRow row = m_dataGrid.Rows[e.RowIndex];
			row.Cells["IsChecked"].Value = !(bool)row.Cells["IsChecked"].Value;
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			ShowHelp();
		}
		#endregion

		#region "IDisposable"
		/// <summary>
		/// Created in InitializeComponent and owns the context menu, so Dispose must release it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (!(Object.ReferenceEquals(components, null)))
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region "InitializeComponent"
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FOGNetworkStatisticsOptions));
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.m_btnOK = new System.Windows.Forms.Button();
			this.m_dataGrid = new System.Windows.Forms.DataGridView();
			this.IsChecked = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.StatisticsItemName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.m_SelectioManager = new FOG.Common.FOGSplitButton();
			this.SelectionMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.DeselectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.InvertSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.btnHelp = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.m_dataGrid)).BeginInit();
			this.SelectionMenu.SuspendLayout();
			this.SuspendLayout();
			//
			//m_btnCancel
			//
			this.m_btnCancel.AccessibleDescription = null;
			this.m_btnCancel.AccessibleName = null;
			resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
			this.m_btnCancel.BackgroundImage = null;
			this.m_btnCancel.CausesValidation = false;
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnCancel.Font = null;
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.UseVisualStyleBackColor = true;
			//
			//m_btnOK
			//
			this.m_btnOK.AccessibleDescription = null;
			this.m_btnOK.AccessibleName = null;
			resources.ApplyResources(this.m_btnOK, "m_btnOK");
			this.m_btnOK.BackgroundImage = null;
			this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_btnOK.Font = null;
			this.m_btnOK.Name = "m_btnOK";
			this.m_btnOK.UseVisualStyleBackColor = true;
			//
			//m_dataGrid
			//
			this.m_dataGrid.AccessibleDescription = null;
			this.m_dataGrid.AccessibleName = null;
			this.m_dataGrid.AllowUserToAddRows = false;
			this.m_dataGrid.AllowUserToDeleteRows = false;
			this.m_dataGrid.AllowUserToResizeRows = false;
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.Linen;
			this.m_dataGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			resources.ApplyResources(this.m_dataGrid, "m_dataGrid");
			this.m_dataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
			this.m_dataGrid.BackgroundImage = null;
			this.m_dataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.m_dataGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.m_dataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.m_dataGrid.ColumnHeadersVisible = false;
			this.m_dataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {this.IsChecked, this.StatisticsItemName});
			this.m_dataGrid.Font = null;
			this.m_dataGrid.MultiSelect = false;
			this.m_dataGrid.Name = "m_dataGrid";
			this.m_dataGrid.RowHeadersVisible = false;
			this.m_dataGrid.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
			this.m_dataGrid.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
			this.m_dataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.m_dataGrid.StandardTab = true;
			this.m_dataGrid.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.m_dataGrid_CellMouseDoubleClick);
			//
			//IsChecked
			//
			resources.ApplyResources(this.IsChecked, "IsChecked");
			this.IsChecked.Name = "IsChecked";
			this.IsChecked.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.IsChecked.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			//
			//StatisticsItemName
			//
			this.StatisticsItemName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.StatisticsItemName, "StatisticsItemName");
			this.StatisticsItemName.Name = "StatisticsItemName";
			this.StatisticsItemName.ReadOnly = true;
			//
			//m_SelectioManager
			//
			this.m_SelectioManager.AccessibleDescription = null;
			this.m_SelectioManager.AccessibleName = null;
			resources.ApplyResources(this.m_SelectioManager, "m_SelectioManager");
			this.m_SelectioManager.BackgroundImage = null;
			this.m_SelectioManager.ContextMenuStrip = this.SelectionMenu;
			this.m_SelectioManager.Font = null;
			this.m_SelectioManager.Name = "m_SelectioManager";
			this.m_SelectioManager.ShowSplit = true;
			this.m_SelectioManager.SplitMenuStrip = this.SelectionMenu;
			this.m_SelectioManager.UseVisualStyleBackColor = true;
			this.m_SelectioManager.Click += new System.EventHandler(this.m_SelectioManager_Click);
			//
			//SelectionMenu
			//
			this.SelectionMenu.AccessibleDescription = null;
			this.SelectionMenu.AccessibleName = null;
			resources.ApplyResources(this.SelectionMenu, "SelectionMenu");
			this.SelectionMenu.BackgroundImage = null;
			this.SelectionMenu.Font = null;
			this.SelectionMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.DeselectAllToolStripMenuItem, this.InvertSelectionToolStripMenuItem});
			this.SelectionMenu.Name = "SelectionMenu";
			//
			//DeselectAllToolStripMenuItem
			//
			this.DeselectAllToolStripMenuItem.AccessibleDescription = null;
			this.DeselectAllToolStripMenuItem.AccessibleName = null;
			resources.ApplyResources(this.DeselectAllToolStripMenuItem, "DeselectAllToolStripMenuItem");
			this.DeselectAllToolStripMenuItem.BackgroundImage = null;
			this.DeselectAllToolStripMenuItem.Name = "DeselectAllToolStripMenuItem";
			this.DeselectAllToolStripMenuItem.ShortcutKeyDisplayString = null;
			this.DeselectAllToolStripMenuItem.Click += new System.EventHandler(this.DeselectAllToolStripMenuItem_Click);
			//
			//InvertSelectionToolStripMenuItem
			//
			this.InvertSelectionToolStripMenuItem.AccessibleDescription = null;
			this.InvertSelectionToolStripMenuItem.AccessibleName = null;
			resources.ApplyResources(this.InvertSelectionToolStripMenuItem, "InvertSelectionToolStripMenuItem");
			this.InvertSelectionToolStripMenuItem.BackgroundImage = null;
			this.InvertSelectionToolStripMenuItem.Name = "InvertSelectionToolStripMenuItem";
			this.InvertSelectionToolStripMenuItem.ShortcutKeyDisplayString = null;
			this.InvertSelectionToolStripMenuItem.Click += new System.EventHandler(this.InvertSelectionToolStripMenuItem_Click);
			//
			//btnHelp
			//
			this.btnHelp.AccessibleDescription = null;
			this.btnHelp.AccessibleName = null;
			resources.ApplyResources(this.btnHelp, "btnHelp");
			this.btnHelp.BackgroundImage = null;
			this.btnHelp.Font = null;
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			//
			//FOGNetworkStatisticsOptions
			//
			this.AcceptButton = this.m_btnOK;
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.CancelButton = this.m_btnCancel;
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.m_SelectioManager);
			this.Controls.Add(this.m_dataGrid);
			this.Controls.Add(this.m_btnCancel);
			this.Controls.Add(this.m_btnOK);
			this.Font = null;
			this.Name = "FOGNetworkStatisticsOptions";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			((System.ComponentModel.ISupportInitialize)(this.m_dataGrid)).EndInit();
			this.SelectionMenu.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private System.Windows.Forms.Button m_btnCancel;
		private System.Windows.Forms.Button m_btnOK;
		private System.Windows.Forms.DataGridView m_dataGrid;
		private System.Windows.Forms.DataGridViewCheckBoxColumn IsChecked;
		private System.Windows.Forms.DataGridViewTextBoxColumn StatisticsItemName;
		private FOG.Common.FOGSplitButton m_SelectioManager;
		private System.Windows.Forms.ContextMenuStrip SelectionMenu;
		private System.Windows.Forms.ToolStripMenuItem DeselectAllToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem InvertSelectionToolStripMenuItem;
		private System.Windows.Forms.Button btnHelp;
		#endregion
	}
}
