/*
 * Asks whether the selection goes upstream or downstream and whether it stops at structures, in a
 * small modal dialog tied to a parameters object that the caller sets. OnLoad shows the stored
 * choice. OnFormClosed writes the choice back only after OK. The direction is held as a single
 * flag, and the two radio buttons show that flag and its opposite.
 */
using System.Windows.Forms;

namespace FOG.Project.Network.Selection
{
    /// <summary>
    /// Asks for the direction of the above/below selection and whether it stops at structures; the
    /// answers are written into <see cref="Parameters"/> when the dialog is closed with OK.
    /// </summary>
    public class FogSelectAboveBelowDialog : Form
    {
        private readonly RadioButton m_aboveRadio;
        private readonly RadioButton m_belowRadio;
        private readonly CheckBox m_stopOnStructureCheck;

        public FogSelectAboveBelowDialog()
        {
            Text = "Select above / below";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(260, 140);

            // Both radio buttons share the form as their container, so checking one unchecks the
            // other.
            m_aboveRadio = new RadioButton { Text = "Above the pipe (upstream)", Left = 12, Top = 12, Width = 236 };
            m_belowRadio = new RadioButton { Text = "Below the pipe (downstream)", Left = 12, Top = 36, Width = 236 };
            m_stopOnStructureCheck = new CheckBox { Text = "Stop at structures", Left = 12, Top = 66, Width = 236 };
            // The button's DialogResult closes the form with that value; AcceptButton and
            // CancelButton map Enter and Esc onto these buttons.
            var okButton = new Button { Text = "OK", Left = 92, Top = 104, Width = 75, DialogResult = DialogResult.OK };
            var cancelButton = new Button { Text = "Cancel", Left = 173, Top = 104, Width = 75, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { m_aboveRadio, m_belowRadio, m_stopOnStructureCheck, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public FogAboveBelowSelectionParameters Parameters { get; set; }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            if (Parameters != null)
            {
                // Both buttons are set so that the pair always matches the flag; without
                // Parameters, neither is set here.
                m_aboveRadio.Checked = Parameters.IsAboveDirectionSelected;
                m_belowRadio.Checked = !Parameters.IsAboveDirectionSelected;
                m_stopOnStructureCheck.Checked = Parameters.StopOnStructure;
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (DialogResult == DialogResult.OK && Parameters != null)
            {
                // Only the above button is read, so any state other than above checked is stored
                // as below.
                Parameters.IsAboveDirectionSelected = m_aboveRadio.Checked;
                // Nothing is written after Cancel, or when Parameters is null.
                Parameters.StopOnStructure = m_stopOnStructureCheck.Checked;
            }
        }
    }
}
