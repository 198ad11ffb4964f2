using System;
using System.Windows.Forms;

namespace FOG.Project
{
    /// <summary>
    /// Control for editing general project settings
    /// </summary>
    internal partial class FOGBaseProjectSettingsControl : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FOGBaseProjectSettingsControl()
        {
            InitializeComponent();
            // The designer allows the full short range; this narrows it to 0..15, the range that
            // CalveNiaSettings.NetworkLevelPrecision accepts.
            nmSignificantDigits.Min = (short)0;
            nmSignificantDigits.Max = (short)15;
            // The enabled state is set once here because CheckedChanged does not fire for the
            // initial value.
            UpdateControlsEnabledState();
        }

        /// <summary>
        /// Get or set network level precision
        /// </summary>
        public short NetworkLevelPrecision
        {
            get { return nmSignificantDigits.ShortValue; }
            set { nmSignificantDigits.Value = value; }
        }

        /// <summary>
        /// Get or set indication if catchments are assigned automatically after creating
        /// </summary>
        public bool AutoAssign
        {
            get { return chbAutoAssignAfterCreating.Checked; }
            set { chbAutoAssignAfterCreating.Checked = value; }
        }

        /// <summary>
        /// Get or set max. auto assign distance
        /// </summary>
        public double AutoAssignDistance
        {
            get { return nmAutoAssignDistance.DoubleValue; }
            set { nmAutoAssignDistance.Value = value; }
        }

        private void chbAutoAssignAfterCreating_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlsEnabledState();
        }

        private void UpdateControlsEnabledState()
        {
            // The distance input only applies when automatic assignment is on, so it and its label
            // follow the check box.
            lblAutoAssignDistance.Enabled = ((Control)nmAutoAssignDistance).Enabled = chbAutoAssignAfterCreating.Checked;
        }
    }
}
