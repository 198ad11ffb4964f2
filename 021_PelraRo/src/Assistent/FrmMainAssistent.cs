/*
 * Hosts a step-by-step dialog that builds a model rainfall series. One instance of each page user
 * control lives as a field, and only one at a time sits in panelInhalt. The constructor hands the
 * form to the pages through a static reference and puts PageStart in place. Showing the form
 * initialises that page, and from then on the Next and Previous buttons forward to whichever page
 * registered itself as currentPage. ErstelleRegenreihe reads the entries of the pages, generates
 * the precipitation values, writes them into the named series and sets the dialog result to OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Evdania.Business.Framework;
using Evdania.Extran.Data.DataObjects;
using Evdania.Extran.Database;
using Evdania.Gui.Controls;

namespace PelraRo.Assistent
{
    /// <summary>
    /// Snapshot of a button's visibility, enabled flag and text, so a page can put the wizard
    /// buttons back the way they were when it was entered.
    /// </summary>
    internal class ButtonState
    {
        private bool m_bVisible;
        private bool m_bEnabled;
        private string m_strText;

        public void Save( Button btn )
        {
            m_bVisible = btn.Visible;
            m_bEnabled = btn.Enabled;
            m_strText = btn.Text;
        }

        public void Restore( Button btn )
        {
            btn.Visible = m_bVisible;
            btn.Enabled = m_bEnabled;
            btn.Text = m_strText;
        }
    }

    public partial class FrmMainAssistent : FrmBasis
    {
        #region Felder
        //Pages
        internal ucAssistPageStart PageStart = new ucAssistPageStart();
        /// <summary>
        /// Each page is created once with the form and reused by every navigation step. Values
        /// entered on a page are therefore still there when the user returns to it, and
        /// ErstelleRegenreihe can read all pages at the end.
        /// </summary>
        internal ucAssistPageDauer PageDauer = new ucAssistPageDauer();
        internal ucAssistPageVerteilung PageVerteilung = new ucAssistPageVerteilung();
        internal ucAssistPageKostra PageKostra = new ucAssistPageKostra();
        internal ucAssistPageZebev PageZebev = new ucAssistPageZebev();       
        internal ucAssistPageEnd PageEnde = new ucAssistPageEnd();
        internal ucAssistPageMengeArt PageMenge = new ucAssistPageMengeArt();

        /// <summary>
        /// Assigned by ucPageBase.Init whenever a page is shown. It is null until PageStart.Init
        /// runs in the Shown handler, and the navigation handlers rely on that having happened.
        /// </summary>
        internal ucPageBase currentPage;

        //SystemZugriff
        protected EvdaniaSystem m_ExtranSystem;
        #endregion

        #region Konstruktor
        public FrmMainAssistent( EvdaniaSystem ExtranSystem )
        {
            // Cancel is the default outcome. In this class only ErstelleRegenreihe switches it to
            // OK, so closing the dialog any other way reports Cancel.
            DialogResult = DialogResult.Cancel;
            InitializeComponent();

            // Formular sets a static field shared by all page types, so setting it once on
            // PageStart is enough for every other page.
            PageStart.Formular = this;  //einmal pro FormMain setzen
            m_ExtranSystem = ExtranSystem;
            
            panelInhalt.Controls.Add( PageStart );
        }
        #endregion

        #region Eigenschaften

        #region ExtranSystem
        internal EvdaniaSystem ExtranSystem
        {
            get { return m_ExtranSystem; }
        }
        #endregion
        #endregion

        #region Methoden
        #region Navigierung
        /// <summary>
        /// The bool returned by the page is ignored; the page itself swaps in its successor through
        /// ShowPage.
        /// </summary>
        private void btnPrevious_Click( object sender, EventArgs e )
        {
            currentPage.Previous();
        }

        private void btnNext_Click( object sender, EventArgs e )
        {
            currentPage.Next();
        }
        #endregion

        #region Button Ende/OK
        /// <summary>
        /// Asks for confirmation; answering No keeps the wizard open.
        /// </summary>
        private void btnAbort_Click( object sender, EventArgs e )
        {
            var antwort = MessageBox.Show( this, "Wirklich abbrechen?",
                                                              "", MessageBoxButtons.YesNo,
                                                              MessageBoxIcon.Question );
            if ( antwort == DialogResult.No )
                return;

            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion

        #region Beim Anzeigen: Init auf der PageStart aufrufen
        /// <summary>
        /// Registers PageStart as currentPage and saves the initial button states. Before this
        /// runs, the navigation buttons have no page to forward to.
        /// </summary>
        private void FrmMainAssistent_Shown( object sender, EventArgs e )
        {
            PageStart.Init();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Exposed so ucPageBase can save and restore the state of the navigation buttons.
        /// </summary>
        public Button NextButton
        {
            get { return btnNext; }
        }

        public Button PrevButton
        {
            get { return btnPrevious; }
        }

        /// <summary>
        /// Pages set the instruction and title texts through these properties in their Init
        /// methods.
        /// </summary>
        public string Anweisung
        {
            get { return txtAnweisung.Text; }
            set { txtAnweisung.Text = value; }
        }

        public string Titel
        {
            get { return txtTitel.Text; }
            set { txtTitel.Text = value; }
        }

        #endregion

        #region Regenreihe Erstellen
        /// <summary>
        /// Reads the settings of all pages, even those the chosen method does not use, and builds
        /// the precipitation list. Std, Block and DVWK call Create with the single value and the
        /// interval width. Euler1 and Euler2 call CreateEuler with Kostra data, the duration, the
        /// interval count and the Kostra and Zebev values. Any other distribution, such as Leer,
        /// leaves niederschlag null, and that null is stored.
        /// </summary>
        internal void ErstelleRegenreihe()
        {
            var regenUtil = new RegenUtil();
            int iIntervalle = PageDauer.AnzahlIntervalle;
            int iIbw = PageDauer.IntervallBreite;
            int dauer = (int)PageDauer.Dauer;
            DateTime anfang = PageDauer.AnfangZeitraum;
            DateTime ende = PageDauer.EndeZeitraum;

            RegenVerteilungsArt regenVerteilung = PageVerteilung.GetRegenverteilung();

            double anwert = PageVerteilung.Wert;
            double zebevWert = PageZebev.Regenspende;
            double[] kostraWerte = PageKostra.Getwerte();
            MengeVerfahren menge = PageMenge.MengenVerfahren;
            EulerTyp eulerTyp = PageVerteilung.EulerTyp;

            List<EvdaniaKeyValuePair<DateTime, double?>> niederschlag = null;

            switch (regenVerteilung)
            {
                case RegenVerteilungsArt.Std:
                case RegenVerteilungsArt.Block:
                    niederschlag = regenUtil.Create( anfang, ende, anwert, iIbw, regenVerteilung );
                    break;

                case RegenVerteilungsArt.DVWK:
                    niederschlag = regenUtil.Create( anfang, ende, anwert, iIbw, regenVerteilung );
                    break;

                case RegenVerteilungsArt.Euler1:
                case RegenVerteilungsArt.Euler2:
                    niederschlag = regenUtil.CreateEuler( anfang, ende, eulerTyp, menge, DatenTyp.Kostra,
                                                                                     dauer, anwert, zebevWert, iIntervalle, kostraWerte, iIbw );
                    break;
            }

            // The series is looked up by the name entered on PageStart and then filled.
            // AktualisiereGrenzen runs only after the values and the interval width have been
            // assigned.
            var regenreihe = m_ExtranSystem.GetByName<RegenreiheDO>( PageStart.RegenreiheName, true );
            regenreihe.Kommentar = PageEnde.GetKommentar();
            regenreihe.Modellregen = true;
            regenreihe.Niederschlag = niederschlag;
            regenreihe.Intervallbreite = iIbw;
            regenreihe.AktualisiereGrenzen();

            // When the form is shown with ShowDialog, assigning OK also closes it.
            DialogResult = DialogResult.OK;
        }

        public string RegenreiheName
        {
            get
            {
                return PageStart.RegenreiheName;
            }
        }

        /// <summary>
        /// Opens the help file at the topic for this assistant.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp( EvdaniaHelp.SecretHelpParentWindow, EvdaniaHelp.HelpFile,
                HelpNavigator.TopicId, EvdaniaHelpTopicId_HystemExtran.ModellregenAssistent );
        }
        #endregion
        #endregion
    }
}
