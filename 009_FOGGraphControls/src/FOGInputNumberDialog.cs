/*
 * Small fixed-size modal dialog holding a prompt, a numeric box of the given type, and OK and
 * Cancel buttons. It starts with the given value. OK is enabled or disabled on every text change.
 * The result is read through DoubleValue after the dialog closes.
 */
using System;
using System.Windows.Forms;
using FOG.Common;

namespace FOG.GraphControls
{
    /// <summary>
    /// Asks for one number; OK is enabled only while the box holds a valid number.
    /// </summary>
    internal sealed class FOGInputNumberDialog : StandardGraphDialog
    {
        private readonly Label m_prompt;
        private readonly FogNumericControl m_number;
        private readonly Button m_btnOK;
        private readonly Button m_btnCancel;

        public FOGInputNumberDialog(FogNumericControl.NumericType dataType, string prompt, double value)
        {
            m_prompt = new Label { AutoSize = true, Location = new System.Drawing.Point(12, 12), Text = prompt };
            // The data type passed in decides which text the box accepts as a number.
            m_number = new FogNumericControl { DataType = dataType, Location = new System.Drawing.Point(12, 34), Width = 240 };
            m_btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(96, 66) };
            m_btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(177, 66) };
            m_number.Value = value;
            // The box's Value is null while its text is not a valid number. Each edit therefore
            // re-enables or disables OK, and Enter cannot accept bad input while it is disabled.
            m_number.TextChanged += (sender, e) => m_btnOK.Enabled = m_number.Value != null;
            Controls.AddRange(new Control[] { m_prompt, m_number, m_btnOK, m_btnCancel });
            // Enter triggers OK and Escape triggers Cancel, and the buttons' DialogResult values
            // close the dialog with the matching result.
            AcceptButton = m_btnOK;
            CancelButton = m_btnCancel;
            ClientSize = new System.Drawing.Size(264, 101);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = prompt;
        }

        /// <summary>
        /// The number typed; read it after OK.
        /// </summary>
        public double DoubleValue
        {
            // Converts whatever number type the box holds to double; meaningful after OK, when a
            // valid number was present.
            get { return Convert.ToDouble(m_number.Value); }
        }
    }
}
