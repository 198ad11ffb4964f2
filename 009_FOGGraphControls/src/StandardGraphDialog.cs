/*
 * A base dialog for graph windows that lets the help source be set after construction.
 * SetHelpFactory stores it, and the overridden HelpFactory property returns it; the value is null
 * until SetHelpFactory is called. Its designer setup hides the maximize and minimize boxes and
 * applies localized resources.
 */
using System.ComponentModel;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.GraphControls
{
    public class StandardGraphDialog : LocalizableDialog
    {
        #region Fields

        protected IHelpFactory m_helpFactory;

        private IContainer components;

        #endregion Fields

        #region Constructors

        public StandardGraphDialog()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        protected override IHelpFactory HelpFactory { get { return m_helpFactory; } }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Virtual, so derived dialogs can also pass the factory on to the controls they contain.
        /// </summary>
        public virtual void SetHelpFactory(IHelpFactory helpFactory)
        {
            m_helpFactory = helpFactory;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(StandardGraphDialog));
            SuspendLayout();
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "StandardGraphDialog";
            ResumeLayout(false);
        }

        #endregion Methods
    }
}
