/*
 * Wizard page where the user chooses how storm depths are obtained: KOSTRA or Reinhold, set with
 * two radio buttons that start with KOSTRA selected. Other code reads the choice through
 * MengenVerfahren and the summary text. The choice also sets the next page, PageKostra or
 * PageZebev. Going back always leads to PageVerteilung.
 */
using System.Windows.Forms;
using PelraRo.Properties;

namespace PelraRo.Assistent
{
    /// <summary>
    /// Page of the Euler storms: where the depths come from, the KOSTRA atlas or Reinhold's time
    /// factor with a rain rate (ZEBEV).
    /// </summary>
    public partial class ucAssistPageMengeArt : ucPageBase
    {
        internal RadioButton rbKostra;
        internal RadioButton rbReinhold;

        public ucAssistPageMengeArt()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.rbKostra = new System.Windows.Forms.RadioButton();
            this.rbReinhold = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            this.rbKostra.AutoSize = true;
            this.rbKostra.Checked = true;
            this.rbKostra.Location = new System.Drawing.Point(93, 40);
            this.rbKostra.Name = "rbKostra";
            this.rbKostra.TabIndex = 0;
            this.rbKostra.TabStop = true;
            this.rbKostra.Text = Resource.MengeKostra;
            this.rbReinhold.AutoSize = true;
            this.rbReinhold.Location = new System.Drawing.Point(93, 70);
            this.rbReinhold.Name = "rbReinhold";
            this.rbReinhold.TabIndex = 1;
            this.rbReinhold.Text = Resource.MengeReinhold;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rbKostra);
            this.Controls.Add(this.rbReinhold);
            this.Name = "ucAssistPageMengeArt";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public MengeVerfahren MengenVerfahren
        {
            // Anything other than KOSTRA counts as Reinhold. The preselected rbKostra keeps one of
            // the two buttons checked for user input.
            get { return rbKostra.Checked ? MengeVerfahren.Kostra : MengeVerfahren.Reinhold; }
        }

        /// <summary>The chosen method as the summary shows it.</summary>
        public string GetResumeeDescription()
        {
            return rbKostra.Checked ? rbKostra.Text : rbReinhold.Text;
        }

        public override void Init()
        {
            base.Init();
            s_form.Anweisung = Resource.AnweisungPageMenge;
            s_form.Titel = Resource.TitelPageMenge;
        }

        protected override bool Check()
        {
            // There is nothing to validate; the page accepts either choice.
            return true;
        }

        public override bool Next()
        {
            if (rbKostra.Checked)
            {
                ShowPage(s_form.PageKostra);
            }
            else
            {
                ShowPage(s_form.PageZebev);
            }
            return true;
        }

        public override bool Previous()
        {
            // Button states are restored only when leaving backwards; Next does not restore them.
            RestoreButtonStates();
            ShowPage(s_form.PageVerteilung);
            return true;
        }
    }
}
