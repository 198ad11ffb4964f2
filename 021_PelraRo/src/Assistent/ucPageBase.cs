/*
 * Base class for the wizard pages. All instances share one static reference to the form. Each page
 * registers itself as current on Init and keeps its own snapshot of the Next and Previous buttons,
 * while ShowPage swaps pages in panelInhalt and initialises the new one.
 */
using System.Windows.Forms;

namespace PelraRo.Assistent
{
    public partial class ucPageBase : UserControl
    {
        /// <summary>
        /// Static, so setting Formular on one page sets it for all of them.
        /// </summary>
        protected static FrmMainAssistent s_form;
        private ButtonState m_bsNext = new ButtonState();
        private ButtonState m_bsPrev = new ButtonState();

        #region Konstruktor
        public ucPageBase()
        {
            InitializeComponent();
        }
        #endregion

        #region Methoden
        public virtual void Init()
        {
            s_form.currentPage = this;
            SaveButtonStates();
        }

        protected void SaveButtonStates()
        {
            m_bsNext.Save( s_form.NextButton );
            m_bsPrev.Save( s_form.PrevButton );
        }

        protected void RestoreButtonStates()
        {
            m_bsNext.Restore( s_form.NextButton );
            m_bsPrev.Restore( s_form.PrevButton );
        }

        protected virtual bool Check()
        {
            return false;
        }

        public FrmMainAssistent Formular
        {
            set { s_form = value; }
        }

        public virtual bool Next()
        {
            return false;
        }

        public virtual bool Previous()
        {
            return false;
        }

        /// <summary>
        /// Layout is suspended so the remove and add happen as one change. Init runs after the add
        /// so the new page becomes currentPage.
        /// </summary>
        protected void ShowPage( ucPageBase page )
        {
            s_form.SuspendLayout();
            s_form.panelInhalt.Controls.Remove( this );
            s_form.panelInhalt.Controls.Add( page );
            page.Init();
            s_form.ResumeLayout();
        }
        #endregion
    }
}
