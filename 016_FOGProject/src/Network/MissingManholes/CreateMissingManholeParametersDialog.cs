/*
 * Shows the manhole-creation options in a fixed-size modal dialog and copies them to and from a
 * parameters object that the caller supplies. The caller sets Parameters before showing the
 * dialog. OnLoad copies its values into the controls, clamping the distance to the spinner's range
 * first. OnFormClosed copies the control values back, but only when the dialog ended with OK. When
 * Parameters is null, the controls keep their defaults and nothing is written back.
 */
using System;
using System.Windows.Forms;

namespace FOG.Project.Network.MissingManholes
{
    /// <summary>
    /// Asks for the options of creating missing manholes; the answers are written into
    /// <see cref="Parameters"/> when the dialog is closed with OK.
    /// </summary>
    public class CreateMissingManholeParametersDialog : Form
    {
        /// <summary>
        /// Snapping distance in metres, with three decimals, kept between 0.001 and 1000; it is
        /// converted to and from the double held in Parameters.
        /// </summary>
        private readonly NumericUpDown m_toleranceInput;
        private readonly CheckBox m_useSelectedPipesCheck;
        private readonly CheckBox m_deriveNamesCheck;

        public CreateMissingManholeParametersDialog()
        {
            Text = "Create missing manholes";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(330, 160);

            var toleranceLabel = new Label { Text = "Snapping distance (m):", Left = 12, Top = 14, Width = 170 };
            // A minimum of 0.001 keeps the distance strictly positive, and each arrow click
            // changes it by 0.01.
            m_toleranceInput = new NumericUpDown { Left = 190, Top = 12, Width = 128, DecimalPlaces = 3, Minimum = 0.001m, Maximum = 1000m, Increment = 0.01m };
            m_useSelectedPipesCheck = new CheckBox { Text = "Selected pipes only", Left = 12, Top = 46, Width = 306 };
            m_deriveNamesCheck = new CheckBox { Text = "Name new manholes after the pipe references", Left = 12, Top = 72, Width = 306 };
            // The button's DialogResult closes the form with that result, which OnFormClosed
            // checks; AcceptButton and CancelButton tie Enter and Esc to these two buttons.
            var okButton = new Button { Text = "OK", Left = 162, Top = 122, Width = 75, DialogResult = DialogResult.OK };
            var cancelButton = new Button { Text = "Cancel", Left = 243, Top = 122, Width = 75, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { toleranceLabel, m_toleranceInput, m_useSelectedPipesCheck, m_deriveNamesCheck, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public CreateMissingManholeParameters Parameters { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Parameters == null)
            {
                return;
            }
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum, so
            // the stored distance is clamped first: 0 becomes 0.001 and 5000 becomes 1000.
            m_toleranceInput.Value = Math.Min(m_toleranceInput.Maximum, Math.Max(m_toleranceInput.Minimum, (decimal)Parameters.NewManholseTolerance));
            // Selected pipes can only be chosen when there is a pipe selection.
            m_useSelectedPipesCheck.Enabled = Parameters.PipeSelectionExists;
            // With no pipe selection the box is both disabled and unchecked, so a stored
            // UseSelectedPipes of true is written back as false after OK.
            m_useSelectedPipesCheck.Checked = Parameters.PipeSelectionExists && Parameters.UseSelectedPipes;
            m_deriveNamesCheck.Checked = Parameters.TryDeriveNewManholeNameFromReferenceInPipe;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (DialogResult == DialogResult.OK && Parameters != null)
            {
                // Cancel or closing the window leaves Parameters untouched; after OK, the
                // tolerance stored is the clamped value the spinner shows.
                Parameters.NewManholseTolerance = (double)m_toleranceInput.Value;
                Parameters.UseSelectedPipes = m_useSelectedPipesCheck.Checked;
                Parameters.TryDeriveNewManholeNameFromReferenceInPipe = m_deriveNamesCheck.Checked;
            }
        }
    }
}
