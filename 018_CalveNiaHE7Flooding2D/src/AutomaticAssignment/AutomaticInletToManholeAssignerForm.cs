/*
 * Dialog that collects the two options for the automatic inlet-to-manhole assignment and writes
 * them into the ManholeToInletAssigner it was given; the assigner shows it and goes on only if it
 * returns OK.
 */
using System;
using System.Windows.Forms;
using CalveNia.HE7Flooding2D;
using FOG.Interfaces;
using FOG.Project;

namespace CalveNia.HE7Flooding2D.AutomaticAssignment
{
    public partial class AutomaticInletToManholeAssignerForm : StandardApplicationDialog
    {

        private ManholeToInletAssigner m_assigner;

        public AutomaticInletToManholeAssignerForm(ManholeToInletAssigner assigner)
        {
            m_assigner = assigner;
            InitializeComponent();
            DialogHelpCode = FogHelpCodes.AssignmentOfTheClosestInletAndManhole;
            chkOverwriteExistingAssigments.Checked = false;
            // Apply on selection starts checked only when some inlets are selected; overwrite
            // starts unchecked every time.
            chkApplyOnSelection.Checked = m_assigner.InletsSelectionExists;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Options reach the assigner only on OK; Cancel leaves its properties as they were.
            m_assigner.ApplyOnSelectedOnly = chkApplyOnSelection.Checked;
            m_assigner.OverwriteExistingAssignments = chkOverwriteExistingAssigments.Checked;
            this.DialogResult = DialogResult.OK;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }
    }
}
