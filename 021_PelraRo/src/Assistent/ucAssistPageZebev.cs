/*
 * Wizard page for the Reinhold method. It reads the rain rate r15,1 and accepts only a positive
 * number, rejecting anything else with a message before moving on to PageEnde. Going back restores
 * the button states and returns to PageMenge, the method choice, not to PageKostra.
 */
using System;
using System.Windows.Forms;
using PelraRo.Properties;

namespace PelraRo.Assistent
{
    /// <summary>
    /// Page of the Euler storms after Reinhold: the rain rate r15,1 (15 minutes, once a year).
    /// </summary>
    public partial class ucAssistPageZebev : ucPageBase
    {
        private Label lblRegenspende;
        private TextBox txtRegenspende;
        /// <summary>
        /// The unit text is fixed and is not taken from the resources.
        /// </summary>
        private Label lblEinheit;

        public ucAssistPageZebev()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblRegenspende = new System.Windows.Forms.Label();
            this.txtRegenspende = new System.Windows.Forms.TextBox();
            this.lblEinheit = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.lblRegenspende.AutoSize = true;
            this.lblRegenspende.Location = new System.Drawing.Point(93, 45);
            this.lblRegenspende.Name = "lblRegenspende";
            this.lblRegenspende.Text = Resource.LabelRegenspende;
            this.txtRegenspende.Location = new System.Drawing.Point(230, 42);
            this.txtRegenspende.Name = "txtRegenspende";
            this.txtRegenspende.Size = new System.Drawing.Size(80, 20);
            this.txtRegenspende.TabIndex = 0;
            this.lblEinheit.AutoSize = true;
            this.lblEinheit.Location = new System.Drawing.Point(316, 45);
            this.lblEinheit.Name = "lblEinheit";
            this.lblEinheit.Text = "l/(s*ha)";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblRegenspende);
            this.Controls.Add(this.txtRegenspende);
            this.Controls.Add(this.lblEinheit);
            this.Name = "ucAssistPageZebev";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>The rain rate r15,1 in l/(s*ha); 0 while the field holds no number.</summary>
        public double Regenspende
        {
            get
            {
                double d;
                // Parses with the current culture, so the decimal separator follows the user's
                // regional settings. Unparsable text reads as 0, and negative numbers are returned
                // as typed.
                return double.TryParse(txtRegenspende.Text, out d) ? d : 0.0;
            }
        }

        public override void Init()
        {
            base.Init();
            s_form.Anweisung = Resource.AnweisungPageZebev;
            s_form.Titel = Resource.TitelPageZebev;
        }

        protected override bool Check()
        {
            double d;
            // Zero and negative values fail as well, so after Check has passed, Regenspende is
            // greater than 0.
            if (string.IsNullOrEmpty(txtRegenspende.Text) || !double.TryParse(txtRegenspende.Text, out d) || d <= 0)
            {
                MessageBox.Show(this, Resource.ZahlEingeben, string.Empty);
                txtRegenspende.Focus();
                return false;
            }
            return true;
        }

        public override bool Next()
        {
            if (!Check())
            {
                return false;
            }
            ShowPage(s_form.PageEnde);
            return true;
        }

        public override bool Previous()
        {
            RestoreButtonStates();
            ShowPage(s_form.PageMenge);
            return true;
        }
    }
}
