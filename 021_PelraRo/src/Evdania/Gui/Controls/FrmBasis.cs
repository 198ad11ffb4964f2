using System.Windows.Forms;

namespace Evdania.Gui.Controls
{
    /// <summary>
    /// Base of the program's dialogs: opens centred over its owner and is left out of the task bar.
    /// </summary>
    public class FrmBasis : Form
    {
        public FrmBasis()
        {
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
        }
    }
}
