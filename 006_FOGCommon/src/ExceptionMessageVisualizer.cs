using System.Windows.Forms;
using FOG.Interfaces;

namespace FOG.Common
{
    /// <summary>
    /// test message visualizer.
    /// if message is error message or warning message, just throws <see cref="MessageException">MessageException</see> 
    /// else do nothing
    /// </summary>
    public class ExceptionMessageVisualizer : IMessageVisualizer
    {
        /// <inheritdoc/>
        public DialogResult ShowMessage(IWin32Window parent, string text, string caption, MessageBoxButtons buttons,
            MessageBoxIcon icon)
        {
            // Hand has the same enum value as Error and Stop, and Warning the same as Exclamation,
            // so all of these throw. Question and information boxes show nothing.
            if (icon == MessageBoxIcon.Hand || icon == MessageBoxIcon.Warning)
            {
                throw new MessageException(text);
            }
            // OK comes back whatever buttons were asked for, so a Yes/No prompt never answers Yes.
            return DialogResult.OK;
        }

        /// <inheritdoc/>
        public DialogResult ShowMessage(IWin32Window parent, string text, string caption, MessageBoxButtons buttons,
            MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            if (icon == MessageBoxIcon.Hand || icon == MessageBoxIcon.Warning)
            {
                throw new MessageException(text);
            }
            return DialogResult.OK;
        }
    }
}
