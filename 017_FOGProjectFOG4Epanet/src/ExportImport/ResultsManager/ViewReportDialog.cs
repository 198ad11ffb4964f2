/*
 * Dialog that lists up to three result reports as checkboxes and returns the checked ones. The
 * caller sets AvailableReports before showing it. On load, each checkbox gets a report's caption
 * and keeps the report in its Tag. Show gathers the checked reports from those tags and closes
 * with OK. SelectedReports stays null until Show is clicked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet.ExportImport.ResultsManager
{
    public partial class ViewReportDialog : StandardApplicationDialog
    {
        #region Constructors

        public ViewReportDialog()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        #region Main Form

        private void ViewReportDialog_Load(object sender, EventArgs e)
        {
            // AvailableReports must hold at least one report when the form loads; a second or
            // third checkbox with no report is hidden.
            SetCheckboxByReport(chkReport1, AvailableReports[0]);
            SetCheckboxByReport(chkReport2, AvailableReports.Count > 1 ? AvailableReports[1] : null);
            SetCheckboxByReport(chkReport3, AvailableReports.Count > 2 ? AvailableReports[2] : null);
        }

        #endregion

        #region Control Box Buttons

        private void btnShow_Click(object sender, EventArgs e)
        {
            // Reports are added in checkbox order, so the selection keeps the order of
            // AvailableReports.
            SelectedReports = new List<IFOGResultReport>();
            if (chkReport1.Checked)
                SelectedReports.Add(GetReportFromCheckbox(chkReport1));
            if (chkReport2.Checked)
                SelectedReports.Add(GetReportFromCheckbox(chkReport2));
            if (chkReport3.Checked)
                SelectedReports.Add(GetReportFromCheckbox(chkReport3));
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion

        #endregion

        #region Utility members

        private void SetCheckboxByReport(CheckBox checkbox, IFOGResultReport report)
        {
            if (report != null)
            {
                checkbox.Text = report.Caption;
                // The Tag carries the report object so that GetReportFromCheckbox can recover it
                // when Show is clicked.
                checkbox.Tag = report;
            }
            else
            {
                checkbox.Visible = false;
                checkbox.Checked = false;
            }
        }

        private IFOGResultReport GetReportFromCheckbox(CheckBox checkbox)
        {
            return checkbox.Tag as IFOGResultReport;
        }

        #endregion

        #region Public Properties

        internal IList<IFOGResultReport> AvailableReports { get; set; }
        internal IList<IFOGResultReport> SelectedReports { get; private set; }

        #endregion
    }
}
