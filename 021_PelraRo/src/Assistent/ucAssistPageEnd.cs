using System.Text;

namespace PelraRo.Assistent
{
    /// <summary>
    /// the AssistPageEnd represents the last page of the wizard with a 
    /// little summary of the selected parameters.
    /// </summary>    
    public partial class ucAssistPageEnd : ucPageBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ucAssistPageEnd"/> class.
        /// </summary>
        public ucAssistPageEnd()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes the AssistPage.
        /// </summary>
        public override void Init()
        {
            base.Init();
            s_form.Anweisung = Properties.Resource.AnweisungPageEnd;
            s_form.Titel = Properties.Resource.TitelPageEnd;
            s_form.NextButton.Text = Properties.Resource.AnweisungPageNext;
            // resume erstellen            
            GenerateResumee();

            }

        private void GenerateResumee()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format(Properties.Resource.ResumeeName, s_form.PageStart.RegenreiheName));
            sb.AppendLine(string.Format(Properties.Resource.ResumeeBegin, s_form.PageDauer.AnfangZeitraum));
            sb.AppendLine(string.Format(Properties.Resource.ResumeeEnde, s_form.PageDauer.EndeZeitraum));
            sb.AppendLine(string.Format(Properties.Resource.ResummeeVerteilung, s_form.PageVerteilung.GetVerteilungDescription()));
            if ((s_form.PageVerteilung.rbEuler1.Checked) || (s_form.PageVerteilung.rbEuler2.Checked))
            {
                sb.AppendLine(string.Format(Properties.Resource.ResumeeMenge, s_form.PageMenge.GetResumeeDescription()));
            }
            // The Euler line is added only when an Euler distribution is chosen, so the summary
            // has four or five lines.
            txtResumee.Text = sb.ToString();
            }

        /// <summary>
        /// Gets the kommentar.
        /// </summary>
        /// <returns></returns>
        public string GetKommentar()
        {
            // Cut to at most 200 characters. Shorter text is returned unchanged.
            if (txtResumee.Text.Length > 200) return txtResumee.Text.Substring(0,200);
            else return txtResumee.Text;
        }

        /// <summary>
        /// Creates new Rainfall-series and closes wizzard.
        /// </summary>
        /// <returns></returns>
        public override bool Next()
        {
            // This call builds the series; Next always returns true whatever it does.
            s_form.ErstelleRegenreihe();
            return true;
        }

        /// <summary>
        /// Switches to last page.
        /// </summary>
        /// <returns></returns>
        public override bool Previous()
        {
            RestoreButtonStates();
            // Block, standard and DVWK go straight back to the distribution page. Otherwise the
            // KOSTRA choice on the amount page decides between the KOSTRA and ZEBEV pages. This
            // has to match the order in which the pages were reached going forward.
            if ((s_form.PageVerteilung.rbBlock.Checked) || (s_form.PageVerteilung.rbStandard.Checked) ||
                (s_form.PageVerteilung.rbDVWK.Checked))
            {
                ShowPage(s_form.PageVerteilung);
            }
            else if (s_form.PageMenge.rbKostra.Checked)
            {
                ShowPage(s_form.PageKostra);
            }
            else
            {
                ShowPage(s_form.PageZebev);
            }
            return true;
        }
    }
}
