/*
 * Lets the user pick a rainfall distribution method by radio button and enter its single number in
 * the matching text box. Focusing a box selects its radio button, and Check validates only the box
 * of the selected method. Next branches to the quantity page for the two Euler methods and
 * straight to the end page otherwise. The form and other pages later read Wert,
 * GetRegenverteilung, EulerTyp and the description.
 */
using System;
using System.Windows.Forms;

namespace PelraRo.Assistent
{
    public partial class ucAssistPageVerteilung : ucPageBase
    {
        #region Konstruktor
        public ucAssistPageVerteilung()
        {
            InitializeComponent();
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Calls the base first so this page becomes currentPage and the button states are saved
        /// before the texts change.
        /// </summary>
        public override void Init()
        {
            base.Init();
            s_form.Anweisung = Properties.Resource.AnweisungPageVerteilung;
            s_form.Titel = Properties.Resource.TitelPageVerteilung;
        }

        /// <summary>
        /// Validates only the box of the checked option. If none of the first four options is
        /// checked, the DVWK box is validated instead.
        /// </summary>
        protected override bool Check()
        {
            if ( rbBlock.Checked )
                return CheckTextBox( txtBlockregen );
            if ( rbStandard.Checked )
            	return CheckTextBox( txtStandarddatensatz );
            if ( rbEuler1.Checked )
            	return CheckTextBox( txtEuler1 );
            if ( rbEuler2.Checked )
            	return CheckTextBox( txtEuler2 );
            return CheckTextBox( txtDVWK );
        }

        /// <summary>
        /// Reads txtEuler2 whenever rbEuler1 is not checked, including when a non-Euler method is
        /// selected. Double.Parse throws if that text is not a number.
        /// </summary>
        public double Jaehrlichkeit
        {
            get
            {
                if ( rbEuler1.Checked )
                    return Double.Parse( txtEuler1.Text );
                
                return Double.Parse( txtEuler2.Text );
            }
        }
        
        /// <summary>
        /// Text that is empty or cannot be parsed under the current culture shows a message,
        /// focuses the box and returns false, which stops Next.
        /// </summary>
        private bool CheckTextBox( TextBox tb )
        {
            double dwert;
            if ( String.IsNullOrEmpty( tb.Text ) || !Double.TryParse( tb.Text, out dwert ) )
            {
                MessageBox.Show( this, Properties.Resource.ZahlEingeben, String.Empty );
                tb.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Block, standard and DVWK go straight to the end page; Euler1 and Euler2 first need a
        /// quantity method on PageMenge.
        /// </summary>
        public override bool Next()
        {
            if ( !Check() )
                return false;

            if ( rbBlock.Checked || rbStandard.Checked || rbDVWK.Checked )
                ShowPage( s_form.PageEnde );
            else if ( rbEuler1.Checked || rbEuler2.Checked )
                ShowPage( s_form.PageMenge );

            return true;
        }

        /// <summary>
        /// Restores the buttons to how they were when this page was entered, then returns to the
        /// duration page.
        /// </summary>
        public override bool Previous()
        {
            RestoreButtonStates();
            ShowPage( s_form.PageDauer );
            return false;
        }

        #region Textboxen ausgewählt
        /// <summary>
        /// Clicking into a value box selects its method, so the typed value always belongs to the
        /// checked option.
        /// </summary>
        private void txtStandarddatensatz_Enter( object sender, EventArgs e )
        {
            rbStandard.Checked = true;            
        }

        private void txtBlockregen_Enter( object sender, EventArgs e )
        {
            rbBlock.Checked = true;            
        }

        private void txtDVWK_Enter( object sender, EventArgs e )
        {
            rbDVWK.Checked = true;
        }

        private void txtEuler1_Enter( object sender, EventArgs e )
        {
            rbEuler1.Checked = true;
        }

        private void txtEuler2_Enter( object sender, EventArgs e )
        {
            rbEuler2.Checked = true;
        }
        #endregion

        /// <summary>
        /// Returns an empty string when no option is checked.
        /// </summary>
        public string GetVerteilungDescription()
        {
            if ( rbBlock.Checked )
                return FormatVerteilungDescription( rbBlock, txtBlockregen, lblBlock );
            if ( rbStandard.Checked )                
                return FormatVerteilungDescription( rbStandard, txtStandarddatensatz, lblStandard );
            if ( rbDVWK.Checked )
                return FormatVerteilungDescription( rbDVWK, txtDVWK, lblDVWKEinheit );
            if ( rbEuler1.Checked )
                return FormatVerteilungDescription( rbEuler1, txtEuler1, lblZeitEuler1 );
            if ( rbEuler2.Checked )
                return FormatVerteilungDescription( rbEuler2, txtEuler2, lblZeitEuler2 );
            return String.Empty;
        }

        public RegenVerteilungsArt GetRegenverteilung()
        {
            if (rbBlock.Checked )
                return RegenVerteilungsArt.Block;
            if ( rbStandard.Checked )
                return RegenVerteilungsArt.Std;
            if ( rbDVWK.Checked )
                return RegenVerteilungsArt.DVWK;
            if ( rbEuler1.Checked )
                return RegenVerteilungsArt.Euler1;
            if ( rbEuler2.Checked )
                return RegenVerteilungsArt.Euler2;

            // Leer is returned when no option is checked.
            return RegenVerteilungsArt.Leer;
        }

        /// <summary>
        /// Double.Parse throws on bad text, so this is meant to be read after Check has passed. It
        /// returns 0.0 when no option is checked.
        /// </summary>
        public double Wert
        {
            get
            {
                if( rbBlock.Checked )
                    return Double.Parse( txtBlockregen.Text );
                if ( rbStandard.Checked )
                    return Double.Parse( txtStandarddatensatz.Text );
                if ( rbDVWK.Checked )
                    return Double.Parse( txtDVWK.Text );
                if ( rbEuler1.Checked )
                    return Double.Parse( txtEuler1.Text );
                if ( rbEuler2.Checked )
                    return Double.Parse( txtEuler2.Text );

                return 0.0;
            }
        }

        /// <summary>
        /// Returns Euler1 only when rbEuler1 is checked. Every other state, non-Euler options
        /// included, yields Euler2.
        /// </summary>
        public EulerTyp EulerTyp
        {
            get
            {
                if( rbEuler1.Checked )
                    return EulerTyp.Euler1;
                return EulerTyp.Euler2;
            }
        }
        
        /// <summary>
        /// Example: radio text "A", box text "12.5" and label text "B" give "A, 12.5 B".
        /// </summary>
        public string FormatVerteilungDescription( RadioButton rb, TextBox tb, Label lbl)
        {
            return String.Format( "{0}, {1} {2}", rb.Text, tb.Text, lbl.Text );
        }
        #endregion
    }
}
