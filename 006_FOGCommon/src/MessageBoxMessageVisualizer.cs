/*
 * Hands every message request straight to the Windows Forms MessageBox with the same parent, text,
 * caption, buttons, icon and optional default button, and returns the button the user chose.
 */
using System.Windows.Forms;
using FOG.Interfaces;
using MessageBox = System.Windows.Forms.MessageBox;

namespace FOG.Common
{
    /// <summary>
    /// the default message visualizer.
    /// just provides access to <see cref="MessageBox">MessageBox</see> 
    /// </summary>
    public class MessageBoxMessageVisualizer : IMessageVisualizer
    {
        /// <inheritdoc/>
        public DialogResult ShowMessage(IWin32Window parent, string text, string caption, MessageBoxButtons buttons,
            MessageBoxIcon icon)
        {
            return MessageBox.Show(parent, text, caption, buttons, icon);
        }

        /// <inheritdoc/>
        public DialogResult ShowMessage(IWin32Window parent, string text, string caption, MessageBoxButtons buttons,
            MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(parent, text, caption, buttons, icon, defaultButton);
        }
    }
}
