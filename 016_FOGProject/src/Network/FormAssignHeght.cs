/*
 * A dialog that asks for one non-negative number under a caption. LabelText, Value and Precision
 * pass straight through to the label and the numeric control. Closing with OK is checked in
 * OnFormClosing: an empty field or a negative value shows a warning, puts focus back in the field
 * and cancels the close.
 */
using FOG.Common;
using FOG.Common.Properties;
using System;
using System.Data;
using System.Windows.Forms;

namespace FOG.Project.Network
{
    [System.Reflection.Obfuscation(Exclude = true)]
    internal partial class FormAssignHeght : StandardApplicationDialog
    {
        public FormAssignHeght()
        {
            InitializeComponent();
        }

        public string LabelText
        {
            get { return labelMsg.Text; }
            set { labelMsg.Text = value; }
        }

        public double Value
        {
            get { return numHeight.DoubleValue; }
            set { numHeight.Value = value; }
        }

        public int Precision
        {
            get { return numHeight.Precision; }
            set { numHeight.Precision = value; }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // The base call runs first, so FormClosing subscribers see the event before this check
            // can cancel it.
            if (DialogResult == DialogResult.OK) {
                if (numHeight.IsNull)
                {
                    CommonUtils.ShowWarningMessage(this, Resources.ERROR_ASSIGN_COMMAND_EMPTY_FIELD);
                    numHeight.Select();
                    numHeight.Focus();
                    e.Cancel = true;
                    return;
                }

                if (numHeight.DoubleValue < 0)
                {
                    CommonUtils.ShowWarningMessage(this, Resources.ERROR_ASSIGN_COMMAND_NEGATIVE_VALUE);
                    numHeight.Select();
                    numHeight.Focus();
                    // Selecting the text lets the user type straight over the rejected value.
                    numHeight.SelectAll();
                    e.Cancel = true;
                    return;
                }

                return;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e) {
            base.OnKeyDown(e);
            // Keys are handled here only for a non-modal form, and only when no earlier handler
            // has consumed them.
            if (e.Handled || Modal) {
                return;
            }

            if (e.KeyCode == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return;
            }

            if (e.KeyCode == Keys.Return) {
                // Close still goes through OnFormClosing, so Return with an empty or negative
                // value keeps the form open.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
