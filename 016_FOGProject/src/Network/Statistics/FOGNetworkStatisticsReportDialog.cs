/*
 * Shows network statistics in a read-only three-column grid with hidden column headers. For each
 * group, the constructor adds a bold heading row and then one row per statistic. Close and, when
 * modeless, Escape close the dialog with Cancel; Help opens help for the dialog's help code.
 */
using System;
using System.Windows.Forms;
using FOG.Common.Properties;
using FOG.Interfaces;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;

namespace FOG.Project.Network.Statistics
{
    public class FOGNetworkStatisticsReportDialog : StandardApplicationDialog
    {
        private System.ComponentModel.IContainer components;
        private DataGridView m_dataGrid;
        private Button btnClose;
        private Button btnHelp;
        private DataGridViewTextBoxColumn ItemName;
        private DataGridViewTextBoxColumn Value;
        private DataGridViewTextBoxColumn SecondValue;

        public FOGNetworkStatisticsReportDialog(IDictionary<string, IDictionary<string, object>> StatisticsData)
        {
            InitializeComponent();
            // set help code
            DialogHelpCode = FogHelpCodes.FogNetworkStatisticsReportDialog;
            
            // The style is cloned so that bolding it and giving it the grid colour affects only
            // heading rows, not the grid's default style.
            var headerStyle = m_dataGrid.DefaultCellStyle.Clone();
            headerStyle.BackColor = m_dataGrid.GridColor;
            headerStyle.Font = new Font(headerStyle.Font, FontStyle.Bold);

            foreach (var generalStatistics in StatisticsData)
            {
                var statistics = generalStatistics.Value;
                // Rows.Add returns the new row's index; only the first cell of a heading row is
                // filled.
                DataGridViewRow headerRow = m_dataGrid.Rows[m_dataGrid.Rows.Add(generalStatistics.Key)];
                headerRow.DefaultCellStyle = headerStyle;

                foreach (var statistic in statistics)
                {
                    if (statistic.Value is double)
                    {
                        // A double of exactly -1 is shown as the NA resource. For example, 12.5 is
                        // shown as is and -1 becomes NA.
                        m_dataGrid.Rows.Add(statistic.Key, (double) statistic.Value != -1 ? statistic.Value : Resources.NA);
                    }
                    else if (statistic.Value is object[])
                    {
                        // Arrays with fewer than two items are skipped and items past the second
                        // are ignored; values that are neither double nor object[] add no row at
                        // all.
                        var array = statistic.Value as object[];
                        if (array.Length > 1)
                        {
                            m_dataGrid.Rows.Add(statistic.Key, array[0], array[1]);
                        }
                    }
                }
            }
        }

        #region Form Overrides

        protected override void OnShown(EventArgs e)
        {
            // The size grip is shown only for modeless, resizable windows.
            if (!Modal)
            {
                if (FormBorderStyle == FormBorderStyle.Sizable || FormBorderStyle == FormBorderStyle.SizableToolWindow)
                {
                    SizeGripStyle = SizeGripStyle.Show;
                }
            }
            base.OnShown(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled)
            {
                // Only modeless windows handle Escape here; modal ones close through CancelButton,
                // which is set to btnClose.
                if (!Modal)
                {
                    if (e.KeyCode == Keys.Escape)
                    {
                        e.Handled = true;
                        btnClose.PerformClick();
                    }
                }
            }
        }

        #endregion

        private void btnClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Grid rows cannot be added, deleted or resized; alternate rows are linen-coloured and the
        /// three columns share the width.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FOGNetworkStatisticsReportDialog));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.m_dataGrid = new System.Windows.Forms.DataGridView();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.ItemName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SecondValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // m_dataGrid
            // 
            this.m_dataGrid.AllowUserToAddRows = false;
            this.m_dataGrid.AllowUserToDeleteRows = false;
            this.m_dataGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Linen;
            this.m_dataGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.m_dataGrid, "m_dataGrid");
            this.m_dataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_dataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_dataGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.m_dataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGrid.ColumnHeadersVisible = false;
            this.m_dataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ItemName,
            this.Value,
            this.SecondValue});
            this.m_dataGrid.MultiSelect = false;
            this.m_dataGrid.Name = "m_dataGrid";
            this.m_dataGrid.RowHeadersVisible = false;
            this.m_dataGrid.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.m_dataGrid.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
            this.m_dataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGrid.StandardTab = true;
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.CausesValidation = false;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // ItemName
            // 
            this.ItemName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.ItemName, "ItemName");
            this.ItemName.Name = "ItemName";
            this.ItemName.ReadOnly = true;
            // 
            // Value
            // 
            this.Value.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Value, "Value");
            this.Value.Name = "Value";
            this.Value.ReadOnly = true;
            // 
            // SecondValue
            // 
            this.SecondValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.SecondValue, "SecondValue");
            this.SecondValue.Name = "SecondValue";
            this.SecondValue.ReadOnly = true;
            // 
            // FOGNetworkStatisticsReportDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.btnClose;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.m_dataGrid);
            this.Controls.Add(this.btnClose);
            this.Name = "FOGNetworkStatisticsReportDialog";
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGrid)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
