/*
 * Outcome of a named command, with a message and a success flag, shown on a parent window.
 */
using System.Windows.Forms;

namespace FOG.Interfaces
{
    public interface ICommandResult
    {
        string CommandName { get; }
        string Message { get; }
        bool Success { get; }

        void Show(IWin32Window parent);
    }
}
