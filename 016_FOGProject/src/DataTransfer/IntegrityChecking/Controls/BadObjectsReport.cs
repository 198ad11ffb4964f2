/*
 * Shows a dialog that lists the ids of bad objects for one element, shows how many there are, and
 * copies the list to the clipboard with one id per line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using FOG.Common.Properties;

namespace FOG.Project.DataTransfer.IntegrityChecking.Controls
{
    public partial class BadObjectsReport : Form
    {
        public BadObjectsReport(string elementName, List<string> badObjects)
        {
            InitializeComponent();
            Text = elementName;

            lblBadObjectsTotal.Text =  badObjects.Count.ToString(CultureInfo.InvariantCulture);
            // Items are stored as objects, and the copy handler casts each one back to string, so
            // the list holds only the strings passed in.
            lbBadObjects.Items.AddRange(badObjects.Cast<object>().ToArray());
        }

        private void btnCopyToClipboard_Click(object sender, EventArgs e)
        {
            StringBuilder buffer = new StringBuilder();
            for (int i = 0; i < lbBadObjects.Items.Count; i++)
            {
                buffer.AppendLine((string)lbBadObjects.Items[i]);
            }

            Clipboard.SetText(buffer.ToString());
        }
    }
}
