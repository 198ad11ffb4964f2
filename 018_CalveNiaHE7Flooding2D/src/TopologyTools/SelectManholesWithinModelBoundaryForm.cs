using System;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.Structure;

namespace CalveNia.HE7Flooding2D.TopologyTools
{
    /// <summary>
    /// Dialog for specifying the buffer distance around the model boundary and whether
    /// storages are included when selecting manholes.
    /// </summary>
    public partial class SelectManholesWithinModelBoundaryForm : StandardApplicationDialog
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectManholesWithinModelBoundaryForm"/> class.
        /// </summary>
        public SelectManholesWithinModelBoundaryForm()
        {
            // The designer leaves the distance empty; the constructor sets it to 0 so Distance has
            // a value even when the user enters nothing.
            InitializeComponent();
            DialogHelpCode = FogHelpCodes.SelectManholesWithinModelBoundary;
            numDistance.Value = 0.0;
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal dialog and ends ShowDialog with this result.
            DialogResult = DialogResult.Cancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The buffer distance around the model boundary.
        /// </summary>
        public double Distance
        {
            get
            {
                // The control allows any double, including negatives; the caller negates this
                // value to shrink the boundary.
                return numDistance.DoubleValue;
            }
        }

        /// <summary>
        /// Whether to include storages or not.
        /// </summary>
        public bool IncludeStorages
        {
            get
            {
                return chkStorages.Checked;
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }
    }
}
