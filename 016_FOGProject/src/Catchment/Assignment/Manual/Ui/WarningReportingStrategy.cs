using System;
using System.Windows.Forms;
using FOG.Common.Properties;

namespace FOG.Project.Catchment.Assignment.Manual.Ui
{
    /// <summary>
    /// Implimentation of <see cref="IWarningReportingStrategy"/> for manual assignment.
    /// </summary>
    internal class WarningReportingStrategy : IWarningReportingStrategy
    {
        /// <summary>
        /// Gets or sets the warning <see cref="TextBox"/>.
        /// </summary>
        public TextBox WarningTextBox
        {
            get;
            set;
        }

        /// <summary>
        /// Resets the warning control if no warnings are available.
        /// </summary>
        public void ResetWarningControlIfEmpty()
        {
            // Called after ClearWarnings; an empty box means no warning was added, so the
            // placeholder text is restored.
            if (string.IsNullOrEmpty(WarningTextBox.Text))
            {
                ResetWarningControl();
            }
        }

        /// <summary>
        /// Resets the warning control to the standard warning text.
        /// </summary>
        public void ResetWarningControl()
        {
            WarningTextBox.Text = Resources.MANUAL_ASSIGNMENT_NO_WARNING;
            // Marks the box as holding the placeholder, which the next AddWarning removes before
            // appending.
            m_emptyErrorField = true;
        }

        /// <summary>
        /// Adds the warning.
        /// </summary>
        /// <param name="warning">The warning.</param>
        public void AddWarning(string warning)
        {
            // Null or empty warnings never clear the placeholder.
            if (string.IsNullOrEmpty(warning))
            {
                return;
            }

            if (m_emptyErrorField)
            {
                // Prevents the placeholder text from staying in front of the first real warning.
                ClearWarnings();
            }

            AddWarningCore(warning);
            m_emptyErrorField = false;
        }

        /// <summary>
        /// Adds the core warnings.
        /// </summary>
        /// <param name="warning">The warning.</param>
        private void AddWarningCore(string warning)
        {
            if (string.IsNullOrEmpty(warning))
            {
                return;
            }

            WarningTextBox.AppendText(warning);
            // Each warning ends with a newline, so the box holds one warning per line.
            WarningTextBox.AppendText(Environment.NewLine);
        }

        /// <summary>
        /// Clears all warnings.
        /// </summary>
        public void ClearWarnings()
        {
            // Leaves m_emptyErrorField unchanged; callers restore the placeholder via
            // ResetWarningControlIfEmpty.
            WarningTextBox.Clear();
        }

        #region private and helper fields

        /// <summary>
        /// Flag which signs that error field is empty.
        /// </summary>
        private bool m_emptyErrorField;

        #endregion
    }
}
