/*
 * Sets up a resizable report window whose print preview control fills the form and shows one
 * C1PrintDocument. Derived forms reach the document through the protected fields.
 */
using System.Drawing;
using System.Windows.Forms;
using C1.C1Preview;
using C1.Win.C1Preview;

namespace Evdania.Viewer.Core
{
    /// <summary>The report window: a print preview showing the report document.</summary>
    public class FrmShowReportBasis : Form
    {
        protected C1PrintPreviewControl c1PrintPreviewControl1;
        protected C1PrintDocument document;

        public FrmShowReportBasis()
        {
            document = new C1PrintDocument();
            c1PrintPreviewControl1 = new C1PrintPreviewControl { Dock = DockStyle.Fill };
            // The pane is bound to the document only here, so assigning a new object to the
            // document field later does not change what is shown.
            c1PrintPreviewControl1.PreviewPane.Document = document;
            Controls.Add(c1PrintPreviewControl1);
            Size = new Size(900, 700);
        }
    }
}
