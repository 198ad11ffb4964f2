/*
 * Asks for a distance plus two yes/no options and returns them through properties. The OK path is
 * validated in OnFormClosing: Enter, the OK button, or a modeless key press all end in Close,
 * which runs that check and can keep the form open. Cancel skips the check.
 */
using FOG.Common;
using FOG.Project;
using System;
using System.Windows.Forms;

namespace Fog.HystemExtran.Extension.Network.Design
{
    internal partial class NewManholeAtDistanceDialog : StandardApplicationDialog
    {
        #region Constructor

        public NewManholeAtDistanceDialog()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Passes straight through to the numeric control, so the caller sets a start value before
        /// showing the dialog and reads the result afterwards.
        /// </summary>
        public double Distance
        {
            get
            {
                return txtDistance.DoubleValue;
            }
            set
            {
                txtDistance.Value = value;
            }
        }

        public bool DrawPipe
        {
            get
            {
                return chkDrawPipe.Checked;
            }
            // Each checkbox property reads and writes the control directly, so values survive only
            // as long as the form.
            set
            {
                chkDrawPipe.Checked = value;
            }
        }

        public bool CopyManholeAttributes
        {
            get
            {
                return chkCopyManholeAttributes.Checked;
            }
            set
            {
                chkCopyManholeAttributes.Checked = value;
            }
        }

        #endregion

        #region Protected Methods

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // The check runs only for OK; closing with Cancel or the window's close box leaves the
            // dialog without validation, and btnCancel also has CausesValidation off.
            if (DialogResult == DialogResult.OK)
            {
                // An empty distance is rejected, as is a set value of zero or less, for
                // example 0 or -5.
                if (txtDistance.IsNull || txtDistance.DoubleValue <= 0)
                {
                    CommonUtils.ShowErrorMessage(this, FOG.Common.Properties.Resources.DISTANCE_MUST_BE_SPECIFIED);
                    // Cancelling the close keeps the dialog open; the distance text is then
                    // selected so the user can type over it.
                    e.Cancel = true;
                    txtDistance.Select();
                    txtDistance.Focus();
                    txtDistance.SelectAll();
                }
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Applies only to a modeless dialog and only to keys not yet handled: Escape acts as
            // Cancel and Return as OK.
            if (!e.Handled && !this.Modal)
            {
                if (e.KeyCode == Keys.Escape)
                {
                    btnCancel.PerformClick();
                }
                else if (e.KeyCode == Keys.Return)
                {
                    btnOk.PerformClick();
                }
            }
        }

        #endregion

        #region Private Methods

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Close triggers OnFormClosing, which may cancel the close if the distance is missing
            // or not positive.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion
    }
}
