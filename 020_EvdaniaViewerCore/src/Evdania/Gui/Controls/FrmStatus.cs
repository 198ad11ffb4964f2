/*
 * A status window for long operations that run on the UI thread. Each setter calls
 * Application.DoEvents, so the new text or progress is painted before the operation goes on.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Evdania.Gui.Controls
{
    /// <summary>A small window telling what a long operation is doing, with an optional progress bar.</summary>
    public class FrmStatus : Form
    {
        private readonly Label m_Ueberschrift = new Label { Dock = DockStyle.Top, Height = 24, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
        private readonly Label m_Abschnitt = new Label { Dock = DockStyle.Top, Height = 24 };
        private readonly ProgressBar m_Fortschritt = new ProgressBar { Dock = DockStyle.Top, Height = 18 };

        public FrmStatus()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 72);
            ShowInTaskbar = false;
            // Controls docked to the top are laid out in reverse order of adding, so the heading
            // ends up at the top, then the section, then the progress bar.
            Controls.Add(m_Fortschritt);
            Controls.Add(m_Abschnitt);
            Controls.Add(m_Ueberschrift);
        }

        public bool MitFortschrittsanzeige
        {
            get { return m_Fortschritt.Visible; }
            set { m_Fortschritt.Visible = value; }
        }

        public string Ueberschrift
        {
            get { return m_Ueberschrift.Text; }
            // The heading also becomes the window title.
            set { m_Ueberschrift.Text = value; Text = value; Application.DoEvents(); }
        }

        public string Abschnitt
        {
            get { return m_Abschnitt.Text; }
            set { m_Abschnitt.Text = value; Application.DoEvents(); }
        }

        /// <summary>
        /// The maximum is at least 1 and the value is clamped into 0 to maximum. Example: (5, 0)
        /// gives maximum 1 and value 1; (-3, 10) gives value 0.
        /// </summary>
        public void SetFortschritt(int schritt, int gesamt)
        {
            m_Fortschritt.Maximum = System.Math.Max(1, gesamt);
            m_Fortschritt.Value = System.Math.Max(0, System.Math.Min(schritt, m_Fortschritt.Maximum));
            Application.DoEvents();
        }
    }
}
