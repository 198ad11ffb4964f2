using System.Windows.Forms;

namespace FOG.Common
{
    /// <summary>
    /// Shows a message to the user and returns the user's answer, as MessageBox.Show does.
    /// </summary>
    public interface IMessageVisualizer
    {
        DialogResult ShowMessage(IWin32Window parent, string text, string caption, MessageBoxButtons buttons,
            MessageBoxIcon icon);

        DialogResult ShowMessage(IWin32Window parent, string text, string caption, MessageBoxButtons buttons,
            MessageBoxIcon icon, MessageBoxDefaultButton defaultButton);
    }
}
