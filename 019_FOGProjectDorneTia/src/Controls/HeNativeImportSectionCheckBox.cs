#region Using

using System.Windows.Forms;

using FOG.Project.DorneTia.DataTransfer;

#endregion

namespace FOG.Project.DorneTia.Controls
{
    /// <summary>
    /// The native FOG transfer defferet implementation of the check box from Hystem-Extran
    /// to facilitate distinction of the sections.
    /// </summary>
    public class HeNativeImportSectionCheckBox: CheckBox
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public HeNativeImportSectionCheckBox()
        {
            // The designer container created here is released again in Dispose.
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Bound section to which the check box belongs.
        /// </summary>
        public HeNativeImportSection Section { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Releases the resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> if resources must be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Auto-generated code

        /// <summary>
        /// Initializes the component.
        /// </summary>
        /// <remarks>
        /// Required method for Designer support. Do not modify the contents of this method with the code editor.
        /// </remarks>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        #region Fields

        /// <summary>
        /// Container.
        /// </summary>
        private System.ComponentModel.IContainer components;
        #endregion
    }
}
