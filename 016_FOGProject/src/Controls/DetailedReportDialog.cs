/*
 * A read-only message dialog: Message reads and writes its rich text box, and the OK button
 * returns DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace FOG.Project.Controls
{
    public partial class DetailedReportDialog : FOG.Common.LocalizableDialog
    {
        public DetailedReportDialog()
        {
            InitializeComponent();
        }

        public String Message
        {
            get
            { 
                return this.txtMessages.Text;
            }

            set
            {
                this.txtMessages.Text = value;
            }
        }
    }
}
