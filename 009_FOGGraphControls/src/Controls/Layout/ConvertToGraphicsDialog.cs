using System;
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.Interfaces.Settings; 

namespace FOG.GraphControls.Controls.Layout
{
    /// <summary>
    /// Provides control converting drawing elements to a layered graphical format
    /// </summary>
    //From C#:
    //http://www.dotnetperls.com/windows-forms-controls ["standard dialog"]
    //C#:
    //http://www.daniweb.com/software-development/csharp/code/285123/a-form-extensibility-sample-part7-a-radiobuttons-sample
    //C++:
    //http://www.codeguru.com/cpp/w-d/reusabilityextensibility/article.php/c12991/Build-Extensible-Apps-in-VC-Using-CWNDChildWndExt-Part-1.htm
    //http://www.codeproject.com/Articles/25455/extensible-dialog-for-C-RAD
    internal partial class ConvertToGraphicsDialog : StandardGraphDialog
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConvertToGraphicsDialog"/> control.
        /// </summary>
        public ConvertToGraphicsDialog()
        {
            InitializeComponent();

            DialogHelpCode = FogHelpCodes.CONVERT_TO_GRAPHICS;
        }

        /// <summary>
        /// Handles external cancel button pressed event
        /// </summary>
        /// <param name="sender">sender <see cref="Object"/></param>
        /// <param name="e">Event arguments <see cref="EventArgs"/></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // In the designer, btnCancel also carries DialogResult.Cancel, so the caller sees
            // Cancel and ConvertingSettings stays null.
            Close();
        }

        /// <summary>
        /// Advances further with convertion
        /// </summary>
        /// <param name="sender">sender <see cref="Object"/></param>
        /// <param name="e">Event arguments <see cref="EventArgs"/></param>
        private void btnConvertToGraphics_Click(object sender, EventArgs e)
        {
            //indicates the convertion will effectively be advanced
            DialogResult = DialogResult.OK;

            // This is assigned after DialogResult but is still visible to the caller, because a
            // modal form closes only after this handler returns. In the designer, group graphics
            // starts checked and replace current element starts unchecked.
            ConvertingSettings = new ConvertToGraphicsSettings
            {
                GroupGraphicsElements = chkGroupGraphics.Checked,
                ReplaceCurrentElement = chkReplaceCurrentElement.Checked
            };
        }

        /// <summary>
        /// Gets the results received from the <c>ConvertToGraphicsDialog</c>
        /// </summary>
        public IConvertToGraphicsSettings ConvertingSettings
        {
            // Null until the convert button is clicked; read it only after DialogResult.OK.
            get;
            private set;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }
    }

    /// <summary>
    /// Implementation of <c>IConvertToGraphicsSettings</c>
    /// </summary>
    public class ConvertToGraphicsSettings : IConvertToGraphicsSettings
    {
        /// <summary>
        /// Indicates whether should replace current element
        /// </summary>
        public Boolean ReplaceCurrentElement
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates whether the graphical elements should be grouped
        /// </summary>
        public Boolean GroupGraphicsElements
        {
            get;
            set;
        }
    }
}
