using System;
using System.ComponentModel;
using System.Windows.Forms;
using FOG.Common;

namespace FOG.GraphControls
{
    /// <summary>
    /// Input box dialog
    /// </summary>
    internal partial class InputBoxDialog : StandardGraphDialog
    {
        #region Ctor

        /// <summary>
        /// Ctor
        /// </summary>
        public InputBoxDialog()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Accepts or cancels the input on Return or Escape when the dialog is not modal
        /// </summary>
        /// <param name="e">The key event data</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            
            // Only a modeless dialog reacts here, and only to keys no earlier handler took; each
            // key goes through the matching button's Click handler.
            if ((!e.Handled) && (!Modal))
            {
                if (e.KeyCode == Keys.Escape)
                {
                    btnCancel.PerformClick();
                }
                else if (e.KeyCode == Keys.Return)
                {
                    btnOK.PerformClick();
                }
            }
        }
        /// <summary>
        /// Checks if the input string can be empty
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            // The empty check runs only for a close with OK that nothing else has cancelled.
            if ((!e.Cancel) && (DialogResult == System.Windows.Forms.DialogResult.OK))
            {
                string description = InputString.Trim();
                // Whitespace-only input counts as empty; with no message set, empty input is
                // accepted.
                if ((description.Length == 0) && (!string.IsNullOrEmpty(EmptyErrorMessage)))
                {
                    CommonUtils.ShowWarningMessage(this, EmptyErrorMessage);
                    // Resetting the result together with cancelling the close keeps the dialog
                    // open and stops it reporting OK.
                    DialogResult = System.Windows.Forms.DialogResult.None;
                    e.Cancel = true;
                }
            }
        }

        #region Private Members

        /// <summary>
        /// Cancells the input
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // Close is needed for a modeless dialog, which setting DialogResult alone does not
            // close.
            Close();
        }
        /// <summary>
        /// Accepts the input
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Gets or sets the input description
        /// </summary>
        public string Description
        {
            get { return DescriptionBox.Text.Trim(); }
            set
            {
                DescriptionBox.Text = value;
            }
        }
        /// <summary>
        /// Gets or sets the input string
        /// </summary>
        public string InputString
        {
            // The value is read back trimmed, so it can differ from what was set.
            get { return InputTextBox.Text.Trim(); }
            set
            {
                InputTextBox.Text = value;
            }
        }
        /// <summary>
        /// Gets or sets the input box's Empty error message
        /// </summary>
        public string EmptyErrorMessage { get; set; }
        
        #endregion
    }
}
