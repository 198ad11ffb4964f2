/*
 * Provides the form where the user enters a distance and two options, which are exposed as
 * Distance, DrawPipe and CopyManholeAttributes over the form's controls. A close with OK is
 * refused until the distance is a positive number. Escape and Enter are mapped to the buttons when
 * the form is shown modeless.
 */
using System;
using System.Windows.Forms;
using FOG.Common;
using FOG.Project;

namespace Fog.Extension.Network.Design
{
    internal partial class NewManholeAtDistanceDialog : StandardApplicationDialog
    {
        public NewManholeAtDistanceDialog()
        {
            InitializeComponent();
        }

        public double Distance
        {
            // Reads the numeric field as a double. The field's own range is unbounded, so a
            // positive value is enforced only when the form closes.
            get { return txtDistance.DoubleValue; }
            set { txtDistance.Value = value; }
        }

        public bool DrawPipe
        {
            get { return chkDrawPipe.Checked; }
            set { chkDrawPipe.Checked = value; }
        }

        public bool CopyManholeAttributes
        {
            get { return chkCopyManholeAttributes.Checked; }
            set { chkCopyManholeAttributes.Checked = value; }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            // An OK close with an empty field or a value of zero or less is blocked; a cancel
            // closes without this check. The field is then selected and focused so the user can
            // retype at once.
            if (DialogResult == DialogResult.OK && (txtDistance.IsNull || txtDistance.DoubleValue <= 0))
            {
                FOG.Common.CommonUtils.ShowErrorMessage(this, FOG.Common.Properties.Resources.DISTANCE_MUST_BE_SPECIFIED);
                e.Cancel = true;
                txtDistance.Select();
                txtDistance.Focus();
                txtDistance.SelectAll();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Keys already handled elsewhere are skipped. Escape and Enter are forwarded to the
            // buttons only for a modeless form; a modal form is left to its default key handling.
            if (!e.Handled && !Modal)
            {
                if (e.KeyCode == Keys.Escape)
                {
                    btnCancel.PerformClick();
                }
                else
                {
                    if (e.KeyCode == Keys.Enter)
                    {
                        btnOk.PerformClick();
                    }
                }
            }
        }

        /// <summary>
        /// Setting the result and then closing sends the close through OnFormClosing, which can
        /// still cancel it for a bad distance.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
